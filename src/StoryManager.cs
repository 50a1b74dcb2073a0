using UnityEngine;

/*
 * StoryManager is responsible for executing a dialog. A dialog is a series of commands
 * given by a Dialog object which the StoryManager executes one after the other as instructed by
 * the dialog object. The primary purpose of the dialog is to create an interactive story with
 * text, images, and events.
 */
public class StoryManager : MonoBehaviour {
	
	// references to other objects required by the StoryManager
	public PageManager pageManager;
	public Fading fading;
	public SpriteOverlay spriteOverlay;
	public TekstManager tekstManager;
	public DialogGUI dialogGUI;

	// local variables	
	private Dialog dialog; // if dialog is null there is no story procedure to process
	private DialogCommand dialogCommand; // if dialogCommand is null the manager is ready to proceed with next command
	private bool mouseButtonState;
	
	// local configuration of instructions
	public float textWaitTime = 2;
	public float timePerWord = 1.5f;

	
	/*
	 * Update() is called once per frame and first checks if there is an active dialog.
	 * If not dialog is null does it exit the current iteration. Otherwise this method checks
	 * if the dialog waits, executes the current story, or plans for an execution of the current story.
	 */
	void Update () {

		// manage and wait command
		if (dialogCommand != null)
		{
			handleDialogCommand();
		}
		
		// execute story
		if (dialogCommand == null && dialog != null)
		{
            // Commands that finish at once (moves, sprites, fades started) return true, so a whole
            // run of them executes in the same frame until a waiting command or the end is
            // reached.
            bool commandDone = executeDialog();
            while (commandDone == true)
            {
                print(commandDone);
                commandDone = executeDialog();
            }

            print(commandDone);
		}
	}
	
	// OnGUI is called for rendering and handling GUI events
	void OnGUI(){

		// some commands are executed within the DialogGUI system. Some write text to the screen,
		// while others wait for mouse input. In some cases a text must be written and an input
		// must be recieved after the text has been shown. This is performed here. 
		if (dialogCommand != null)
		{
			handleDialogCommandGUI();
		}

	}
	

	// start the story procedure
	public void startDialog(Dialog d)
	{
		dialog = d;
	}
	
	// execute the dialog. Returns false if the a command
	// is waiting for completion in an earlier iteration,
	// and true otherwise. This method gets the next command
	// in the dialog and executes it by calling various methods
	// in other objects. 
	bool executeDialog()
	{
		// get next command. No commands means story is over.
		// methods in this manager takes over when dialogCommand != null
		DialogCommand com = dialog.nextCommand();
		if (com == null) {
			// Clearing dialog here stops the loop and makes every later Update skip the story
			// until startDialog is called again.
			dialog = null;
			return false;
		}
		
		// execute command
		switch (com.dialogType)
		{
			case DialogCommandType.MOVE:
				pageManager.moveToPosition(com.position.x,com.position.y,com.pageAnchor);
				break;
			
			case DialogCommandType.SCROLL:
				pageManager.scrollToPosition(com.position.x,com.position.y,com.pageAnchor,com.time);
				break;

			case DialogCommandType.SHOW_SPRITE:
				spriteOverlay.visSprite(com.spriteTexture,com.pageAnchor);
				break;
			
			case DialogCommandType.HIDE_SPRITE:
				spriteOverlay.hideSprite();
				break;
			
			case DialogCommandType.FADE_IN:
				fading.startFadeIn(com.time);
				break;
			
			case DialogCommandType.FADE_OUT:
				fading.startFadeOut(com.time);
				break;
				
			case DialogCommandType.START_ANIMATION:
				pageManager.startAnimation(com.animatedPage);
				break;
				
			case DialogCommandType.STOP_ANIMATION:
				pageManager.stopAnimation();
				break;
			
			// wait for scrolling
			case DialogCommandType.WAIT_FOR_SCROLLING:
				dialogCommand = com;
				return false;
			
			// wait
			case DialogCommandType.WAIT:
				dialogCommand = com;
				return false;
			
			// wait for user input
			case DialogCommandType.WAIT_FOR_PLAYER:
				dialogCommand = com;
				// A button or touch held when the wait begins is recorded, so that it must be let
				// go before a press completes WAIT_FOR_PLAYER in handleDialogCommand.
				mouseButtonState = Input.GetMouseButton(0) || Input.touchCount > 0;
				return false;
			
			// wait for fading
			case DialogCommandType.WAIT_FOR_FADING:
				dialogCommand = com;
				return false;
			
			// write a text on a page position
			case DialogCommandType.TEXT_ON_PAGE:
				// Remembering whether the button is already held keeps a press that is still down
				// from the previous text from dismissing this one at once.
				mouseButtonState = Input.GetMouseButton(0);
				dialogCommand = com;
				return false;
			
			// write a text on a screen position
			case DialogCommandType.TEXT_ON_SCREEN:
				mouseButtonState = Input.GetMouseButton(0);
				dialogCommand = com;
				return false;
			
			// Infobox and dialogbox combined into one type
			case DialogCommandType.TEXT:
				dialogCommand = com;
				mouseButtonState = Input.GetMouseButton(0);
				return false;
		}
		
		// Reached for instant commands and for types with no case here, such as the sound and
		// GAME_EVENT commands, which are skipped without effect.
		return true;
	}
	
	
	/*
	 * handleDialogCommand() handles a command of a type such as WAIT,
	 * where the story must wait for completion before it continues.
	 * dialogCommand is set to null when the command has been completed and the manager
	 * is ready for more commands
	 */
	void handleDialogCommand()
	{
		switch (dialogCommand.dialogType)
		{
			case DialogCommandType.WAIT:
				// The command object itself is counted down, so reusing the same DialogCommand
				// instance later would start with the time already used up.
				dialogCommand.time -= Time.deltaTime;
				if (dialogCommand.time <= 0) dialogCommand = null;
				break;

			case DialogCommandType.WAIT_FOR_PLAYER:
				// Only a fresh press or touch completes this wait.
				if (!mouseButtonState && (Input.GetMouseButton(0) || Input.touchCount > 0)) dialogCommand = null;
				else if (!Input.GetMouseButton(0) && Input.touchCount == 0) mouseButtonState = false;
				break;
			
			case DialogCommandType.WAIT_FOR_SCROLLING:
				if (!pageManager.isScrolling()) dialogCommand = null;
				break;
			
			case DialogCommandType.WAIT_FOR_FADING:
				if (!fading.isFading()) dialogCommand = null;
				break;
		}
	}
	
	/// <summary>
	/// Runs from OnGUI, so text is redrawn on every GUI event while the command is pending and
	/// stops being drawn the moment dialogCommand is cleared.
	/// </summary>
	void handleDialogCommandGUI()
	{
		DialogCommand d;
		switch (dialogCommand.dialogType)
		{
			case DialogCommandType.TEXT_ON_PAGE:
				d = dialogCommand;
				tekstManager.textOnPage(d.position.x,d.position.y,d.pageAnchor,d.text,d.textColor,d.strokeColor);
				waitForUserInput();
				break;
		
			case DialogCommandType.TEXT_ON_SCREEN:
				d = dialogCommand;
				tekstManager.textOnScreen(d.position.x,d.position.y,d.pageAnchor,d.text,d.textColor,d.strokeColor);
				waitForUserInput();
				break;
				
			case DialogCommandType.TEXT:
				d = dialogCommand;
				// A null name shows an info box; any name, even an empty one, shows a speaker text
				// box.
				if (d.name == null)
				{
					dialogGUI.visInfoBox(d.text);
				}
				else
				{
					dialogGUI.visTekstBox(d.name,d.text,d.pageAnchor);
				}

				
				if (dialogGUI.clickableTekstBox())
				{
					dialogCommand = null;
				}
				
				break;
		}
	}
	
	/// <summary>
	/// Only a new press counts: if the button was held when the text appeared, it must first be
	/// seen released, then pressed again.
	/// </summary>
	void waitForUserInput()
	{
		if (!mouseButtonState && Input.GetMouseButton(0))
		{
			dialogCommand = null;
		}
		else if (mouseButtonState && !Input.GetMouseButton(0))
		{
			mouseButtonState = false;
		}

	}
}
