/*
 * Detects whether a screen region is being touched and for how long, for MachineInput to poll.
 * Depending on the OnScreenButtons preference and whether a texture is set, it tests either a
 * drawn square button or an invisible touch area. In gesture mode it never tests touches and
 * depends on setPressed being called.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {

	public bool inputGestureMode;
	public bool disableInOnScreenButtonMode;
	public Texture buttonTexture;
	public Vector2 buttonPosition;
	public float buttonSize;
	public Vector2 touchAreaPosition;
	public Vector2 touchAreaSize = new Vector2(0.1f, 0.1f);
	private Rect touchArea;
	private Rect buttonArea;

	private bool pressed;
	private bool active;

	private bool onScreenButton;
	private bool disableButton;

	private float timePressed;	// i sekunder

	// Use this for initialization
	void Start () {
	
		if(inputGestureMode) {
			buttonTexture = null;
		}

		touchArea = new Rect();
		touchArea.x = Screen.width * touchAreaPosition.x;
		touchArea.y = Screen.height * touchAreaPosition.y;
		touchArea.width = touchAreaSize.x * Screen.width;
		touchArea.height = touchAreaSize.y * Screen.height;

		buttonArea = new Rect();
		buttonArea.x = Screen.width * buttonPosition.x;
		buttonArea.y = Screen.height * buttonPosition.y;
		buttonArea.width = Screen.width * buttonSize;
		// Height also uses the screen width, so the button is a square with a side of buttonSize
		// times the screen width.
		buttonArea.height = Screen.width * buttonSize;

		if(PlayerPrefs.GetInt("OnScreenButtons", 0) == 1 && buttonTexture != null) {
			onScreenButton = true;
		} else {
			onScreenButton = false;
		}

		if(PlayerPrefs.GetInt("OnScreenButtons", 0) == 1 && disableInOnScreenButtonMode) {
			disableButton = true;
		} else {
			disableButton = false;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		if(!active || disableButton) {
			return;
		}

		if(!inputGestureMode) {
			pressed = false;

			Rect a;
			if(onScreenButton) {
				a = buttonArea;
			} else {
				a = touchArea;
			}

			for(int i=0; i < Input.touches.Length; i++) {
				Vector2 tp = Input.touches[i].position;
				// Touch positions count y from the bottom while GUI rects count from the top, so y
				// is flipped: on a 1080-high screen a touch at y 1000 lies 80 pixels from the top.
				if(tp.x >= a.x && tp.x <= a.x + a.width && (Screen.height - tp.y) >= a.y && (Screen.height - tp.y) <= a.y + a.height) {
					pressed = true;
				}
			}
		}

		// timePressed grows while pressed and drops to 0 on release, which is what MachineInput
		// compares against maxHoldTime.
		if(pressed) {
			timePressed += Time.deltaTime;
		} else {
			timePressed = 0;
		}
	}

	void OnGUI () {

		if(Event.current.type != EventType.Repaint || !onScreenButton || inputGestureMode || disableButton || !active) {
			return;
		}

		GUI.DrawTexture(buttonArea, buttonTexture);
	}

	public bool isPressed () {
		return (pressed && active);
	}

	/// <summary>
	/// Resetting timePressed makes each call start a fresh hold.
	/// </summary>
	public void setPressed (bool p) {
		if(disableButton) {
			return;
		}
		pressed = p;
		timePressed = 0;
	}

	public float getTimePressed () {
		return timePressed;
	}

	public void activate () {
		active = true;
		pressed = false;
	}

	public void deactivate () {
		active = false;
		pressed = false;
	}

}
