using UnityEngine;

/// <summary>
/// Snaps the object's local x and y to a grid of step, shifted by offset; the defaults are the
/// riddler's 64-unit cell centres.
/// </summary>
public class Autoalignment : MonoBehaviour {

	public float step = 64;
	public Vector2 offset = new Vector2(32, 32);

	public void Align() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Snap(p.x, offset.x), Snap(p.y, offset.y), p.z);
	}

	float Snap(float v, float shift) {
		return Mathf.Round((v - shift) / step) * step + shift;
	}
}
