using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of sprites for an emitter; paid sets need the full version and debugPriority sets
/// push the others out while testing.
/// </summary>
[Serializable]
public class SpriteSet {
	public List<Sprite> sprites;
	public bool debugPriority;
	public bool paidVersion;
}
