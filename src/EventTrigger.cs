using UnityEngine;

/// <summary>
/// A scene's trigger of sage events; Sage.Init fetches it from the sage's object.
/// </summary>
public class EventTrigger : MonoBehaviour {
}
