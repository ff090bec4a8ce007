/*
 * A component that holds an ord number and has no behaviour of its own.
 */
using UnityEngine;

public class ProductFeature : MonoBehaviour {
    public int ord;

    void Start () { 
	}

	void Update () {
	}
	
}
