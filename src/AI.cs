using UnityEngine;

/*
 * AI is used by AIPlayer() to host an AI in the game. AI has access to
 * the inputs and states of the character it controls, as well as the character
 * and MachineInterpreter objects for it's enemy. By regularly basing the AI's decisions
 * on what the enemy is doing, a simple challenge is created almost like playing
 * with a real human being.
 *
 * AI is initialized with a call to setEnemy(), after which the AI is able to
 * play a game. A call to activate allows the AI to make decisions. A call
 * to deactivate suspends the AI.
 */

/*
 * AImode is not used in this version of the code, but will be used to simulate either
 * defensive, offensive, or combination AI behaviour.
 */
public enum AImode {DEFENSIVE, OFFENSIVE};

public class AI : MonoBehaviour {

	// references to own objects
	public MachineInterpreter mI; 
	public CharacterSM cSM;
	public MachineInput mInput;
	public CharacterAnimator ca;
	
	// own variables
	private AImode mode;
	
	// references to enemy objects
 	private MachineInterpreter enemyMI;
	private CharacterSM enemyCSM;
	private CharacterAnimator enemyCA;
	
	// AI configuration variables. Some of these values
	// are used by setDifficulty() to set the three default AI behaviours
	// (easy, medium, and hard).
	private float playerDistance = 0.07f;
	private float standingPunchChance = 0.3f;
	private float standingHighKickChance = 0.4f;
	private float standingMidKickChance = 0.3f;
	private float duckChance = 0.6f;
	/// <summary>
	/// Seconds between decisions; setDifficulty overwrites it, so smaller values make a faster
	/// opponent.
	/// </summary>
	private float decisionTime = 0.125f;
	
	// own variables
	private bool active = false;
	private bool performMidKick = false;
	private float decisionTimeCounter = 0.0f;
	

	/* 
	 * Update is called once per frame and controls when the AI
	 * is allowed to make decisions, as well as what it decides to do.
	 * Only makes a decision based on current game
	 * state once per decisionTime.
	 */
	void Update () {
		
		if (!active) return;
			
		// Buttons are cleared every frame, so each press lasts exactly one frame unless set again.
		resetButtons();
		
		// has it been more than decisionTime since last decision
		bool runPlayerAlgo = false;
		// The counter is reset rather than reduced, so leftover time is dropped and one decision
		// happens at most per decisionTime plus a frame.
		if (decisionTimeCounter >= decisionTime)
		{
			runPlayerAlgo = true;
			decisionTimeCounter = 0.0f;
		}
		else
		{
			decisionTimeCounter += Time.deltaTime;
		}
		
		// max attack distance for this AI
		bool canAttack = false;
		// Positions are page fractions; 0.07 means the fighters must be within 7% of the page
		// width to attack.
		if (Mathf.Abs(ca.getPagePosition() - enemyCA.getPagePosition()) <= playerDistance)
		{
			canAttack = true;
		}
		
		// Check for duck
		if (canAttack && runPlayerAlgo && (mI.mState==cSM.standingIdle || mI.mState == cSM.walkForward || mI.mState == cSM.walkBackward))
		{
			if (checkForDuck()) return;
		}
		
		// perform mid kick if backward is pressed
		if (performMidKick && mI.mState == cSM.walkBackward)
		{
			mInput.KICK = ButtonState.PRESSED;
			performMidKick = false;
			return;
		}
		
		// attack
		if (canAttack && runPlayerAlgo && (mI.mState==cSM.standingIdle || mI.mState == cSM.walkForward || mI.mState == cSM.walkBackward))
		{
			standingAttack();
			return;
		}
	
		// Walk forward
		if (!canAttack && (mI.mState==cSM.standingIdle || mI.mState == cSM.walkForward || mI.mState == cSM.walkBackward))
		{
			mInput.FORWARD = ButtonState.PRESSED;
			return;
		}
	
	}
	
	public void activate()
	{
		active = true;
	}
	
	public void deactivate()
	{
		active = false;
	}
	
	public void setEnemy(CharacterSM csm, MachineInterpreter mi, CharacterAnimator ca)
	{
		enemyCSM = csm;
		enemyMI = mi;
		enemyCA = ca;
	}
	
	
	public void setDifficulty(GameDifficulty gameDifficulty)
	{
		if (gameDifficulty == GameDifficulty.EASY)
		{
			decisionTime = 0.25f;
	
		}
		else if (gameDifficulty == GameDifficulty.NORMAL)
		{
			// Roughly 0.143 seconds, about seven decisions per second; HARD gives twelve.
			decisionTime = 1.0f/7.0f;
		}
		else
		{
			decisionTime = 1.0f/12.0f;
		}

	}
	
	/*
	 * Punch and kick keys put into MachineInput. Standing mid kick is left out
	 * if the character is currently walking forward.
	 */
	void standingAttack()
	{
		
		float tempStandingMidKickChance = standingMidKickChance;
		
		if (mI.mState == cSM.walkForward)
		{
			// Walking forward excludes the mid kick, so the roll only chooses between punch and
			// high kick.
			tempStandingMidKickChance = 0.0f;
		}
		
		// With default weights the range is 0 to 1.0: punch up to 0.3, high kick up to 0.7, mid
		// kick above that.
		float rand = Random.Range(0.0f,standingPunchChance + standingHighKickChance + tempStandingMidKickChance);
		
		if ( rand <= standingPunchChance )
		{
			mInput.PUNCH = ButtonState.PRESSED;
		}
		else if ( rand > standingPunchChance && rand <= standingPunchChance + standingHighKickChance )
		{
			mInput.KICK = ButtonState.PRESSED;
		}
		else if ( rand > standingPunchChance + standingHighKickChance && rand <= standingPunchChance + standingHighKickChance + tempStandingMidKickChance)
		{
			if (mI.mState == cSM.walkBackward)
			{
				mInput.KICK = ButtonState.PRESSED;		
			}
			else
			{
				mInput.BACKWARD = ButtonState.PRESSED;		
				performMidKick = true;
			}
		}
	}
	
	// checkForDuck only initiates a duck randomly if the target actually performs
	// an attack
	bool checkForDuck()
	{
		// Ducking is only considered while the enemy's current state is an attack.
		if (enemyMI.mState.hitType == HitType.NONE || enemyMI.mState.hitType == HitType.BLOCKING) return false;
	
		float rand = Random.Range(0.0f, 1.0f);
		
		if (rand >= 0.0f && rand <= duckChance)
		{
			mInput.DOWN = ButtonState.PRESSED;
			return true;
		}
		
		return false;
	}	
	
	void resetButtons()
	{
		mInput.PUNCH = ButtonState.NOT_PRESSED;
		mInput.KICK = ButtonState.NOT_PRESSED;
		mInput.BLOCK = ButtonState.NOT_PRESSED;
		mInput.UP = ButtonState.NOT_PRESSED;
		mInput.DOWN = ButtonState.NOT_PRESSED;
		mInput.FORWARD = ButtonState.NOT_PRESSED;
		mInput.BACKWARD = ButtonState.NOT_PRESSED;
		mInput.SWIPE_LEFT = ButtonState.NOT_PRESSED;
		mInput.SWIPE_RIGHT = ButtonState.NOT_PRESSED;
	}
	 
	
}
