using UnityEngine;

public class Countdown : MonoBehaviour {

	public Texture2D symbol;
	public GUIStyle countStyle;
	
	private bool active = false;
	
	private Rect counter;
	
	private Color c1;
	private Color c2;
	private Color c3;
	
	private float startDelay;

	// Use this for initialization
	void Start () {
		counter = new Rect(Screen.width * 0.4f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.2f);
		countStyle.fontSize = (int)(Screen.height * 0.3f);
		
		c1 = new Color(0.0f,0.8f,0.0f,1.0f);
		c2 = new Color(0.8f,0.8f,0.0f,1.0f);
		c3 = new Color(0.8f,0.0f,0.0f,1.0f);
	}
	
	/// <summary>
	/// Each digit's alpha fades at 0.5 per second, so each takes about 2 s; "3" first holds solid
	/// for 2 s, for about 8 s in total. Only the repaint pass counts, once a frame.
	/// </summary>
	void OnGUI () {
		if (!active || Event.current.type != EventType.Repaint)
			return;
		
		string cd = string.Empty;
		
		if (startDelay < 2.0f) {
			startDelay += Time.deltaTime;
			cd = "3";
			
			GUI.color = c3;
			
		} else 	if (c3.a > 0.0f) {
			c3.a -= 0.5f * Time.deltaTime;
			
			// Alpha is clamped to exactly zero so isFinished's equality test can become true.
			if (c3.a < 0.0f)
				c3.a = 0.0f;
			
			cd = "3";
			GUI.color = c3;
			
		} else if (c2.a > 0.0f) {
			c2.a -= 0.5f * Time.deltaTime;
			
			if (c2.a < 0.0f)
				c2.a = 0.0f;
			
			cd = "2";
			GUI.color = c2;
			
		} else if (c1.a > 0.0f) {
			c1.a -= 0.5f * Time.deltaTime;
			
			if (c1.a < 0.0f)
				c1.a = 0.0f;
			
			cd = "1";
			GUI.color = c1;
			
		} else {
			active = false;
			cd = string.Empty;
		}

		
		GUI.Label(counter,cd,countStyle);
	}
	
	public void activate() {
		active = true;
		c1.a = 1.0f;
		c2.a = 1.0f;
		c3.a = 1.0f;
		startDelay = 0.0f;
	}
	
	/// <summary>
	/// Also true before activate is ever called only if all alphas are zero; after Start they are
	/// 1.
	/// </summary>
	public bool isFinished() {
		return c1.a == 0.0f && c2.a == 0.0f && c3.a == 0.0f;
	}
}
