/*
 * Sets its object's visibility once at start from per-platform flags: iosVisible on iPhone players
 * and androidVisible on Android. On any other platform, including the editor, visibility is left
 * as it is.
 */
using UnityEngine;

public class VisibilityByPlatform : MonoBehaviour {
    public bool iosVisible;
    public bool androidVisible;

    void Start () {
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            Go.SetVisible(this.gameObject, iosVisible);
        }
        if(Application.platform == RuntimePlatform.Android) {
            Go.SetVisible(this.gameObject, androidVisible);
        }
    }

    void Update() {
	
	}
}
