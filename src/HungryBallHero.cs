/*
 * Controls a ball hero that a swipe launches in a straight line at speed 700 and that halts when
 * it hits a wall. SwipBy sets the velocity and isMoving and limits the touchable's swipe magnitude
 * to 15. StopHero, called on a wall collision, clears both and sets that limit to 0. IsSafeForHero
 * lets other code test whether a point is clear of the hero.
 */
using UnityEngine;

public class HungryBallHero : MonoBehaviour, ITouchReceiver {

	public AudioClip OnStickIn ;
	public AudioClip OnStickOut ;
	public AudioClip OnSwip;
	public Touchable touchable;
	Vector3 currentDir;
 	Tweeny tweeny;
 	public bool isMoving;
	Vector3 fordeDir;

	/// <summary>
	/// While still, a point is safe at 120 units or more from the hero. While moving, it must be 60
	/// or more from the line, measured by Go.DistancePointLine, that runs from the hero to a point
	/// 5000 velocity-lengths ahead.
	/// </summary>
	public bool IsSafeForHero(Vector3 p){
		float r = 120-60;
		if (!isMoving){
			return (p - transform.localPosition).magnitude >= r+60;
		};
		Vector3 heroTraectory = transform.localPosition + rigidbody.velocity*5000;
		return Go.DistancePointLine(p, transform.localPosition, heroTraectory) >=60;
	}

	public void OnCollisionEnter(Collision collision) {
		// Any collider without a Wall component is taken as a pickup and plays the correct-answer
		// sound.
		Wall w = collision.collider.GetComponent(typeof(Wall)) as Wall;
		if (w != null){
			App.app.audio.PlayOneShot(OnStickIn);
			StopHero();
		}else{
			App.app.audio.PlayOneShot(App.app.ralvono.sounds.correctAnswer);
		}
			
	}

	public void StopHero(){
		rigidbody.velocity = Vector3.zero;
		isMoving = false;
		if (touchable!=null) touchable.maxSwipMagnitude = 0;
	}

	public void TouchUpdate(Touchable touchable) {
    }
	public void OnTouchUp(Touchable touchable) {
    }
	public static void StopForces(Rigidbody rig){
		rig.velocity = Vector3.zero;
		rig.angularVelocity = Vector3.zero;
	}

	public void SwipBy(Touchable touchable) {
		// Swipes are ignored unless a game is in progress.
		if (App.app.state != App.State.GameInProgress ) return;
		App.app.audio.PlayOneShot(App.app.ralvono.sounds.click);
		rigidbody.velocity = touchable.swip.SwipNormalized()*700;
		isMoving = true;
		touchable.maxSwipMagnitude = 15;
	}

	void Start () {
		touchable = GetComponent(typeof(Touchable)) as Touchable;
	}
	
	void Update () {
      
	}
}
