/*
 * Unit subclass that only adds a kind string; its lifecycle methods are empty.
 */
using UnityEngine;

public class Entrance : BRIRETO.Unit
{

    public string kind;

    void Start()
    {

    }

    void Update()
    {
    }
}
