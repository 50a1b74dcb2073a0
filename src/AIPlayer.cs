using UnityEngine;

/*
 * AIPlayer is used to initialize an AI object and make it capable of also playing
 * medium and hard difficulties (not just easy). It also allows connection between
 * an AI and an enemy (a ordinary player such as HumanPlayer or as an AI)
 */
public class AIPlayer : MonoBehaviour {
	
	// references
	public CharacterSM character;
	public GameBackground background;
	public CollisionDetector collisionDetector;
	
	// own variables
	private MachineInput mInput;
	private CharacterAnimator ca;
	private AI ai;
	private bool initialized = false;
	
	// Initializes the AIplayer as a character
	void Start () {
		
		// Components are added and wired in Start, so calls such as setEnemy or startAI fail
		// before isInitialized returns true.
		gameObject.AddComponent("CharacterAnimator");
		ca = (CharacterAnimator) gameObject.GetComponent("CharacterAnimator");
		ca.background = background;
		// The AI stands at 60% of the page and faces left; the human starts at 40%.
		ca.positionX = 0.6f;
		ca.flipHorizontally = true;
		
		gameObject.AddComponent("MachineInput");
		mInput = (MachineInput) gameObject.GetComponent("MachineInput");
		
		gameObject.AddComponent("MachineInterpreter");
		MachineInterpreter mI = (MachineInterpreter) gameObject.GetComponent("MachineInterpreter");
		mI.charAnim = ca;
		mI.mInput = mInput;
		mI.mState = character.startState;
		mI.cSM = character;
		
		gameObject.AddComponent("AI");
		ai = (AI) gameObject.GetComponent("AI");
		ai.mI = mI;
		ai.cSM = character;
		ai.mInput = mInput;
		ai.ca = ca;
		
		//Give this AI reference to the collision detector
		collisionDetector.playerB = mI;
		ca.collisionDetector = collisionDetector;
		
		initialized = true;
		
	}
	/* =====
	 * end of start
	 * ===== */
	
	public void DeleteAIplayer()
	{
		Destroy(gameObject);
	}
	
	public void activate()
	{
		ca.activate();
	}
	
	public bool isInitialized()
	{
		return initialized;
	}
	
	public void startAI()
	{
		ai.activate();
	}
	
	public void stopAI()
	{
		ai.deactivate();
	}
	
	public void setEnemy(CharacterSM csm, MachineInterpreter mi, CharacterAnimator ca)
	{
		ai.setEnemy(csm, mi, ca);
	}
	
	public void setDifficulty(GameDifficulty gameDifficulty)
	{
		ai.setDifficulty(gameDifficulty);
	}
	
	public void playKnockdownAnimation()
	{
		ai.mI.goToState(character.knockdownStanding);
	}
	
	public void playVictoryAnimation()
	{
		// Victory is shown only from standing idle, so a fighter still mid move keeps its state.
		if (ai.mI.mState == character.standingIdle)
		{
			ai.mI.goToState(character.victory);
		}
	}
	
	public void reset()
	{
		ca.positionX = 0.6f;
		ai.mI.goToState(character.startState);
		stopAI();
	}
}
