using UnityEngine;

/// <summary>
/// Marks a paint in the blocks palette; its object name gives the colour (Block.ChangePaintGoNameToColor).
/// </summary>
public class PaintChooser : MonoBehaviour {
}
