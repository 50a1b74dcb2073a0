using UnityEngine;

/*
 * CollisionDetector is used to determine when a hit has been made in
 * the game, that is when a fighting move collides with an opponent.
 */
public class CollisionDetector : MonoBehaviour {

	// references. These values must be set for object to work
	public MachineInterpreter playerA;
	public MachineInterpreter playerB;
	public GameExecution gameExecution;

	/*
	 * Update uses two boolean arrays, attackHitMask and hitMask, 
	 * both square boolean arrays.
	 */
	// Update is called once per frame
	public void Update () {

		if (playerA == null || playerB == null) return;

		Rect positionA = this.playerA.charAnim.getScreenPosition();
		Rect positionB = this.playerB.charAnim.getScreenPosition();

		// checks for a possible overlap and continues with collision detection only if overlap
		// is found. Takes into consideration the attack radius and attack properties of each character
		if (positionA.x + positionA.width > positionB.x) {
			int overlap = (int) ((positionA.x + positionA.width) - positionB.x)/2;
			
			bool playerAHit = false;
			bool playerBHit = false;
			
			// playerA hits
			if (playerA.mState.hitType!=HitType.NONE && playerA.mState.hitType!=HitType.BLOCKING)
			{
				playerAHit = detectCollision(playerA.charAnim.getAttackHitMask(),
					playerB.charAnim.getHitMask(), overlap, (int) positionA.width);
			}
			
			//playerB hits
			if (playerB.mState.hitType!=HitType.NONE && playerB.mState.hitType!=HitType.BLOCKING)
			{
				// The masks are passed in A, B order, so A's body mask is tested against B's
				// attack mask, matching the fixed left and right roles in detectCollision.
				playerBHit = detectCollision(playerA.charAnim.getHitMask(),
					playerB.charAnim.getAttackHitMask(), overlap, (int) positionA.width);
			}
			
			if (playerAHit == true && playerBHit == false)
			{
				attackHit(playerA, playerB);
			}
			else if (playerAHit == false && playerBHit == true)
			{
			  attackHit(playerB, playerA);
			}
			else if (playerAHit == true && playerBHit == true)
			{
			 // When both hit in the same frame, both take their reaction and damage from each
			 // other.
			 attackHit();
			}
		}
	}


	public bool checkCharacterCollision() {
			// Fighters count as touching when within 6% of the page width of each other.
			if (Mathf.Abs(playerA.charAnim.getPagePosition() - playerB.charAnim.getPagePosition()) <= 0.06f) {
				return true;
			}
		return false;
	}
	
	
	void attackHit(MachineInterpreter attacker, MachineInterpreter target)
	{
		HitType h = attacker.mState.hitType;
		// read before the reaction below changes the target's state
		bool blocking = target.mState.hitType == HitType.BLOCKING;
		
		if (h==HitType.HIGH && target.mState.HitHigh != null)
		{
			target.goToState(target.mState.HitHigh);
		}
		else if (h==HitType.MID && target.mState.HitMid != null)
		{
			target.goToState(target.mState.HitMid);
		}
		else if (h==HitType.FACE && target.mState.HitFace != null)
		{
			target.goToState(target.mState.HitFace);
		}
		else if (h==HitType.KNOCKBACK_HIGH)
		{
			target.goToState(target.cSM.knockbackHigh);
		}
		else if (h==HitType.KNOCKBACK_MID)
		{
			target.goToState(target.cSM.knockbackMid);
		}
		
		// player B was hit
		if (attacker == playerA && !blocking)
		{
			gameExecution.playerHit(0.0f, attacker.mState.attackDamage);
		}
		
		// player A was hit
		else if (attacker == playerB && !blocking)
		{
			gameExecution.playerHit(attacker.mState.attackDamage, 0.0f);
		}
		
		// if hitting a blocking enemy
		else if (attacker == playerA && blocking)
		{
			gameExecution.playerHit(0.0f, attacker.mState.attackDamage/2.0f);
		}
		
		// B hitting a blocking enemy
		else if (attacker == playerB && blocking)
		{
			gameExecution.playerHit(attacker.mState.attackDamage/2.0f, 0.0f);
		}
		
	}
	
	void attackHit()
	{
		HitType hA = playerA.mState.hitType;
		HitType hB = playerB.mState.hitType;
		gameExecution.playerHit(playerB.mState.attackDamage, playerA.mState.attackDamage);
		
		// PlayerB was hit
		
		if (hA==HitType.HIGH && playerB.mState.HitHigh != null)
		{
			playerB.goToState(playerB.mState.HitHigh);
		}
		else if (hA==HitType.MID && playerB.mState.HitMid != null)
		{
			playerB.goToState(playerB.mState.HitMid);
		}
		else if (hA==HitType.FACE && playerB.mState.HitFace != null)
		{
			playerB.goToState(playerB.mState.HitFace);
		}
		else if (hA==HitType.KNOCKBACK_HIGH)
		{
			playerB.goToState(gameExecution.gameFlow.gameSettings.playerB.knockbackHigh);
		}
		else if (hA==HitType.KNOCKBACK_MID)
		{
			playerB.goToState(gameExecution.gameFlow.gameSettings.playerB.knockbackMid);
		}
		
		// PlayerA was hit
		if (hB==HitType.HIGH && playerA.mState.HitHigh != null)
		{
			playerA.goToState(playerA.mState.HitHigh);
		}
		else if (hB==HitType.MID && playerA.mState.HitMid != null)
		{
			playerA.goToState(playerA.mState.HitMid);
		}
		else if (hB==HitType.FACE && playerA.mState.HitFace != null)
		{
			playerA.goToState(playerA.mState.HitFace);
		}
		else if (hB==HitType.KNOCKBACK_HIGH)
		{
			playerA.goToState(gameExecution.gameFlow.gameSettings.playerA.knockbackHigh);
		}
		else if (hB==HitType.KNOCKBACK_MID)
		{
			playerA.goToState(gameExecution.gameFlow.gameSettings.playerA.knockbackMid);
		}
		

	}
	
	/* Checks collision on each square of the overlapping area of the masks. Detects collision when both a player attack and target hits that square.
	 * This is why each player has 2 hit masks, one for the attack (gives damage) and one for the target. Returns true if there is a collision */
	bool detectCollision(bool[] maskA, bool[] maskB, int overlap, int characterSize) {

		if (maskA == null || maskB == null) {return false;} //If no mask then return false
		if (maskA.Length != maskB.Length) {print ("CollisionDetector.detectCollision(), maskA and maskB not of equal size."); return false;} //Dif. sized masks
		if (overlap <= 0 || overlap > maskA.Length) {print("CollisionDetector.detectCollision(), invalid overlap. Value: " + overlap); return false;}
		
		int mask_size = (int) Mathf.Sqrt(maskA.Length);
		// Converts screen pixels to mask cells; e.g. a 64 cell wide mask on a 480 pixel sprite
		// turns a 30 pixel half overlap into 8 cells.
		float scale = (mask_size*2)/(float) characterSize;
		overlap = (int) (overlap*scale);
		if (overlap > mask_size) overlap = mask_size;
		
		for (int i=0; i < overlap; i++) {
			for (int j=0; j < mask_size; j++) {
				
				bool hit1;
				bool hit2;
				
				// Walks the right columns of A's mask against the right columns of B's mask, since
				// B is drawn mirrored; an index out of range counts as a hit.
				try{ hit1 = maskA[mask_size*j+(mask_size-overlap+i)]; hit2 = maskB[mask_size*j+(mask_size-i-1)]; }
				catch{ print("Masksize:"+mask_size+" j:"+j+" i:"+i+" overlap:"+overlap); return true; }
				
				if (hit1 == true && hit2 == true) return true;
			}
		}
		
		return false;
	}

	
}
