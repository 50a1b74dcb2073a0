/*
 * Builds the Story scene. PageManager shows the page, and StoryManager is linked to it and to the
 * overlay, text manager, dialog GUI and fading. A Dialog holds a fixed list of commands. A single
 * page button passes its GameEvent, which gives that dialog to StoryManager. Fields that one
 * command type needs are set after the list is built, by index.
 */
using UnityEngine;

// The Story scene: a comic page with one page button that starts a short dialog.
public static partial class Scenes {

	static void story() {
		PageManager pageManager = add<PageManager>("PageManager");
		// PageManager draws the page at its texture's pixel size and measures page fractions
		// against it, so 2560x1440 sets the page's scale.
		pageManager.page.bilde = blank("page", 2560, 1440);
		SpriteOverlay spriteOverlay = add<SpriteOverlay>("SpriteOverlay");
		TekstManager tekstManager = add<TekstManager>("TekstManager");
		tekstManager.pageManager = pageManager;
		DialogGUI dialogGUI = add<DialogGUI>("DialogGUI");
		dialogGUI.boksBilde = blank("tekstBoks", 4, 4);
		StoryManager storyManager = add<StoryManager>("StoryManager");
		Fading fading = add<Fading>("Fading");
		fading.fadeTexture = blank("black", 4, 4);
		storyManager.pageManager = pageManager;
		storyManager.fading = fading;
		storyManager.spriteOverlay = spriteOverlay;
		storyManager.tekstManager = tekstManager;
		storyManager.dialogGUI = dialogGUI;

		AnimatedPage rain = add<AnimatedPage>("Rain");
		rain.pages = new Page[] {new Page(), new Page()};
		rain.pages[0].bilde = blank("rain1", 2560, 1440);
		rain.pages[1].bilde = blank("rain2", 2560, 1440);
		rain.fps = 4;

		Dialog dialog = add<Dialog>("Dialog");
		// Indices 5, 7, 10 and 13 are SCROLL, SHOW_SPRITE, START_ANIMATION and TEXT_ON_PAGE;
		// inserting a command shifts the assignments below.
		dialog.commands = new DialogCommand[] {
			command(DialogCommandType.FADE_OUT, 1),
			command(DialogCommandType.WAIT_FOR_FADING, 0),
			move(DialogCommandType.MOVE, 0.25f, 0.5f, PageAnchor.LEFT),
			command(DialogCommandType.FADE_IN, 1),
			text(DialogCommandType.TEXT, null, "Night falls on the city."),
			move(DialogCommandType.SCROLL, 0.75f, 0.5f, PageAnchor.CENTER),
			command(DialogCommandType.WAIT_FOR_SCROLLING, 0),
			command(DialogCommandType.SHOW_SPRITE, 0),
			text(DialogCommandType.TEXT, "Luna", "Who goes there?"),
			command(DialogCommandType.HIDE_SPRITE, 0),
			command(DialogCommandType.START_ANIMATION, 0),
			command(DialogCommandType.WAIT, 1),
			command(DialogCommandType.STOP_ANIMATION, 0),
			text(DialogCommandType.TEXT_ON_PAGE, null, "Rain on the rooftops"),
			command(DialogCommandType.WAIT_FOR_PLAYER, 0),
			text(DialogCommandType.TEXT_ON_SCREEN, null, "To be continued"),
		};
		// move always sets time to 0, so the scroll gets its 2 seconds here.
		dialog.commands[5].time = 2;
		dialog.commands[7].spriteTexture = blank("luna", 400, 600);
		dialog.commands[10].animatedPage = rain;
		// Replaces text's default (0.5, 0.25) so this text lands lower on the page.
		dialog.commands[13].position = new Vector2(0.75f, 0.3f);

		GameEvent gameEvent = add<GameEvent>("GameEvent");
		gameEvent.storyManager = storyManager;
		gameEvent.dialog = dialog;

		// one page button, at page (0.1, 0.1) to (0.3, 0.3): screen x 256-768, y 144-432 at the start
		ButtonList buttonList = add<ButtonList>("ButtonList");
		ButtonInfo button = new ButtonInfo();
		button.name = "start";
		button.buttonType = ButtonType.regular;
		button.x = 0.1f;
		button.y = 0.1f;
		button.width = 0.2f;
		button.height = 0.2f;
		button.gameEvent = gameEvent;
		buttonList.buttons = new ButtonInfo[] {button};
		ButtonManager buttonManager = add<ButtonManager>("ButtonManager");
		buttonManager.pageManager = pageManager;
		buttonManager.buttonList = buttonList;
	}

	/// <summary>
	/// What time means depends on the type: seconds for fades and WAIT, unused by the waits that
	/// have 0.
	/// </summary>
	static DialogCommand command(DialogCommandType type, float time) {
		DialogCommand d = new DialogCommand();
		d.dialogType = type;
		d.time = time;
		return d;
	}

	static DialogCommand move(DialogCommandType type, float x, float y, PageAnchor anchor) {
		DialogCommand d = command(type, 0);
		d.position = new Vector2(x, y);
		d.pageAnchor = anchor;
		return d;
	}

	// text at the middle of the upper half, white with a black outline
	static DialogCommand text(DialogCommandType type, string name, string tekst) {
		// Name and text only matter for text types; every text gets the same position, colours and
		// centre anchor unless changed afterwards.
		DialogCommand d = move(type, 0.5f, 0.25f, PageAnchor.CENTER);
		d.name = name;
		d.text = tekst;
		d.textColor = new Color(1, 1, 1, 1);
		d.strokeColor = new Color(0, 0, 0, 1);
		return d;
	}
}
