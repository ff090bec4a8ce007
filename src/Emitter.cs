/*
 * Emits pooled copies of a prefab at random positions while the game is in progress, honouring a
 * start delay, a rate, a limit on how many are alive at once and a total count. Inactive objects
 * wait in pool. GetOne moves one into lives and creates a new one when the pool is empty.
 * BackToPool reverses this. EmitterCounts tracks emitted and returned items per round and per
 * play. It can stop the emitter after a number of returns and notify the App once a whole round is
 * back. Sprite lists come from sprite sets for callers that want a random sprite per item.
 */
using UnityEngine;
using System.Collections.Generic;

public class Emitter : MonoBehaviour {

	public bool handRecreate;

	public GameObject prefab;
	public string parentName;

	public float duration;

	public float lifeTimeMin;
	public float lifeTimeMax;

	public float startDelay;  //czas opoznienia pojawienia sie pierwszej
	public float timeToEmit;  //ila czasu pozostalo do pojawienia sie pierwszej

	public int remainParticles; //ile jest do wyrzucenia
    public int maxParticles; //ile na ekranie +
    public int capacityParticles; //ile lacznie do wyrzucenia -

	public Vector3 maxRandomPosition = new Vector3(600, 800);

	public List<SpriteSet> spritesPrefabs;

	public List<EmittedGo> lives = new List<EmittedGo>();
	public List<EmittedGo> pool = new List<EmittedGo>();

	public RandomList<Sprite> sprites;

	public float rate; //ile wyrzuci w sekundzie

	public EmitterCounts counts; //liczniki szt.

	public int stopAfterCollected; //ile trzeba wyczyscic, zeby to wylaczyc

	private float lastEmitDeltaTime; //do sprawdzania czasu od ostatniego wrzucenia
	public bool watchHero;

	public bool stopped=true;

	private int nameNumber;
	public string eventOnBackAll; //set empty for not generate

	public static void ReloadAllEmittersSprites() {
		foreach (Emitter e in App.app.rootGo.GetComponentsInChildren<Emitter>()) {
			e.ReloadSprites();
		}
	}

	public void SetNewSpriteSet(SpriteSet spriteSet, bool withShuffle) {
		if (sprites==null) {
			sprites = new RandomList<Sprite>();
		}
		sprites.Clear();
		foreach (Sprite s in spriteSet.sprites) {
			sprites.Add(s);
		}

		if (withShuffle) {
			sprites.Shuffle();
		}
	}

	/// <summary>
	/// When any set has debugPriority, only those sets load. Paid sets are skipped unless the full
	/// version is owned. A null set logs and leaves without loading.
	/// </summary>
	public void ReloadSprites() {
		bool needToUseDebugPriority = false;
		foreach (SpriteSet spriteSet in spritesPrefabs) {
			if (spriteSet == null) {
				Debug.Log("warning, there is empty SpriteSet in: " + this.name);
				return;
			}
			needToUseDebugPriority = needToUseDebugPriority || spriteSet.debugPriority;
		}
		sprites = new RandomList<Sprite>();
		foreach(SpriteSet spriteSet in spritesPrefabs) {
			if (spriteSet == null) {
				Debug.Log("warning, there is empty SpriteSet in: " + this.name);
				return;
			}
			if (spriteSet.paidVersion && !InAppManager.IsFullVersion()) {
				continue;
			}

			if (needToUseDebugPriority && !spriteSet.debugPriority) {
				continue;
			}

			foreach (Sprite s in spriteSet.sprites) {
				sprites.Add(s);
			}
		}
		sprites.Shuffle();
	}

	public void ensureReloadSprites() {
		if (sprites!=null) {
			return;
		}
		ReloadSprites();
	}

	/// <summary>
	/// Keeps 40 units from each edge, e.g. a width of 600 gives x between -260 and 260. Z comes
	/// from the prefab.
	/// </summary>
	public Vector3 RandomInArea(float maxX, float maxY) {
		float x = maxX / 2 - 40;
		float y = maxY / 2 - 40;
		return new Vector3(Random.Range(-x, x), Random.Range(-y, y), prefab.transform.position.z);
	}

	public void Update() {

		if (App.app.state != App.State.GameInProgress) {
			return;
		}

		if (stopped) {
			return;
		}

		if (remainParticles <= 0) {
			return;
		}

		// The on-screen limit stops emitting until items return, which leaves timers paused too.
		if (lives.Count >= maxParticles) {
			return;
		}

		timeToEmit = timeToEmit - Time.deltaTime;
		lastEmitDeltaTime = lastEmitDeltaTime + Time.deltaTime;

		if (timeToEmit <= 0) {

			// Minimum gap between emissions; e.g. rate 4 gives 0.25 seconds, and rate 0 allows one
			// per frame.
			float minTimeToEmitNew = this.rate == 0 ? 0 : 1 / this.rate;

			if (minTimeToEmitNew <= lastEmitDeltaTime) {

				// An emitter watching the hero skips a point too close to the ball and tries again next frame.
				Vector3 pos = RandomInArea(maxRandomPosition.x, maxRandomPosition.y);
				if (!watchHero || ((HungryBallSage)App.app.sage).hero.IsSafeForHero(pos)) {
					EmitOne(pos, Color.white);
				}

			}
		}
	}

	public void EmitOne(Vector3 pos, Color particleColor) {
		EmittedGo go = GetOne();
		go.gameObject.transform.localPosition = pos;
		if (go.bonus != null) {
			Go.SetZ(go.gameObject, go.bonus.shouldHaveZ);
		}

		float lifeTime = GetLifeTime();

		if (lifeTime > 0) {
			// A positive lifetime attaches a tween that removes the object after that time; zero
			// or less keeps it alive.
			Tweeny.AttachDestroyTween(go.gameObject, lifeTime);
		}

		lastEmitDeltaTime = 0;
		remainParticles = remainParticles - 1;
	}

	public float GetLifeTime() {
		if (lifeTimeMin == lifeTimeMax) {
			return lifeTimeMax;
		}

		return Random.Range(lifeTimeMin, lifeTimeMax);
	}

	public void ClearAndStop() {
		this.counts.ClearRound();

		// A capacity of 0 or less stands for an effectively unlimited count.
		remainParticles = capacityParticles > 0 ? capacityParticles : 9999999;
		this.timeToEmit = startDelay;
		stopped = true;
	}

	public void DestroyParticles2() {
		FullClear(lives);
		FullClear(pool);
	}

	private static void FullClear(List<EmittedGo> emittedGos) {
		foreach(EmittedGo go in emittedGos) {
			if (go != null) {
				Go.DestroyGameObject(go.gameObject);
			}
		}
		emittedGos.Clear();
	}

	internal void Play() {
		stopped = false;
	}

	internal void ClearAndPlay() {
		ClearAndStop();
		Play();
	}

	public EmittedGo GetOne() {

		CheckEmpty();

		if (pool.Count <= 0) {
			AddOneToPool();
		}

		// Always takes the front item, then moves it from the pool into lives.
		EmittedGo emittedGo = pool[0];
		pool.Remove(emittedGo);
		lives.Add(emittedGo);

		// An item destroyed while pooled compares equal to null. It is dropped, counted as
		// returned, and another is fetched.
		while(emittedGo == null) {
			lives.Remove(emittedGo);
			counts.IncBacked();
			emittedGo = GetOne();
		}

		emittedGo.gameObject.SetActive(true);
		Go.SetCollidorEnable(emittedGo.gameObject, true);
		Go.SetParentAtZero(emittedGo.gameObject, parentName);
		Go.SetZ(emittedGo.gameObject, prefab.transform.position.z);
		emittedGo.transform.localScale = emittedGo.originalLocalScale;

		this.counts.IncEmitted();
		
		return emittedGo;
	}

	private void CheckEmpty() {

	}

	/// <summary>
	/// Only tops up to the target; a pool already that size or larger gets nothing added.
	/// </summary>
	public void PreparePool(int howMuch) {
		int left = howMuch - pool.Count;

		for (int i = 0; i < left; i++) {
			AddOneToPool();
		}
	}

	private void AddOneToPool() {
		GameObject go = Go.InstantiateFromPrefab(this.prefab, parentName);
		go.name = prefab.name + nameNumber++;
		EmittedGo emited = go.GetComponent<EmittedGo>();
		if (emited == null) {
			emited = go.AddComponent<EmittedGo>();
		}
		emited.SetEmitter(this);
		// Overrides the scale SetEmitter read with the prefab's own scale.
		emited.originalLocalScale = prefab.transform.localScale;
		SageGo.MarkAsSageGo(emited.gameObject, SageGo.LiveLevel.SageEmitter, this);
		Go.SetParentAtZero(emited.gameObject, this.gameObject.name);
		// New items start inactive under the emitter and wait in pool until GetOne enables them.
		emited.gameObject.SetActive(false);

		pool.Add(emited);
	}

	public void AllBackToPool() {

		while(lives.Count > 0) {
			BackToPool(lives[0]);
		}

		counts.ClearRound();
	}

	internal void BackTo(GameObject go) {
		BackToPool(go.GetComponent<EmittedGo>());
	}

	internal void BackToPool(EmittedGo ego) {
		// The check runs before this return is counted; e.g. with a limit of 5, the sixth return
		// stops the emitter.
		if (this.stopAfterCollected > 0 && counts.roundBacked >= this.stopAfterCollected) {
			this.Stop();
		}

		// A live item destroyed elsewhere compares equal to null; it leaves lives so AllBackToPool
		// ends.
		if (ego == null) {
			lives.Remove(ego);
			return;
		}

		ego.gameObject.SetActive(false);
		if (ego.gameObject != null) {
			Go.SetParentAtZero(ego.gameObject, this.gameObject.name);
		}
		ego.transform.localScale = ego.originalLocalScale;
		ego.transform.rotation = Quaternion.Euler(0,0,0);

		Tweeny tween = ego.gameObject.GetComponent<Tweeny>();
		if (tween != null) {
			Destroy(tween);
		}

		// A second return of an item already pooled is logged and ignored, so it is neither
		// counted nor added twice.
		if (pool.IndexOf(ego) >= 0) {
			Debug.Log("MOJ SIE COFNAL PO RAZ DRUGI!");
			return;
		}

		counts.IncBacked();
		lives.Remove(ego);
		pool.Add(ego);

		// Fires once emitted and returned counts match for the round, and only when eventOnBackAll
		// is not empty.
		if (counts.AllRoundHasBeenBacked() && !string.Empty.Equals(this.eventOnBackAll)) {
			App.app.OnEmitterMessage(this);
		}
	}

	internal void Stop() {
		stopped = true;
	}

	internal static Emitter NewSageEmitter(GameObject prefab, int pooledCount) {
		GameObject go = Go.InstantiateFromPrefab(prefab, "emitters");
		Emitter emitter= go.GetComponent<Emitter>();
		SageGo.MarkAsSageGo(go, SageGo.LiveLevel.Sage);
		emitter.PreparePool(pooledCount);
		return emitter;
	}

	internal Sprite RandomSprite() {
		return sprites.Random();
	}

	internal EmittedGo GetOneWithRandomSprite() {

		ensureReloadSprites();

		EmittedGo result = GetOne();

		result.GetComponent<SpriteRenderer>().sprite = sprites.Random();

		return result;
	}
}
