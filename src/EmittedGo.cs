/*
 * Marks a pooled object with the Emitter that made it and its scale at that time. BackToEmitter
 * hands it back to that emitter's pool.
 */
using UnityEngine;

public class EmittedGo : MonoBehaviour {

	public Vector3 originalLocalScale;
	public Emitter emitter;

	public Bonus bonus;

	public bool handRecreate;

	public void SetEmitter(Emitter emitter) {
		this.emitter = emitter;
		// Holds the Bonus component, or null without one; EmitOne then applies its z position.
		bonus = gameObject.GetComponent(typeof(Bonus)) as Bonus;
		this.originalLocalScale = gameObject.transform.localScale;
	}

	internal void BackToEmitter() {
		emitter.BackTo(gameObject);
	}
}
