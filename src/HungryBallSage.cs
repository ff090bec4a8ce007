/*
 * Sets up the hungry-ball game on one arena box, with the hero near the bottom and walls around
 * the edge. It uses emitters for bombs, food, an end point, extra time and a sack. Each round
 * resets these emitters and sets how much food must be counted before the end point starts.
 * AfterBonusCollected watches the food emitter's roundBacked count to switch from food to the end
 * point. The round counts as complete once the end point's count is above zero.
 */
using UnityEngine;

public class HungryBallSage : Sage {

	public static float wallWidth = 5;
	public GameObject jumpingHero;
	public GameObject arenaWallPrefab;
	public static int ile = 1000;
 	public HungryBallHero hero;
	public int diamondsToEndPointEmit;

	public override void CreateSageGameObjects(){
		base.CreateSageGameObjects();
		boxes.Add(SageGo.BoxForRound("b0", new Vector3(0, 0, 0), new Vector3(Sage.arenaWidth, Sage.arenaHeight, 1)) );
		// Pool sizes are fixed per emitter and do not depend on the level.
		sageEmitters.bomb.PreparePool(5);
		sageEmitters.food.PreparePool(8);
		sageEmitters.endPoint.PreparePool(2);
		sageEmitters.extraTime.PreparePool(3);
		sageEmitters.sack.PreparePool(1);

	}


 	public override void OnNegativeBonusEnter(Bonus b){
 		sageEmitters.StopAll();
 		base.OnNegativeBonusEnter(b);
 	}


	public override void CreateRoundPieces(int level) {
		sageEmitters.food.ensureReloadSprites();
        AddHeroAndWalls();
        // Level 3 needs 4 + 3*2 = 10.
        diamondsToEndPointEmit = 4+level*2;
        sageEmitters.endPoint.ClearAndStop();
        sageEmitters.sack.ClearAndStop();
        sageEmitters.bomb.ClearAndPlay();
        // Bomb limit: level 1 gives 1 and level 2 gives 2. Above that it is level%4 with a floor
        // of 2, so level 7 gives 3 and level 8 gives 2.
        if(level <= 2){
        	sageEmitters.bomb.maxParticles = level;
        }else sageEmitters.bomb.maxParticles = Mathf.Max(2, level%4);
        
		sageEmitters.food.ClearAndPlay();
		sageEmitters.extraTime.ClearAndPlay();
		// Integer division: a target of 10 gives 10/10+1 = 2, and a target of 8 gives 1.
		sageEmitters.extraTime.stopAfterCollected = diamondsToEndPointEmit/10+1;

	}
	
	public override void AfterBonusCollected(Bonus b){
		base.AfterBonusCollected(b);
 
		if ( sageEmitters.food.counts.roundBacked >= diamondsToEndPointEmit ){
			sageEmitters.food.Stop();
			sageEmitters.endPoint.Play();
		}
		// Any bonus with toCollect above zero halts the hero.
		if ( b.toCollect > 0 ){
			hero.rigidbody.velocity = Vector3.zero;
		}
		// After more than 3 food, each bonus has a 1 in 10 chance to start the sack, since
		// Random.Range(0, 10) returns 0 to 9.
		if ( sageEmitters.food.counts.roundBacked > 3 && Random.Range(0, 10) == 9 ){
			sageEmitters.sack.Play();
		}
		
	}

	public override bool LevelSuccessed(){
 		return true;
	}


	public override bool IsRoundCompleted(){
 		return sageEmitters.endPoint.counts.roundBacked > 0;
 	}

	public override int LevelsCount(){
		return 2000;
	}

	void AddHeroAndWalls(){
		float ballRad = 18;
		// The hero starts at the bottom of the arena: half its height, less the wall width 5 and
		// the ball radius 18.
		float y = boxes[0].area.y/2 - wallWidth - ballRad;
        hero = AddHero(new Vector3(0, -y, 0));
        ArenaBuilder.AddWalls(boxes[0], arenaWallPrefab, wallWidth);
    }

 	HungryBallHero AddHero(Vector2 localPos){
        GameObject go = Fxy.ThrowInRoundSageGo(boxes[0].name, jumpingHero, localPos);
        return (HungryBallHero)go.GetComponent(typeof(HungryBallHero));
    }
	 

}
