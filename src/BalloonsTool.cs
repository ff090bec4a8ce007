/*
 * Launches a burst of balloon sprites from an emitter: each one is placed off screen, scaled,
 * tweened across the screen and given a random pop sound for taps.
 */
using UnityEngine;
using System;

public class BalloonsTool {

    public static RandomList<AudioClip> balloonsFxs;

    public static string ballonsEndEvent = "StartLevelSwitching";
	internal static void StartBalloons(BalloonsParams bp2, Vector3 dir, Emitter emitter) {
        emitter.ClearAndStop();
        emitter.eventOnBackAll = ballonsEndEvent;
        // The full version adds eight balloons, so a count of 10 becomes 18.
        int num = !InAppManager.FastCheckFullVersion () ? bp2.balloonsCount : bp2.balloonsCount + 8;
		for (int i = 0; i < num; i++) {
            ThrowBalloonsSprites(emitter.GetOneWithRandomSprite(), dir);
        }
    }

    public static void ThrowBalloonsSprites(EmittedGo balloon, Vector3 dir) {
        // Up starts balloons between 512 and 1024 units below the centre and moves them to 500;
        // any other direction mirrors this from above.
        int vertDir = dir == Vector3.up ? 1 : -1;
        balloon.transform.parent = OneScreen.os.transform;
        float hw = CameraTool.OrthographicWidthSize();
        float x = UnityEngine.Random.Range(-hw, hw);
        float y = UnityEngine.Random.Range(-512 * vertDir, -1024 * vertDir);
        Go.SetLocalXY(balloon.gameObject, x, y);
        var go = balloon.gameObject;
        var tween = Tweeny.AttachTween(go, false);
        var toY = 500 * vertDir;
        // Integer Random.Range excludes the upper bound, so each flight takes 4 to 9 seconds.
        var showTime = UnityEngine.Random.Range(4, 10);
        go.transform.localScale *= UnityEngine.Random.Range(1f, 3f);
        tween.MoveToWithTime(new Vector3(go.transform.localPosition.x, toY, go.transform.localPosition.z), showTime);

        // The sound list is built once from the app's balloon pop clips and is then shared by
        // every later balloon.
        if (balloonsFxs == null) {
            balloonsFxs = new RandomList<AudioClip>();
            balloonsFxs.AddFromList(App.app.ralvono.sounds.balloonsPopsFx);
        }
        
        var tap = go.GetComponent(typeof (Touchable)) as Touchable;
        tap.tapAudioClip = balloonsFxs.Random(); 
    }

}
