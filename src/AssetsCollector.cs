/*
 * Trigger handler that plays an entering Asset's pickup clip, runs its OnCollected hook, then
 * notifies the game of a major event.
 */
using UnityEngine;

public class AssetsCollector : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D other)
	{
		Asset asset =other.GetComponent<Asset> ();
		if (asset == null) {			
			return;
		}

		Game.PlayOneShot(asset.collectedAC);
		asset.OnCollected();

		Game.i ().AfterMajorEvent ();
	}
}
