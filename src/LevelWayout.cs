using UnityEngine;

/// <summary>
/// Marks a way out of a level; Level checks them after each major event.
/// </summary>
public class LevelWayout : MonoBehaviour {
}
