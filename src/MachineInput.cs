/*
 * Turns the state of up to twelve TouchButtons into nine public ButtonState fields each frame,
 * which other code reads as the current commands. Up and the swipes, kicks and punches count as
 * pressed only during the first maxHoldTime seconds of a touch, while down, forward, backward and
 * block stay pressed as long as they are held. Left and right variants of kick, punch and block
 * share one field. activate and deactivate pass straight through to every assigned button.
 */
using UnityEngine;

public class MachineInput : MonoBehaviour {

	public TouchButton buttonUp;
	public TouchButton buttonDown;
	public TouchButton buttonBackward;
	public TouchButton buttonForward;
	public TouchButton buttonSwipeLeft;
	public TouchButton buttonSwipeRight;
	public TouchButton buttonKickLeft;
	public TouchButton buttonKickRight;
	public TouchButton buttonPunchLeft;
	public TouchButton buttonPunchRight;
	public TouchButton buttonBlockLeft;
	public TouchButton buttonBlockRight;
	/// <summary>
	/// With 0.3, a touch held for half a second reports PRESSED for about its first 0.3 seconds and
	/// NOT_PRESSED for the rest of the hold.
	/// </summary>
	public float maxHoldTime = 0.3f; // i sekunder

	/// <summary>
	/// A state keeps its last value when its button is unassigned, since each branch below only
	/// writes when a button exists.
	/// </summary>
	public ButtonState UP = ButtonState.NOT_PRESSED;
	public ButtonState DOWN = ButtonState.NOT_PRESSED;
	public ButtonState BACKWARD = ButtonState.NOT_PRESSED;
	public ButtonState FORWARD = ButtonState.NOT_PRESSED;
	public ButtonState SWIPE_LEFT = ButtonState.NOT_PRESSED;
	public ButtonState SWIPE_RIGHT = ButtonState.NOT_PRESSED;
	public ButtonState KICK = ButtonState.NOT_PRESSED;
	public ButtonState PUNCH = ButtonState.NOT_PRESSED;
	public ButtonState BLOCK = ButtonState.NOT_PRESSED;

	private void Update () {

		// In the editor the fields are never updated here, so they keep whatever values they
		// already hold, such as values set in the inspector.
		if(Application.isEditor) {
			return;
		}

		// Pil Opp
		if(buttonUp != null && buttonUp.isPressed() && buttonUp.getTimePressed() < maxHoldTime) {
			UP = ButtonState.PRESSED;
		} else if(buttonUp != null) {
			UP = ButtonState.NOT_PRESSED;
		}

		// Pil Ned
		if(buttonDown != null && buttonDown.isPressed()) {
			DOWN = ButtonState.PRESSED;
		} else if(buttonDown != null) {
			DOWN = ButtonState.NOT_PRESSED;
		}

		// Pil Frem
		if(buttonForward != null && buttonForward.isPressed()) {
			FORWARD = ButtonState.PRESSED;
		} else if(buttonForward != null) {
			FORWARD = ButtonState.NOT_PRESSED;
		}

		// Pil Bak
		if(buttonBackward != null && buttonBackward.isPressed()) {
			BACKWARD = ButtonState.PRESSED;
		} else if(buttonBackward != null) {
			BACKWARD = ButtonState.NOT_PRESSED;
		}

		// Pil Venstresvinge
		if(buttonSwipeLeft != null && buttonSwipeLeft.isPressed() && buttonSwipeLeft.getTimePressed() < maxHoldTime) {
			SWIPE_LEFT = ButtonState.PRESSED;
		} else if(buttonSwipeLeft != null) {
			SWIPE_LEFT = ButtonState.NOT_PRESSED;
		}

		// Pil Høyresvinge
		if(buttonSwipeRight != null && buttonSwipeRight.isPressed() && buttonSwipeRight.getTimePressed() < maxHoldTime) {
			SWIPE_RIGHT = ButtonState.PRESSED;
		} else if(buttonSwipeRight != null) {
			SWIPE_RIGHT = ButtonState.NOT_PRESSED;
		}

		// Sparke
		if(buttonKickLeft != null && buttonKickLeft.isPressed() && buttonKickLeft.getTimePressed() < maxHoldTime) {
			KICK = ButtonState.PRESSED;
		} else if(buttonKickRight != null && buttonKickRight.isPressed() && buttonKickRight.getTimePressed() < maxHoldTime) {
			KICK = ButtonState.PRESSED;
		} else if(buttonKickLeft != null || buttonKickRight != null) {
			KICK = ButtonState.NOT_PRESSED;
		}

		// Dytte
		if(buttonPunchLeft != null && buttonPunchLeft.isPressed() && buttonPunchLeft.getTimePressed() < maxHoldTime) {
			PUNCH = ButtonState.PRESSED;
		} else if(buttonPunchRight != null && buttonPunchRight.isPressed() && buttonPunchRight.getTimePressed() < maxHoldTime) {
			PUNCH = ButtonState.PRESSED;
		} else if(buttonPunchLeft != null || buttonPunchRight != null) {
			PUNCH = ButtonState.NOT_PRESSED;
		}

		// Block has no hold limit, so it stays PRESSED for as long as either side is touched.
		if(buttonBlockLeft != null && buttonBlockLeft.isPressed()) {
			BLOCK = ButtonState.PRESSED;
		} else if(buttonBlockRight != null && buttonBlockRight.isPressed()) {
			BLOCK = ButtonState.PRESSED;
		} else if(buttonBlockLeft != null || buttonBlockRight != null) {
			BLOCK = ButtonState.NOT_PRESSED;
		}

	}


	/// <summary>
	/// Buttons are not pressed right after this, because TouchButton.activate clears its pressed
	/// flag.
	/// </summary>
	public void activate () {
		if(buttonUp != null) {
			buttonUp.activate();
		}
		if(buttonDown != null) {
			buttonDown.activate();
		}
		if(buttonBackward != null) {
			buttonBackward.activate();
		}
		if(buttonForward != null) {
			buttonForward.activate();
		}
		if(buttonSwipeLeft != null) {
			buttonSwipeLeft.activate();
		}
		if(buttonSwipeRight != null) {
			buttonSwipeRight.activate();
		}
		if(buttonKickLeft != null) {
			buttonKickLeft.activate();
		}
		if(buttonKickRight != null) {
			buttonKickRight.activate();
		}
		if(buttonPunchLeft != null) {
			buttonPunchLeft.activate();
		}
		if(buttonPunchRight != null) {
			buttonPunchRight.activate();
		}
		if(buttonBlockLeft != null) {
			buttonBlockLeft.activate();
		}
		if(buttonBlockRight != null) {
			buttonBlockRight.activate();
		}
	}

	/// <summary>
	/// Deactivated buttons report not pressed, so outside the editor the next Update sets each
	/// assigned field to NOT_PRESSED.
	/// </summary>
	public void deactivate () {
		if(buttonUp != null) {
			buttonUp.deactivate();
		}
		if(buttonDown != null) {
			buttonDown.deactivate();
		}
		if(buttonBackward != null) {
			buttonBackward.deactivate();
		}
		if(buttonForward != null) {
			buttonForward.deactivate();
		}
		if(buttonSwipeLeft != null) {
			buttonSwipeLeft.deactivate();
		}
		if(buttonSwipeRight != null) {
			buttonSwipeRight.deactivate();
		}
		if(buttonKickLeft != null) {
			buttonKickLeft.deactivate();
		}
		if(buttonKickRight != null) {
			buttonKickRight.deactivate();
		}
		if(buttonPunchLeft != null) {
			buttonPunchLeft.deactivate();
		}
		if(buttonPunchRight != null) {
			buttonPunchRight.deactivate();
		}
		if(buttonBlockLeft != null) {
			buttonBlockLeft.deactivate();
		}
		if(buttonBlockRight != null) {
			buttonBlockRight.deactivate();
		}
	}

}
