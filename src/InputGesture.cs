/*
 * Turns a swipe inside a vertical band of the screen into a short press of one of four touch
 * buttons. Each frame, Update first releases any button held too long. It then either follows the
 * finger it is already tracking or starts tracking the first touch inside the band. The tracked
 * finger's per-frame movement is summed in bevegelse and compared against each GestureInfo. When
 * one matches, all buttons are released, tracking is cleared and that gesture's button is pressed.
 * A new swipe must then begin on a later frame.
 */
using UnityEngine;

/// <summary>
/// Holds a copy of the touch fields Update needs. Because it is a class, the finders can return
/// null when no touch qualifies.
/// </summary>
public class tTouch{
	public int fingerId;
	public Vector2 deltaPosition;
	public float deltaTime;
}
	
/// <summary>
/// x and y are the target displacement as fractions of screen width and height. dX and dY are the
/// allowed error, also as fractions.
/// </summary>
[System.Serializable]
public class GestureInfo {
	
	public float x;
	public float y;
	public float dX;
	public float dY;
}

public class InputGesture : MonoBehaviour {

	public GestureInfo Up;
	public GestureInfo Down;
	public GestureInfo Left;
	public GestureInfo Right;
	
	public TouchButton upButton;
	public TouchButton downButton;
	public TouchButton leftButton;
	public TouchButton rightButton;

	public float buttonTimePressedLimit = 0.3f;

	/// <summary>
	/// Running sum of the tracked finger's deltaPosition since tracking began, in pixels.
	/// </summary>
	Vector2 bevegelse = new Vector2(0f,0f);
	bool active;
	int touchID;
		
	/// <summary>
	/// Only x and width are read, and width is used as the right x limit. A touch therefore counts
	/// when its x is between 0.15 and 0.85 of the screen width.
	/// </summary>
	Rect screenArea = new Rect(Screen.width * 0.15f, 0f, Screen.width*0.85f, 1f);

	// Update is called once per frame
	void Update () {
		
		// oppdater knappene
		if (upButton != null && upButton.getTimePressed() >= buttonTimePressedLimit)
			upButton.setPressed(false);
		// As with the up button, each button releases itself after buttonTimePressedLimit seconds
		// (0.3 by default).
		if (downButton != null && downButton.getTimePressed() >= buttonTimePressedLimit)
			downButton.setPressed(false);
		if (leftButton != null && leftButton.getTimePressed() >= buttonTimePressedLimit)
			leftButton.setPressed(false);
		if (rightButton != null && rightButton.getTimePressed() >= buttonTimePressedLimit)
			rightButton.setPressed(false);

		
		if (active)
		{
			// Returns null once the tracked finger lifts or leaves the band, which stops tracking.
			tTouch t = findTouch(touchID);
			
			if (t == null)
			{
				// touches have moved outside our screen area
				reset();
				return;
			}
			
			bevegelse.x = bevegelse.x + t.deltaPosition.x;
			bevegelse.y = bevegelse.y + t.deltaPosition.y;

			// The four checks have no else. After a match, resetGesture zeroes bevegelse, so a
			// later check passes only if its tolerance covers zero displacement.
			if ((checkGesture(Up) && (upButton != null)))
			{
				// oppdater knappene
				resetButtons();
				
				// oppdater bevegelsen
				resetGesture();
				
				upButton.setPressed(true);
			}
			
			if ((checkGesture(Down)&&(downButton != null)))
			{
				// oppdater knappene
				resetButtons();
				
				// oppdater bevegelsen
				resetGesture();
				
				downButton.setPressed(true);
			}
			
			if ((checkGesture(Left))&&(leftButton != null))
			{
				// oppdater knappene
				resetButtons();
				
				// oppdater bevegelsen
				resetGesture();
				
				leftButton.setPressed(true);
			}
			
			if ((checkGesture(Right))&&(rightButton != null))
			{
				// oppdater knappene
				resetButtons();
				
				// oppdater bevegelsen
				resetGesture();
				
				rightButton.setPressed(true);
			}
			
		} else {
			
			// This frame's delta is not counted, because bevegelse starts from zero on the next
			// frame.
			tTouch touch = findTouch();
			
			if (touch == null)
				return;
			
			// touch's starting point is within our target area
			active = true;
			touchID = touch.fingerId;
			bevegelse.x = 0;
			bevegelse.y = 0;
		}
	}
		
	void reset()
	{
		active = false;
		touchID = -1;
		bevegelse.x = 0;
		bevegelse.y = 0;
	}
		
	/// <summary>
	/// Returns the first touch in Input.touches order whose x lies in the band, whichever finger it
	/// belongs to.
	/// </summary>
	tTouch findTouch()
	{
		for (int i = 0; i < Input.touches.Length; i++)
		{
			Vector2 v = Input.touches[i].position;
			
			if ((v.x >= screenArea.x)&&(v.x <= screenArea.width))
			{
				tTouch t = new tTouch();
				t.deltaPosition = Input.touches[i].deltaPosition;
				t.fingerId = Input.touches[i].fingerId;
				t.deltaTime = Input.touches[i].deltaTime;
				return t;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns null when the finger is outside the band, even if it is still down. An id of -1
	/// matches no touch.
	/// </summary>
	tTouch findTouch(int touchID)
	{
		for (int i = 0; i < Input.touches.Length; i++)
		{
			if (Input.touches[i].fingerId == touchID)
			{
				Vector2 v = Input.touches[i].position;
				
				if ((v.x >= screenArea.x)&&(v.x <= screenArea.width))
				{
					tTouch t = new tTouch();
					t.deltaPosition = Input.touches[i].deltaPosition;
					t.fingerId = Input.touches[i].fingerId;
					t.deltaTime = Input.touches[i].deltaTime;
					return t;
				}
				else
				{
					return null;
				}
			}	
		}
			
		return null;
	}
	
	/// <summary>
	/// Example on a 1000x500 screen with x=0, y=0.2, dX=0.1, dY=0.05: the target is (0,100) with a
	/// tolerance of ±100 and ±25, so a sum of (30,110) passes.
	/// </summary>
	bool checkGesture(GestureInfo g)
	{
		// maximum how much movement before the gesture fails
		
		// displacement in X
		float xDis = Screen.width * g.x;
		
		// displacement in Y
		float yDis = Screen.height * g.y;
		
		// movement in X
		float dx = Mathf.Abs(xDis-bevegelse.x);
		
		// movement in Y
		float dy = Mathf.Abs (yDis - bevegelse.y);
		
		// check the gesture
		if (dx <= Screen.width * g.dX && dy <= Screen.height * g.dY){
			return true;
		}
		
		return false;
	}
	
	void resetButtons()
	{
		// Releases all four buttons so only the newly matched one stays pressed.
		if (upButton != null)
			upButton.setPressed(false);
		
		if (downButton != null)
			downButton.setPressed(false);
		
		if (leftButton != null)
			leftButton.setPressed(false);
		
		if (rightButton != null)
			rightButton.setPressed(false);
	}
	
	void resetGesture()
	{
		active = false;
		touchID = -1;
		bevegelse.x = 0;
		bevegelse.y = 0;
	}
}
