using UnityEngine;

// One command of a dialog; which fields are read depends on its dialogType.
[System.Serializable]
public class DialogCommand {
	public DialogCommandType dialogType;
	public Vector2 position;
	public PageAnchor pageAnchor;
	public float time;
	public Texture spriteTexture;
	public AnimatedPage animatedPage;
	public string text;
	public Color textColor;
	public Color strokeColor;
	// null for an info box, the speaker's name for a text box
	public string name;
}
