/*
 * Draws the rules menu through selectRules, which must be called during OnGUI because it uses GUI
 * calls and Event.current. The title and four options fade in over 1.5 seconds and stay
 * unclickable until fully opaque. The chosen rule is drawn in selectedColor. Once a rule is
 * picked, a Next button copies it into gameSettings.
 */
using UnityEngine;

public class SelectRules : MonoBehaviour {

	public GameSettings gameSettings;

	public GUIStyle titleStyle;
	public GUIStyle tekstStyle;

	/// <summary>
	/// Next is offered only when this is not NOT_SELECTED.
	/// </summary>
	GameRules gameRules;

	Rect screenTitle;
	Rect bestOf3;
	Rect bestOf5;
	Rect sliderFight;
	Rect highestScore;
	Rect next;
	
	Color textColor      = new Color(1f,1f,1f,0);
	Color selectedColor  = new Color(0.85f,0.85f,0.1f,1f);

	// Use this for initialization
	void Start () {
		// Screen is read here, not in field initializers, which run before the engine is ready.
		screenTitle = new Rect(0f, Screen.height*0.2f,Screen.width,Screen.height*0.1f);
		bestOf3        = new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.2f,Screen.height*0.1f);
		bestOf5      = new Rect(Screen.width*0.4f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.1f);
		sliderFight        = new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f);
		highestScore        = new Rect(Screen.width*0.4f,Screen.height*0.7f,Screen.width*0.2f,Screen.height*0.1f);
		next        = new Rect(Screen.width*0.75f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f);

		titleStyle.fontSize = (int)(Screen.height*0.1f);
		tekstStyle.fontSize = (int)(Screen.height*0.07f);


	}
	
	public void selectRules()
	{
		// Rises by one step per repaint and is clamped to exactly 1. Without the clamp, the
		// textColor.a == 1 test would never enable the option buttons.
		if (textColor.a < 1f && Event.current.type == EventType.Repaint)
		{ 
			textColor.a += 1f*Time.deltaTime / 1.5f;
			if (textColor.a > 1f)
				textColor.a = 1f;
		}
		
		// Saved and restored so the contentColor changes stay within this menu.
		Color backup = GUI.contentColor;
		GUI.contentColor = textColor;
		GUI.Label (screenTitle, "Game Rules", titleStyle);
		
		if (gameRules == GameRules.BEST_OF_3)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (bestOf3, "Best of 3", tekstStyle);
		
		
		if (gameRules == GameRules.BEST_OF_5)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (bestOf5, "Best of 5", tekstStyle);
		
		if (gameRules == GameRules.SLIDER_FIGHT)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (sliderFight, "Slider Fight", tekstStyle);

		
		if (gameRules == GameRules.HIGHEST_SCORE)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (highestScore, "Highest Score", tekstStyle);

		// velg spillreglene som er valgt
		if (textColor.a == 1)
		{ 
			// Each option is an invisible button over its label rect. The last click made before
			// Next is the one kept.
			if (GUI.Button(bestOf3,string.Empty,GUIStyle.none))
			{
				gameRules = GameRules.BEST_OF_3;
			}
			
			if (GUI.Button(bestOf5,string.Empty,GUIStyle.none))
			{
				gameRules = GameRules.BEST_OF_5;
			}
			
			if (GUI.Button(sliderFight,string.Empty,GUIStyle.none))
			{
				gameRules = GameRules.SLIDER_FIGHT;
			}
			
			if (GUI.Button(highestScore,string.Empty,GUIStyle.none))
			{
				gameRules = GameRules.HIGHEST_SCORE;
			}
		}
		
		if (gameRules != GameRules.NOT_SELECTED)
		{ 
			
			GUI.contentColor = textColor;
			GUI.Label(next,"Next",tekstStyle);
			
			if (GUI.Button(next, string.Empty, GUIStyle.none))
			{
				// ShowRoundResult reads this value. BEST_OF_3 and BEST_OF_5 get the match-aware
				// message, and SLIDER_FIGHT and HIGHEST_SCORE get a plain per-round message.
				gameSettings.gameRules = gameRules;
			}
			
		}
		
		GUI.contentColor = backup;
	}
}
