using UnityEngine;

// Lagrer en liste av informasjon om knapper 
public class ButtonList : MonoBehaviour {

	/// <summary>
	/// Null entries are allowed; ButtonManager skips them.
	/// </summary>
	public ButtonInfo[] buttons;

}
