using UnityEngine;

public enum ButtonState{PRESSED, NOT_PRESSED};
public enum ButtonType {regular};

/*
 * State is a primitive in the State Machine system in this game that allows characters to change
 * states. Each state object has one animation associated with it. Several slightly alternative
 * state objects may wish to use the same animation. 
 * 
 * A state (except for the first, starting state) will be part of a thread of states, that is,
 * one state forms a chain of states all part of a thread. Only one state is active at any given
 * time. One state points to the next state in the flow. Each state also contains button instructions
 * on which state it should jump to. For example, from the starting state a button press on PUNCH
 * could return a pointer to the Punch state.
 */

/*
 * MachineInterpreter is used by both player and AI objects to interpret a character state machine
 * and to move the character correctly on screen.
 */
public class MachineInterpreter : MonoBehaviour {
	
	public CharacterSM cSM;
	public State mState;
	public CharacterAnimator charAnim;
	public MachineInput mInput;
	
	void Start () {
		charAnim.playAnimation(mState.charAnim);
	}
	
	void Update () {
		
		// States with this flag ignore both input and forced transitions until their animation has
		// finished.
		if (mState.onlyAcceptInputAfterAnimationEnd && !charAnim.hasReachedLastFrame())
		{
			return;
		}
		
		State oldState = mState;
		
		// a state is set to change its state regardless of what the player does (next step is forced)
		// looks at the charAnim to finish first before changing
		// this parameter is on separate from the rest because the charAnim determines direction
		if (mState.animationDone != null && charAnim.hasReachedLastFrame())
		{
			mState = mState.animationDone;
		}
		
		// looks at each available transition facing the current state, checks if within these transitions
		// are a matching machine input, and if so whether or not the end target allows it.
		else if (mState.Punch != null && mInput.PUNCH == ButtonState.PRESSED)
		{
			mState = mState.Punch;
		}
		else if (mState.Kick != null && mInput.KICK == ButtonState.PRESSED)
		{
			mState = mState.Kick;
		}
		else if (mState.Block != null && mInput.BLOCK == ButtonState.PRESSED)
		{
			mState = mState.Block;
		}
		else if (mState.Down != null && mInput.DOWN == ButtonState.PRESSED)
		{
			mState = mState.Down;
		}
		else if (mState.Forward != null && mInput.FORWARD == ButtonState.PRESSED)
		{
			mState = mState.Forward;
		}
		else if (mState.Backward != null && mInput.BACKWARD == ButtonState.PRESSED)
		{
			mState = mState.Backward;
		}
		
		// next step when no input matched
		else if (mState.NoMatch != null)
		{
			mState = mState.NoMatch;
		}
		
		
		// when only one state is used interchangably by several state threads
		// the character animatin must be re-played after the switch
		if (oldState != mState)
		{
			charAnim.playAnimation(mState.charAnim);
		}
	}
	
	public void goToState(State s)
	{
		// Going to the current state does nothing, so the animation is not restarted.
		if (s == mState) return;
		
		mState = s;
		charAnim.playAnimation(mState.charAnim);
	}
	
}
