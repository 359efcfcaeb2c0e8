// The host: does Unity's part for the game's scripts. It builds each scene's objects in code with the real
// scripts from src/, sets their fields as the scene would, runs the engine stand-in's frames and turns typed
// commands into mouse input. No scene files, art or sound files: sprites and clips are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main, Start and Command drive the game. The tests call Start once and then call Command
/// directly, so every scene and command runs the same way with or without the console loop.
/// </summary>
public static class Game {
	/// <summary>
	/// Feeds each console line to Command until ReadLine returns null at the end of input.
	/// </summary>
	static void Main() {
		Start();
		for (string line; (line = System.Console.ReadLine()) != null; ) Command(line);
	}

	/// <summary>
	/// Objects made with Kept survive every LoadScene, so the sounds and the two service scripts
	/// are built once here, before any scene. Then each scene name gets the builder that Engine
	/// runs for it.
	/// </summary>
	public static void Start() {
		var sounds = Kept("Sounds").AddComponent<SoundController>();
		// Each public instance field declared on SoundController gets an AudioSource on the same
		// object if that is its type. Every other field gets a clip named after the field, so the
		// printed sound lines carry field names such as broomCleaningClip. A field of any third
		// type would fail in SetValue.
		foreach (var field in typeof(SoundController).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			field.SetValue(sounds, field.FieldType == typeof(AudioSource) ? sounds.gameObject.AddComponent<AudioSource>() : new AudioClip { name = field.Name });
		// The background source gets its own clip named "music", which is the text the tests look
		// for.
		sounds.bgSource.clip = new AudioClip { name = "music" };
		Kept("FAS").AddComponent<FlurryAnalyticsScript>();
		Kept("ADM").AddComponent<HeyZapScript>();
		// The rate-us test expects this identifier in the store address it prints.
		Application.identifier = "com.example.cleanrooms";
		// The keys must match, letter for letter, the names passed to LoadScene, "labortary"
		// included.
		Engine.scenes["mainmenu"] = MainMenuScene;
		Engine.scenes["classroom"] = ClassroomScene;
		Engine.scenes["labortary"] = LabortaryScene;
		Engine.scenes["library"] = LibraryScene;
		SceneManager.LoadScene("mainmenu");
		// One frame runs after the load request, as Play in the tests also does, before any
		// command is read.
		Engine.Step();
	}

	public static void Command(string line) {
		// Removing empty entries means repeated spaces don't count as words. An empty line gives
		// no first word, so it lands on the null case and does nothing.
		var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			// The word-count guards send a command with the wrong number of words to the help
			// text. float.Parse throws on a seconds value that isn't a number.
			case "click" when words.Length == 2:
				// A missing name or a missing Button skips the click, but the frame still runs.
				Shown(words[1])?.GetComponent<Button>()?.onClick.Invoke();
				Engine.Step();
				break;
			case "drag" when words.Length == 3 || words.Length == 4:
				Drag(words[1], words[2], words.Length == 4 ? float.Parse(words[3]) : 0.1f);
				break;
			case "wait" when words.Length == 2:
				Engine.Run(float.Parse(words[1]));
				break;
			case "look":
				// Prints each active object's world position. For objects with an Image it also
				// prints the override sprite's name, which is how the music icon can be read.
				foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
					System.Console.WriteLine($"{o.name} {o.transform.position}" + (o.GetComponent<Image>() is Image image ? " shows " + image.overrideSprite.name : ""));
				break;
			case null:
				break;
			default:
				System.Console.WriteLine("commands: click NAME, drag NAME TARGET [SECONDS], wait SECONDS, look");
				break;
		}
	}

	// Presses on name, moves to target, holds there, lets go, and gives the game a moment to settle.
	static void Drag(string name, string target, float seconds) {
		// Both names are looked up before the check, so each missing one gets its own message and
		// no input is sent.
		GameObject from = Shown(name), to = Shown(target);
		if (from == null || to == null) return;
		Input.mousePosition = Camera.main.WorldToScreenPoint(from.transform.position);
		Engine.mouseHeld = true;
		// This frame runs with the mouse held at the first object, before the pointer moves to the
		// target.
		Engine.Step();
		Input.mousePosition = Camera.main.WorldToScreenPoint(to.transform.position);
		Engine.Run(seconds);
		Engine.mouseHeld = false;
		// Runs 0.2 s after the release so what the drop starts can play out.
		Engine.Run(0.2f);
	}

	static GameObject Shown(string name) {
		// GameObject.Find returns only active objects, so children of a hidden panel or tray can't
		// be clicked or dragged until they are shown.
		var shown = GameObject.Find(name);
		if (shown == null) System.Console.WriteLine($"nothing named {name} is shown");
		return shown;
	}

	static void MainMenuScene() {
		var menu = Obj("menu", 0, 0).AddComponent<MainMenu>();
		// Each panel starts hidden, and its yes and no buttons are its children, so they appear
		// only with it.
		menu.rateUsPannel = Obj("rateUsPanel", 0, 0, null, false);
		Btn("rateYes", menu.rateUsYes, menu.rateUsPannel);
		Btn("rateNo", menu.rateUsNo, menu.rateUsPannel);
		menu.moreAppsPannel = Obj("moreAppsPanel", 0, 0, null, false);
		Btn("moreYes", menu.moreAppsYes, menu.moreAppsPannel);
		Btn("moreNo", menu.moreAppsNo, menu.moreAppsPannel);
		menu.music_on = new Sprite { name = "music_on" };
		menu.music_off = new Sprite { name = "music_off" };
		menu.musicImg = Btn("music", menu.musicBtnClick);
		// The icon starts as music_on; the tests read this sprite's name after each music click.
		menu.musicImg.AddComponent<Image>().overrideSprite = menu.music_on;
		Btn("play", menu.playBtnClick);
		Btn("rateUs", menu.openRateUsPannel);
		Btn("moreApps", menu.openMoreAppsPannel);
	}

	static void ClassroomScene() {
		var room = Room<ClassRoom>(2.73f, -0.84f);
		// Each piece of litter gets a reference to the room's object through this callback.
		Litter<DirtItemPick>(room.dirtArrows, litter => litter.classRoom = room.gameObject);
		// The broom is dirt type 0, and cleaning both of its spots calls the room's
		// checkAndChangeScreen.
		Tool("broom", 0, room.toolsTray, room.liquids, room.checkAndChangeScreen, "dust");
	}

	static void LabortaryScene() {
		var lab = Room<Labortary>(-4.58f, -1.76f);
		Litter<DirtItemPickLab>(lab.dirtArrows, litter => litter.labortary = lab.gameObject);
		// In the laboratory the items come first and then open the tools tray. The library does
		// the same in reverse: tools first, then items, then the next button.
		lab.placeItems = Placing(lab.enableToolsTray, "flask", "tube");
		Tool("web", 1, lab.toolsTray, lab.liquids, lab.checkAndChangeScreen, "cobweb");
		Tool("duster", 2, lab.toolsTray, lab.liquids, lab.checkAndChangeScreen, "stain");
		Btn("back", lab.backBtnClick);
	}

	static void LibraryScene() {
		var library = Room<Library>(-0.8f, 2.071f);
		Litter<DirtItemPickLibrary>(library.dirtArrows, litter => litter.library = library.gameObject);
		library.placeItems = Placing(library.enableNextBtn, "book", "globe");
		Tool("duster", 2, library.toolsTray, library.liquids, library.checkAndEnableNextTasks, "dust");
		Btn("back", library.backBtnClick);
	}

	// What the three rooms share: the script, a dustbin with stars, a hand, the litter's arrows, a hidden tools tray,
	// the liquids that hold the dirt and a hidden next button.
	static T Room<T>(float dustbinX, float dustbinY) where T : MonoBehaviour, new() {
		T script = Obj("room", 0, 0).AddComponent<T>();
		// The three room scripts are set through dynamic, so each field is found by name at run
		// time; a room class without one of them throws when that line runs.
		dynamic room = script;
		GameObject dustbin = room.dustbin = Box("dustbin", dustbinX, dustbinY);
		dustbin.tag = "dustbin";
		room.particalStars = Stars("stars", dustbin);
		room.hand = Obj("hand", -3, -1);
		room.dirtArrows = Obj("litterArrows", 0, 0);
		// The tray starts hidden; the tests show it only after both pieces of litter are in the
		// dustbin.
		room.toolsTray = Obj("tools", 0, -3.2f, null, false);
		room.liquids = Obj("liquids", 0, 0);
		// nextBtnClick is looked up on the room when the button is clicked, not when it is made.
		room.nextBtn = Btn("next", () => room.nextBtnClick(), null, false);
		return script;
	}

	// Two pieces of litter, each with its arrow, in infoIndex order.
	static void Litter<T>(GameObject arrows, System.Action<T> joinRoom) where T : MonoBehaviour, new() {
		string[] names = { "paper", "can" };
		for (int i = 0; i < names.Length; i++) {
			// Paper lands at x 0.5 and the can at x -1.5, both at y -2, with each arrow 1 higher
			// at the same x.
			dynamic litter = Box(names[i], 0.5f - 2 * i, -2).AddComponent<T>();
			litter.infoIndex = i;
			joinRoom(litter);
			Obj(names[i] + "Arrow", 0.5f - 2 * i, -1, arrows);
		}
	}

	// A tool in the tray with its hidden tip, and its two dirt spots under liquids, each with a hidden arrow.
	static void Tool(string name, int dirtType, GameObject tray, GameObject liquids, System.Action done, string dirt) {
		// x is 2·dirtType−1 inside the tray: broom −1, web 1, duster 3.
		var tool = Box(name, 2 * dirtType - 1, 0, tray).AddComponent<CleanToolDrag>();
		// The hidden tip carries the tool's dirt type, the same type that is set on its spots.
		tool.toolCollider = Box(name + "Tip", 0, 0, tool.gameObject, false);
		tool.toolCollider.AddComponent<CleaningDirtInfo>().dirtType = dirtType;
		tool.toolCollider.AddComponent<CleanToolCollide>().toolDrag = tool.gameObject;
		tool.toolButton = Obj(name + "Button", 0, 0, tool.gameObject);
		tool.tic = Obj(name + "Tic", 0, 0, tool.gameObject, false);
		tool.particalStars = Stars(name + "Stars", tool.gameObject);
		tool.dirts = new GameObject[2];
		tool.dirtArrows = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// x is 3·dirtType−5+1.5·i: type 0 gives −5 and −3.5, type 1 gives −2 and −0.5, type 2
			// gives 1 and 2.5. The web and duster spots in one room therefore never overlap.
			var spot = tool.dirts[i] = Box(dirt + (i + 1), 3 * dirtType - 5 + 1.5f * i, 0.5f, liquids);
			// The tests read this renderer's alpha to tell whether a spot was cleaned.
			spot.AddComponent<SpriteRenderer>();
			var info = spot.AddComponent<CleaningDirtInfo>();
			info.dirtType = dirtType;
			info.arrow = tool.dirtArrows[i] = Obj(spot.name + "Arrow", 0, 1, spot, false);
		}
		tool.OnMyEvent = new OnCleaningComplete();
		// The event's argument is ignored; only completion matters.
		tool.OnMyEvent.AddListener(_ => done());
	}

	// Items to put back, each with its arrow, and one place a type, each with its hidden arrow; no way back from
	// a wrong place crosses another place.
	static GameObject Placing(System.Action done, params string[] names) {
		var placing = Obj("placing", 0, 0).AddComponent<PlaceItems>();
		var main = placing.gameObject;
		placing.hand = Obj("placeHand", -5, 2, main, false);
		placing.placeItems = Obj("items", 0, 0, main);
		placing.placeItemsArrows = Obj("itemArrows", 0, 0, main, false);
		placing.placeItemsPos = Obj("places", 0, 0, main);
		placing.placeItemsPosArrows = Obj("placeArrows", 0, 0, main);
		placing.particalStars = Stars("placeStars", main);
		for (int i = 0; i < names.Length; i++) {
			// Items sit at y 3.2 from x −5.5 in steps of 1.5. Places are stacked at x 4.5 from y
			// 3.2 down in steps of 1.4. Item and place share the same type i, so index i is the
			// matching pair.
			var item = Box(names[i], 1.5f * i - 5.5f, 3.2f, placing.placeItems);
			item.AddComponent<PIInfo>().type = i;
			var place = Box(names[i] + "Place", 4.5f, 3.2f - 1.4f * i, placing.placeItemsPos);
			place.AddComponent<PIInfo>().type = i;
			var drag = item.AddComponent<PIDrag>();
			drag.PlaceItemsMain = main;
			drag.ownArrow = Obj(names[i] + "Arrow", 1.5f * i - 5.5f, 2.5f, placing.placeItemsArrows);
			drag.posArrow = Obj(names[i] + "PlaceArrow", 3.5f, 3.2f - 1.4f * i, placing.placeItemsPosArrows, false);
		}
		placing.OnMyEvent = new OnPlaceItemsCompleteLab();
		placing.OnMyEvent.AddListener(_ => done());
		// The whole placing object is returned, and the room keeps it in its placeItems field.
		return main;
	}

	static GameObject Obj(string name, float x, float y, GameObject parent = null, bool shown = true) {
		var o = new GameObject(name);
		// Parenting comes before localPosition so that x and y end up relative to the parent.
		if (parent != null) o.transform.SetParent(parent.transform);
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(shown);
		return o;
	}

	static GameObject Box(string name, float x, float y, GameObject parent = null, bool shown = true) {
		var o = Obj(name, x, y, parent, shown);
		// Every object that is dragged, dropped onto or touched by a tool is made through Box.
		o.AddComponent<BoxCollider>();
		return o;
	}

	static GameObject Btn(string name, System.Action click, GameObject parent = null, bool shown = true) {
		var o = Obj(name, 0, 0, parent, shown);
		// Command's click invokes this onClick directly, with no pointer involved.
		o.AddComponent<Button>().onClick.AddListener(click);
		return o;
	}

	static ParticleSystem Stars(string name, GameObject parent) => Obj(name, 0, 0, parent).AddComponent<ParticleSystem>();

	static GameObject Kept(string tag) {
		// The name and the tag are both the given string.
		var o = new GameObject(tag) { tag = tag };
		GameObject.DontDestroyOnLoad(o);
		return o;
	}
}
