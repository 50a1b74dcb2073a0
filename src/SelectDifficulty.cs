/*
 * Draws the difficulty menu through selectDifficulty, which uses GUI calls and Event.current and
 * so must run inside an OnGUI pass. All text fades in over 1.5 seconds. The options become
 * clickable only once the text is fully opaque, and the chosen option is drawn in selectedColor. A
 * Next button appears after a choice and copies it into gameSettings.
 */
using UnityEngine;

public class SelectDifficulty : MonoBehaviour {
	
	public GameSettings gameSettings;

	public GUIStyle titleStyle;
	public GUIStyle tekstStyle;

	/// <summary>
	/// The Next button stays hidden while this is NOT_SELECTED.
	/// </summary>
	GameDifficulty difficulty;

	Rect screenTitle;
	Rect easy;
	Rect normal;
	Rect hard;
	Rect next;

	/// <summary>
	/// Alpha starts at 0. This colour is used for every unselected label, so they all fade in
	/// together.
	/// </summary>
	Color textColor      = new Color(1f,1f,1f,0);
	Color selectedColor  = new Color(0.85f,0.85f,0.1f,1f);
	
	// Use this for initialization
	void Start () {
		// Screen is read here, not in field initializers, which run before the engine is ready.
		screenTitle = new Rect(0f, Screen.height*0.2f,Screen.width,Screen.height*0.1f);
		easy        = new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.2f,Screen.height*0.1f);
		normal      = new Rect(Screen.width*0.4f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.1f);
		hard        = new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f);
		next        = new Rect(Screen.width*0.75f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f);
		titleStyle.fontSize = (int)(Screen.height*0.1f);
		tekstStyle.fontSize = (int)(Screen.height*0.07f);
	}
	
	public void selectDifficulty()
	{
		// Alpha rises only on Repaint, so it steps once per frame. At 60 fps each step adds about
		// 0.011, and it reaches 1 after roughly 90 frames. The clamp makes it exactly 1 so the
		// equality test below can pass.
		if (textColor.a < 1f && Event.current.type == EventType.Repaint)
		{ 
			textColor.a += 1f*Time.deltaTime / 1.5f;
			if (textColor.a > 1f)
				textColor.a = 1f;
		}

		// The saved colour is restored at the end so GUI drawn after this call keeps its own
		// colour.
		Color backup = GUI.contentColor;
		GUI.contentColor = textColor;
		GUI.Label (screenTitle, "Select difficulty", titleStyle);
		
		if (difficulty == GameDifficulty.EASY)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (easy, "Easy", tekstStyle);
		
		
		if (difficulty == GameDifficulty.NORMAL)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (normal, "Normal", tekstStyle);
		
		if (difficulty == GameDifficulty.HARD)
			GUI.contentColor = selectedColor;
		else
			GUI.contentColor = textColor;
		GUI.Label (hard, "Hard", tekstStyle);
		
		// velg den vanskelighetsgraden som er valgt
		if (textColor.a == 1)
		{ 
			if (GUI.Button(easy,string.Empty,GUIStyle.none))
			{
				difficulty = GameDifficulty.EASY;
			}
			
			if (GUI.Button(normal,string.Empty,GUIStyle.none))
			{
				difficulty = GameDifficulty.NORMAL;
			}
			
			if (GUI.Button(hard,string.Empty,GUIStyle.none))
			{
				difficulty = GameDifficulty.HARD;
			}

		}

		if (difficulty != GameDifficulty.NOT_SELECTED)
		{ 
			
			GUI.contentColor = textColor;
			GUI.Label(next,"Next",tekstStyle);
			
			// This button only stores the choice. Leaving the menu is left to whatever reads
			// gameSettings.
			if (GUI.Button(next, string.Empty, GUIStyle.none))
			{
				gameSettings.gameDifficulty = difficulty;
			}
			
		}
		
		GUI.contentColor = backup;
	}
}
