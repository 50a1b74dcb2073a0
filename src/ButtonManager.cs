/*
 * Draws an invisible clickable area for each entry of the assigned button list and runs that
 * entry's game event when it is clicked; nothing is drawn while the list is null.
 */
using UnityEngine;

// Styring av trykkbare objekt (knapper)
public class ButtonManager : MonoBehaviour {
	public PageManager pageManager;
	public ButtonList buttonList;

	// Tilordner en liste med knapper
	public void setButtonList(ButtonList bl) {
		buttonList = bl;
	}

	public void clearButtonList() {
		buttonList = null;
	}

	public void OnGUI () {
		if(buttonList != null) {
			manageButtons();
		}
	}

	public void manageButtons () {
		for(int i = 0; i < buttonList.buttons.Length; i++) {
			if(buttonList.buttons[i] != null) {
				ButtonType b = buttonList.buttons[i].buttonType;
				Vector2 p1, p2;
				switch (b) {
					// Only regular buttons get an area: both corners pass through
					// pageManager.screenPosition, so corners mapped to (100,50) and (300,150) give
					// a 200 by 100 rect.
					case ButtonType.regular: p1 = pageManager.screenPosition(buttonList.buttons[i].x, buttonList.buttons[i].y);
					p2 = pageManager.screenPosition(buttonList.buttons[i].x + buttonList.buttons[i].width, 
						buttonList.buttons[i].y + buttonList.buttons[i].height);

					if(GUI.Button(new Rect(p1.x, p1.y, p2.x - p1.x, p2.y - p1.y), string.Empty, GUIStyle.none)) {
						buttonList.buttons[i].gameEvent.execute();
					}

					break;
				}
			}
		}
	}
}
