/*
 * Collectible that adds its value to the game's points total, then destroys its own object.
 */
using UnityEngine;

public class Points : Asset
{
	public float value;
	public string kind;

	public override void OnCollected()
	{
        Game.i().points += value;
		Go.DestroyGameObject(gameObject);
	}

    void Start()
    {
    }

    void Update()
    {

    }
}
