/*
 * Tests of the hungry ball game, driven by Program.Act commands (tap, wait, swipe) and by stepping
 * frames. Each test starts the "hungryball" scene and presses newGame. It then checks the ball's
 * position and velocity, the emitters' live items and pools, the points and the App state.
 * BelowBall and OnlyOneAtATime make the ball's path predictable: the first places the wanted item
 * straight in the ball's way, the second leaves no other random item there.
 */
using UnityEngine;
using Xunit;

public class HungryBallTests {

	static HungryBallSage Sage { get { return (HungryBallSage)App.app.sage; } }
	static GameObject Ball { get { return Sage.hero.gameObject; } }
	static Vector3 Velocity { get { return Ball.GetComponent<Rigidbody>().velocity; } }

	static void Until(System.Func<bool> done) {
		// Capped at 600 frames, so a condition that never holds returns quietly and the following
		// asserts fail instead of the test hanging.
		for (int i = 0; i < 600 && !done(); i++) Program.Run(Program.FrameTime);
	}

	/// <summary>Waits for the emitter's next item and puts it 100 below the ball.</summary>
	static GameObject BelowBall(Emitter e) {
		Until(() => e.lives.Count > 0);
		GameObject item = e.lives[0].gameObject;
		Object.Destroy(item.GetComponent<Tweeny>()); // it waits for the ball however long the swipe is held
		// Vector3.down is (0,-1,0), so the item sits 100 straight below the ball and a "swipe ball
		// down" runs into it.
		item.transform.position = Ball.transform.position + Vector3.down * 100;
		return item;
	}

	/// <summary>Of food, extra time and sack only the kept one shows, one at a time, so that no random item lies in the ball's way.</summary>
	static void OnlyOneAtATime(string keep) {
		SageEmitters e = Sage.sageEmitters;
		// Only the emitter named keep gets 1, the other two get 0. With keep null, as in the bomb
		// test, all three get 0.
		foreach (Emitter x in new[] { e.food, e.extraTime, e.sack }) x.maxParticles = x.name == keep ? 1 : 0;
	}

	/// <summary>
	/// Level 0 keeps the new game's level, since only a positive level calls StartLevel. The swipe
	/// up leaves the ball resting at the top wall, y 297, as the first test shows.
	/// </summary>
	static void NewGameWithBallAtTop(int level, string keep) {
		Scenes.Start("hungryball");
		Program.Act("tap newGame");
		if (level > 0) App.app.StartLevel(level);
		OnlyOneAtATime(keep);
		Program.Act("wait 1");
		Program.Act("swipe ball up");
		Program.Act("wait 1");
	}

	[Fact]
	public void PlaysARoundEatingFoodUntilTheEndPoint() {
		Scenes.Start("hungryball");
		Program.Act("tap newGame");
		OnlyOneAtATime("emitterFood");
		Program.Act("wait 4");
		// The ball starts against the bottom wall at local y -297, and the arena under "b0" has
		// four walls.
		Assert.Equal(new Vector3(0, -297, 0), Ball.transform.localPosition);
		Assert.Equal(4, GameObject.Find("b0").GetComponentsInChildren<Wall>().Length);
		Assert.NotEmpty(Sage.sageEmitters.food.lives);
		foreach (EmittedGo food in Sage.sageEmitters.food.lives) {
			Vector3 p = food.transform.localPosition;
			Assert.True(Mathf.Abs(p.x) < 600 && Mathf.Abs(p.y) < 320, "food outside the arena at " + p);
			// Moving every food to x 300 clears the column x 0 that the ball travels up.
			food.transform.localPosition = new Vector3(300, p.y, p.z);
		}

		// A swipe launches the ball at 700; the wall stops it and holds it.
		Program.Act("swipe ball up");
		Program.Act("wait 1");
		Assert.Equal(new Vector3(0, 297, 0), Ball.transform.localPosition);
		Assert.Equal(Vector3.zero, Velocity);
		// A zero maxSwipMagnitude means the held ball takes no swipe, so the next swipe up leaves
		// y at 297.
		Assert.Equal(0, Ball.GetComponent<Touchable>().maxSwipMagnitude);
		Program.Act("swipe ball up");
		Assert.Equal(297, Ball.transform.localPosition.y);

		for (int i = 0; i < 4; i++) {
			GameObject food = BelowBall(Sage.sageEmitters.food);
			Program.Act("swipe ball down");
			// Eaten: back in its emitter's pool, and the ball halts on it.
			Assert.False(food.activeSelf);
			Assert.Contains(food.GetComponent<EmittedGo>(), Sage.sageEmitters.food.pool);
			Assert.Equal(Vector3.zero, Velocity);
		}
		// One roundBacked count per food eaten in the loop above.
		Assert.Equal(4, Sage.sageEmitters.food.counts.roundBacked);
		Assert.False(Sage.sageEmitters.endPoint.stopped);
		BelowBall(Sage.sageEmitters.endPoint);
		Program.Act("swipe ball down");
		// Hitting the end point enters GameFxTransition, during which a swipe does not move the
		// ball.
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		Program.Act("swipe ball left");
		Assert.Equal(Vector3.zero, Velocity);

		Until(() => Sage.currentLevel == 1);
		Assert.Contains(App.app.points.value, new float[] { 90, 95 }); // 95 if a balloon rose under the swiping finger
		Assert.Equal(App.State.GameInProgress, App.app.state);
		Assert.Equal(new Vector3(0, -297, 0), Ball.transform.localPosition);
	}

	[Fact]
	public void BombsAndFoodPerLevel() {
		Scenes.Start("hungryball");
		Program.Act("tap newGame");
		// The bomb count per level is read from this table. Food grows by 2 a level: level 8 needs
		// 4 + 16 = 20 diamonds, giving 20 / 10 + 1 = 3 for stopAfterCollected, while level 0 gives
		// 4 / 10 + 1 = 1.
		int[] bombs = { 0, 1, 2, 3, 2, 2, 2, 3, 2 };
		for (int level = 0; level < bombs.Length; level++) {
			App.app.StartLevel(level);
			Assert.Equal(bombs[level], Sage.sageEmitters.bomb.maxParticles);
			Assert.Equal(4 + 2 * level, Sage.diamondsToEndPointEmit);
			Assert.Equal((4 + 2 * level) / 10 + 1, Sage.sageEmitters.extraTime.stopAfterCollected);
		}
	}

	[Fact]
	public void ExtraTimeIsCollectedOnTheWayWithoutHalting() {
		NewGameWithBallAtTop(0, "emitterExtraTime");
		GameObject extra = BelowBall(Sage.sageEmitters.extraTime);
		float time = App.app.timer.RealValue();
		Program.Act("swipe ball down");
		Assert.False(extra.activeSelf);
		Assert.Contains(extra.GetComponent<EmittedGo>(), Sage.sageEmitters.extraTime.pool);
		// The ball keeps its launch velocity of 700 downward, unlike food, which halts it.
		Assert.Equal(new Vector3(0, -700, 0), Velocity);
		Assert.True(App.app.timer.RealValue() > time + 8, "timer " + time + " -> " + App.app.timer.RealValue());
	}

	[Fact]
	public void ABombEndsTheGameAndStopsEveryEmitter() {
		// Level 2 has two bombs by the table in BombsAndFoodPerLevel; food, extra time and sack
		// are all off.
		NewGameWithBallAtTop(2, null);
		BelowBall(Sage.sageEmitters.bomb);
		Program.Act("swipe ball down");
		Assert.Equal(App.State.GameFailed, App.app.state);
		SageEmitters e = Sage.sageEmitters;
		Assert.All(new[] { e.food, e.bomb, e.endPoint, e.extraTime, e.sack, e.general }, x => Assert.True(x.stopped, x.name));
	}

	[Fact]
	public void OnlyAnEmitterWatchingTheHeroKeepsOffTheBallAtRest() {
		Scenes.Start("hungryball");
		Program.Act("tap newGame");
		Ball.transform.localPosition = Vector3.zero;
		Emitter food = Sage.sageEmitters.food, general = Sage.sageEmitters.general;
		// Both emit every frame into a square of 320 round the ball, where many points lie within 120 of it.
		foreach (Emitter e in new[] { food, general }) {
			// Rate 0 with 20 particles each; ClearAndStop empties both emitters, and resetting
			// stopped lets them emit again.
			e.maxRandomPosition = new Vector3(400, 400);
			e.rate = 0;
			e.maxParticles = 20;
			e.ClearAndStop();
			e.stopped = false;
		}
		Until(() => food.lives.Count == 20 && general.lives.Count == 20);
		// Every food keeps at least 120 from the ball at the origin, while some general item lands
		// closer.
		Assert.All(food.lives, f => Assert.True(f.transform.localPosition.magnitude >= 120, "food at " + f.transform.localPosition));
		Assert.Contains(general.lives, g => g.transform.localPosition.magnitude < 120);
	}
}
