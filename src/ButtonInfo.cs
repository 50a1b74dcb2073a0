using UnityEngine;

[System.Serializable]
public class ButtonInfo {
	public string name; // Don't necessarily need this, but can be helpful for keeping track of objects.
	public ButtonType buttonType;
	public float x;
	public float y;
	public float width;
	public float height;
	public GameEvent gameEvent;
	public bool repeat;
	public bool active;
}
