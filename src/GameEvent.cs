using UnityEngine;

// Det som skjer naar en knapp paa siden trykkes: en dialog starter
public class GameEvent : MonoBehaviour {

	public StoryManager storyManager;
	public Dialog dialog;

	public void execute() {
		storyManager.startDialog(dialog);
	}
}
