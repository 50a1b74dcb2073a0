using UnityEngine;

public class HumanPlayer : MonoBehaviour {

	/**
	 * Player class. Initializes a character and allows player to manage it.
	 */
	
	
	public CharacterSM character;
	public MachineInput mInput;
	public GameBackground background;
	
	public CollisionDetector collisionDetector;
	
	public CharacterAnimator ca;
	public MachineInterpreter mI;
	
	private bool initialized = false;
	
	// Initializes the controllable character
	void Start () {
		
		//CharacterAnimator
		gameObject.AddComponent("CharacterAnimator");
		ca = (CharacterAnimator) gameObject.GetComponent("CharacterAnimator");
		ca.background = background;
		// The human is always playerA at 40% of the page and is the one the background follows.
		ca.positionX = 0.4f;
		
		//MachineInterpreter
		gameObject.AddComponent("MachineInterpreter");
		mI = (MachineInterpreter) gameObject.GetComponent("MachineInterpreter");
		mI.charAnim = ca;
		mI.mInput = mInput;
		mI.mState = character.startState;
		mI.cSM = character;
		// The background is given this animator, so it follows the human player.
		background.player = ca;
		
		//Give this character reference to the collision detector
		collisionDetector.playerA = mI;
		ca.collisionDetector = collisionDetector;
		initialized = true;
		
	}
	/* =====
	 * end of start
	 * ===== */
	
	public void DestroyCharacter()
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
	
	public void reset()
	{
		ca.positionX = 0.4f;
		mI.goToState(character.startState);
	}
	
}
