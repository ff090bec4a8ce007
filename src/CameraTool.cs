/*
 * Half the main orthographic camera's visible width in world units (half-height times aspect).
 */
using UnityEngine;

public class CameraTool {
	
	
	internal static float OrthographicWidthSize() {
		return Camera.main.orthographicSize*((float)Screen.width/(float)Screen.height);
	}

}
