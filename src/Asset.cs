/*
 * Base component for collectible units: subclasses override the empty OnCollected and OnUsing
 * hooks, and collectedAC is played on pickup.
 */
using UnityEngine;

public class Asset : BRIRETO.Unit
{
    public AudioClip collectedAC;

    public virtual void OnCollected()
    {

    }
    public virtual void OnUsing()
    {
  
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
