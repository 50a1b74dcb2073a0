/*
 * Runs the character picker screen. Start loads one intro image per roster entry. OnGUI shows the
 * current entry's image and name, and Next and Previous move through the roster with wraparound.
 * Select stores the name in GameSettings.selectedCharacter and locks the buttons while the fade
 * runs.
 */
using UnityEngine;

[System.Serializable]
public class CharacterInfo {
	/// <summary>
	/// navn is used both as the on-screen title and as the stored selection. filnavn is passed to
	/// AssetLoader.
	/// </summary>
	public string navn;
	public string  filnavn;
}

public class SelectCharacter : MonoBehaviour {


	/// <summary>
	/// The length of this array sets the range currentCharacter wraps within.
	/// </summary>
	public CharacterInfo[] characters = new CharacterInfo[12];

	// textures
	private Texture2D[] characterImages;

	// custom gui styles
	public GUIStyle textStyle;
	public GUIStyle titleStyle;

	// gui elements
	Rect title;
	Rect nextButton;
	Rect prevButton;
	Rect selectButton;
	Rect characterDisplay;
	/// <summary>
	/// Kept within 0 to characters.Length-1 by the wraparound below.
	/// </summary>
	int currentCharacter;
	bool characterSelected = false;
	/// <summary>
	/// Alpha starts at 1 and drops only after a character is selected.
	/// </summary>
	Color fadeColor = new Color (1f, 1f, 1f, 1f);

	void Start () {
		title = new Rect (0, Screen.height*0.05f, Screen.width/3, Screen.height*0.1f);
		nextButton = new Rect (Screen.width*0.8f, Screen.height*0.85f, Screen.width*0.2f, Screen.height*0.1f);
		prevButton = new Rect (0, Screen.height*0.85f, Screen.width*0.2f, Screen.height*0.1f);
		selectButton = new Rect (Screen.width*0.8f, Screen.height*0.45f, Screen.width*0.2f, Screen.height*0.1f);
		// A square the size of the screen height, centred horizontally. For example, at 1920x1080
		// it starts at x=960-540=420.
		characterDisplay = new Rect (Screen.width/2-Screen.height/2, 0, Screen.height, Screen.height);

		textStyle.fontSize = (int) (Screen.height * 0.06f);
		titleStyle.fontSize = (int) (Screen.height * 0.08f);

		characterImages = new Texture2D[characters.Length];
		for(int i = 0; i < characters.Length; i++)
		{
			// An entry with a null filnavn leaves a null texture at that index.
			if(characters[i].filnavn != null)
			{
				characterImages[i] = AssetLoader.loadCharacterIntroduction(characters[i].filnavn);
			}
		}
	}

	void OnGUI () 
	{
		// Once a character is chosen, every later repaint lowers alpha by 0.5 per second, so the
		// fade lasts about two seconds before "Game" loads.
		if (characterSelected)
		{ 
			
			GUI.contentColor = fadeColor;
			GUI.backgroundColor = fadeColor;
			GUI.color = fadeColor;
			
			if (Event.current.type == EventType.Repaint)
				fadeColor.a -= 0.5f * Time.deltaTime;
			
			if (fadeColor.a <= 0)
			{
				Application.LoadLevel("Game");
			}
		}

		GUI.DrawTexture (characterDisplay, characterImages[currentCharacter]);
		GUI.Label (title, characters[currentCharacter].navn, titleStyle);

		GUI.Label (selectButton, "Select",textStyle);
		// The label draws the text, and the GUIStyle.none button over the same rect only catches
		// the click. The !characterSelected test blocks changes during the fade.
		if(!characterSelected && GUI.Button (selectButton, string.Empty,GUIStyle.none)) 
		{
			GameSettings.selectedCharacter = characters[currentCharacter].navn;
			characterSelected=true;
		}

		GUI.Label (nextButton, "Next",textStyle);
		// knapp for aa gaa videre
		if (!characterSelected && GUI.Button (nextButton, string.Empty, GUIStyle.none)) 
		{
			//select next character
			currentCharacter++;
			if(currentCharacter >= characters.Length) 
			{
				currentCharacter = 0;
			}
		}

		// gaa tilbake
		GUI.Label (prevButton, "Previous", textStyle);
		if (!characterSelected && GUI.Button (prevButton, string.Empty, GUIStyle.none)) {

			//select previous character
			currentCharacter--;
			if (currentCharacter <0) 
			{
				currentCharacter = characters.Length-1;
			}
		}

	}
}
