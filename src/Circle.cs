/*
 * Draws a circle of the given radius through the attached `LineRenderer`, in local space.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
	
	public int segments;
	public float radius;
	LineRenderer line;
	
	void Start() {
		
		line = gameObject.GetComponent<LineRenderer>();
		
		line.SetVertexCount (segments + 1);
		line.useWorldSpace = false;
		CreatePoints ();
		
	}
	
	void CreatePoints () {
		float x;
		float y;
		float z = 0f;
		
		float angle = 0f;
		
		// Writes `segments + 1` points so that the last one lands on the first and closes the
		// loop.
		for (int i = 0; i < (segments + 1); i++)
		{
			x = Mathf.Sin (Mathf.Deg2Rad * angle);
			y = Mathf.Cos (Mathf.Deg2Rad * angle);
			
			line.SetPosition (i,new Vector3(x,y,z) * radius);
			
			angle += (360f / segments);
		}
	}
}
