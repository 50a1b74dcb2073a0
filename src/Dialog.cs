using UnityEngine;

// En dialog: kommandoene StoryManager utforer, en etter en
public class Dialog : MonoBehaviour {

	public DialogCommand[] commands;

	private int next = 0;

	// the next command, or null when the dialog is over
	public DialogCommand nextCommand() {
		if (next >= commands.Length) {
			return null;
		}
		return commands[next++];
	}
}
