/*
 * Registers each scene's builder with Engine by name and holds the helpers the partial class's
 * builders share. add makes a new object in the scene that carries one component, and blank makes
 * a named placeholder texture.
 */
using UnityEngine;

/*
 * The host's part: each scene's objects and their wiring, as Unity's scene files would hold them.
 * No game logic lives here.
 */
public static partial class Scenes {

	/// <summary>
	/// Order matters: selectCharacter fills characters by this index, and game uses each name as a
	/// GameSettings field name.
	/// </summary>
	public static readonly string[] fighters = {"Amethyst", "Lucia", "Luna", "Maeve", "Petunia", "Red", "Selene", "SheMan", "Shirin", "Skeletina", "SPWBP", "Tank"};

	public static void register() {
		Engine.scenes["SplashScreen"] = splashScreen;
		Engine.scenes["MainMenu"] = mainMenu;
		Engine.scenes["SelectCharacter"] = selectCharacter;
		Engine.scenes["Game"] = game;
		Engine.scenes["Story"] = story;
	}

	static T add<T>(string name) where T : Component, new() {
		// A new GameObject is in the scene, so its component joins Engine's live list and runs
		// from the next frame.
		return new GameObject(name).AddComponent<T>();
	}

	// blank placeholder art
	static Texture2D blank(string name, int width, int height) {
		Texture2D t = new Texture2D(width, height);
		t.name = name;
		return t;
	}

	static void splashScreen() {
		SplashScreen s = add<SplashScreen>("SplashScreen");
		s.bilde = blank("logo", 512, 256);
		s.blackFiller = blank("blackFiller", 4, 4);
		s.tid = 4;
		// Engine.loadLevel throws for a name that register has not added.
		s.nesteScene = "MainMenu";
	}

	static void mainMenu() {
		MainMenu menu = add<MainMenu>("MainMenu");
		HowToPlay htp = add<HowToPlay>("HowToPlay");
		menu.backgroundFiller = blank("backgroundFiller", 4, 4);
		menu.htpScript = htp;
		// HowToPlay shares the menu's texture object.
		htp.backgroundFiller = menu.backgroundFiller;
		htp.howToPlay1 = blank("howToPlay1", 720, 720);
		htp.howToPlay2 = blank("howToPlay2", 720, 720);
		htp.howToPlay3 = blank("howToPlay3", 720, 720);
		htp.howToPlay4 = blank("howToPlay4", 720, 720);
	}

	static void selectCharacter() {
		SelectCharacter s = add<SelectCharacter>("SelectCharacter");
		for (int i = 0; i < fighters.Length; i++) {
			// This writes by index, so characters must already have at least as many slots as
			// fighters.
			s.characters[i] = new CharacterInfo();
			s.characters[i].navn = fighters[i];
			s.characters[i].filnavn = fighters[i];
		}
	}
}
