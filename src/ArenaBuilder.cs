using UnityEngine;

public static class ArenaBuilder {

	/// <summary>
	/// Four walls of the given thickness lining the inside of the box area, as children of the box.
	/// </summary>
	public static void AddWalls(Box box, GameObject wallPrefab, float thickness) {
		float w = box.area.x, h = box.area.y;
		Vector3 horizontal = new Vector3(w, thickness, 1), vertical = new Vector3(thickness, h, 1);
		Fxy.CreateLine(wallPrefab, box.name, new Vector3(0, (h - thickness) / 2, 0), horizontal, "wallUp");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3(0, (thickness - h) / 2, 0), horizontal, "wallDown");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3((thickness - w) / 2, 0, 0), vertical, "wallLeft");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3((w - thickness) / 2, 0, 0), vertical, "wallRight");
	}
}
