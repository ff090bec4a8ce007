using UnityEngine;

/// <summary>
/// Size of the visible screen in world units, for GUI pieces that span it. It is worked out once
/// and kept until lastSize is reset to zero.
/// </summary>
public class GuiWatchDog {

	public static Vector3 lastSize;

	public static Vector3 GetWidthForGui() {
		if (lastSize == Vector3.zero) {
			lastSize = new Vector3(2 * CameraTool.OrthographicWidthSize(), 2 * Camera.main.orthographicSize, 0);
		}
		return lastSize;
	}
}
