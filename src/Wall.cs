using UnityEngine;

/// <summary>
/// Marks an arena wall; a hero that hits it stops.
/// </summary>
public class Wall : MonoBehaviour {
}
