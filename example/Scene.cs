// The host's part: builds in code what the game's scene file and screen prefabs would hold (the
// camera, the managers and every screen with the children, components and button calls its view
// reads), then loads it. Art is missing: every sprite is a blank placeholder named after its part.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Maps each GameScene to the root that Screen&lt;T&gt; built for it. Building a second screen
	/// for the same scene replaces the first entry. Start turns every value into a prefab, and the
	/// AfterFrame hook reads it to print the name of the screen on top.
	/// </summary>
	public static readonly Dictionary<GameScene, GameObject> Screens = new Dictionary<GameScene, GameObject>();

	/// <summary>
	/// Resets the engine, builds and loads the scene. Saved values ("KEY=VALUE") are put in
	/// PlayerPrefs first, as a device's storage would hold them.
	/// </summary>
	public static void Start(params string[] saved)
	{
		// The engine is reset and Screens cleared first, so calling Start again builds on an empty
		// engine and doesn't keep roots from an earlier run.
		Engine.Reset();
		Screens.Clear();
		foreach (string pair in saved) {
			// Only integer values are stored. For example, "LEVEL=3" becomes SetInt("LEVEL", 3). A
			// value that isn't an integer makes int.Parse throw, and in "A=B=C" only "B" is read.
			string[] parts = pair.Split('=');
			PlayerPrefs.SetInt(parts[0], int.Parse(parts[1]));
		}

		Node(null, "Main Camera").AddComponent<Camera>();
		Node(null, "GameManager").AddComponent<GameManager>();
		// The sound manager is kept because its background loop can only be played after
		// Engine.Load.
		SoundManager sound = BuildSoundManager();
		BuildParticleManager();
		ShowAdmobMethods admob = Node(null, "ShowAdmobMethods").AddComponent<ShowAdmobMethods>();
		admob.AdmobBannerKeyAndroid = "banner-android";
		admob.AdmobInterstitialKeyAndroid = "interstitial-android";
		admob.AdmobRewardedVideoKeyAndroid = "rewarded-android";
		admob.shouldRequestBanner = true;
		admob.shouldRequestInterstitial = true;
		admob.shouldRequestRewardedVideo = true;
		admob.bannerPosition = BannerPostion.Bottom;
		Node(null, "ShowCharboostMethods").AddComponent<ShowCharboostMethods>();

		// Each navigation field gets the root of one screen. MommyCare, MommyCheckUp, Surgery and
		// BabyCare are bare Canvas roots with no view, because Screen<Canvas> returns the canvas
		// itself.
		NavigationManager navigation = Node(null, "NavigationManager").AddComponent<NavigationManager>();
		navigation.launchScene = GameScene.MAINMENU;
		navigation.mainMenu = MainMenu();
		navigation.characterSelection = CharacterSelection();
		navigation.levelSelection = LevelSelection();
		navigation.mommyCare = Screen<Canvas>("MommyCare", GameScene.MOMMYCARE).gameObject;
		navigation.mommyCheckUp = Screen<Canvas>("MommyCheckUp", GameScene.MOMMYCHECKUP).gameObject;
		navigation.surgery = Screen<Canvas>("Surgery", GameScene.SURGERY).gameObject;
		navigation.babyCare = Screen<Canvas>("BabyCare", GameScene.BABYCARE).gameObject;
		navigation.babyDressUp = BabyDressUp();
		navigation.worldTour = WorldTour();
		navigation.findPath = FindPath();
		navigation.wires = Wires();
		navigation.hitIt = HitIt();
		navigation.difference = Difference();
		// This runs only after every screen is built, so the bare roots and the mini games are
		// marked as prefabs too. The order is build, then prefab, then Load.
		foreach (GameObject prefab in Screens.Values) {
			Engine.Prefab(prefab);
		}

		Engine.Load();
		// The background loop plays on awake in the scene.
		sound.backgroundLoop.Play();

		// Holds the navigation stack depth last printed. A line is printed only when the depth
		// changes, so both a push (1 → 2) and a pop (2 → 1) print the new top. Replacing the top
		// at the same depth prints nothing. A null stack is skipped.
		int shown = 0;
		Engine.AfterFrame += () => {
			if (navigation.navigationStack != null && navigation.navigationStack.Count != shown) {
				shown = navigation.navigationStack.Count;
				// Peek's value is cast to GameScene to index Screens, so every scene that can be
				// pushed must have been registered by Screen<T>.
				Engine.Print("screen: " + Screens[(GameScene)navigation.navigationStack.Peek()].name);
			}
		};
	}

	/// <summary>What the screen shows at a path: active, position, scale, sprite, text, fill, alpha.</summary>
	public static string Look(string path)
	{
		// Find returns null for a path it can't resolve, and that case gives a message instead of
		// a description.
		GameObject g = Engine.Find(path);
		if (g == null) {
			return "look " + path + ": not on screen";
		}
		// Position is the world position and scale is the local scale.
		string line = "look " + path + ": " + (g.activeInHierarchy ? "active" : "inactive")
			+ " at " + g.transform.position + " scale " + g.transform.localScale;
		Image image = g.GetComponent<Image>();
		if (image != null) {
			// "0.###" drops trailing zeros: 0.5 prints "0.5", 1 prints "1", and 0.33333 prints
			// "0.333". A node with both an Image and a Text reports both.
			line += " sprite " + image.sprite + " fill " + image.fillAmount.ToString("0.###") + " alpha " + image.color.a.ToString("0.###");
		}
		Text text = g.GetComponent<Text>();
		if (text != null) {
			line += " text \"" + text.text + "\"";
		}
		return line;
	}

	static SoundManager BuildSoundManager()
	{
		GameObject node = Node(null, "SoundManager");
		// The root gets its own AudioSource besides the one on each child that the loop below
		// creates.
		node.AddComponent<AudioSource>();
		SoundManager sound = node.AddComponent<SoundManager>();
		// Reflection over SoundManager's public fields. Each AudioClip field gets a clip named
		// after the field. Each AudioSource field gets a child node of that name, whose source
		// holds a clip of the same name. Fields of other types are left unset.
		foreach (FieldInfo field in typeof(SoundManager).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(sound, new AudioClip { name = field.Name });
			} else if (field.FieldType == typeof(AudioSource)) {
				AudioSource source = Node(node, field.Name).AddComponent<AudioSource>();
				source.clip = new AudioClip { name = field.Name };
				field.SetValue(sound, source);
			}
		}
		return sound;
	}

	static void BuildParticleManager()
	{
		ParticleManager particles = Node(null, "ParticleManager").AddComponent<ParticleManager>();
		// Each particle template is a root node, and Engine.Prefab returns the object that is
		// assigned.
		particles.sparkle = Engine.Prefab(Node(null, "sparkle"));
		particles.pinkSparkle = Engine.Prefab(Node(null, "pinkSparkle"));
		particles.levelComplete = Engine.Prefab(Node(null, "levelComplete"));
		particles.hitItSparkle = Engine.Prefab(Node(null, "hitItSparkle"));
		particles.smoke = Engine.Prefab(Node(null, "smoke"));
	}

	static GameObject MainMenu()
	{
		MainMenuView view = Screen<MainMenuView>("MainMenu", GameScene.MAINMENU);
		// The play button's call passes no argument.
		Press(view.gameObject, "Play", view, "OnPlayButtonClicked");
		return view.gameObject;
	}

	static GameObject CharacterSelection()
	{
		CharacterSelectionView view = Screen<CharacterSelectionView>("CharacterSelection", GameScene.CHARACTERSELECTION);
		view.characterButtons = Node(view.gameObject, "Characters");
		for (int i = 0; i < 3; i++) {
			// Three character buttons sit 300 apart and pass their index, 0 to 2. Each starts
			// locked.
			Locked(Press(view.characterButtons, "Character" + (i + 1), view, "OnCharacterClicked", i, 300 * i, 0));
		}
		// The white screen is kept as an Image, not a GameObject.
		view.whiteScreen = Picture(view.gameObject, "WhiteScreen");
		return view.gameObject;
	}

	static GameObject LevelSelection()
	{
		LevelSelectionView view = Screen<LevelSelectionView>("LevelSelection", GameScene.LEVELSELECTION);
		GameObject path = Node(view.gameObject, "Path");
		view.pathPoints = new List<RectTransform>();
		for (int i = 0; i < 9; i++) {
			// Nine path points zigzag: x = 100 * i, and y alternates between 0 and 50. For
			// example, point 5 is at (500, 50).
			view.pathPoints.Add(Point(path, "Point" + i, 100 * i, 50 * (i % 2)));
		}
		// These are the path points the six level buttons stand on. Level4 (index 3) takes point
		// 5, so it sits at (500, 50).
		int[] stops = { 0, 2, 4, 5, 7, 8 };
		view.levelButtons = Node(view.gameObject, "Levels");
		view.levelPoints = new List<RectTransform>();
		for (int i = 0; i < stops.Length; i++) {
			Vector3 stop = view.pathPoints[stops[i]].localPosition;
			Locked(Press(view.levelButtons, "Level" + (i + 1), view, "OnLevelButtonClicked", i, stop.x, stop.y));
			// Each Press appends exactly one child to Levels, in order, so GetChild(i) is the
			// button just built.
			view.levelPoints.Add((RectTransform)view.levelButtons.transform.GetChild(i));
		}
		view.coupleStartPoint = Point(view.gameObject, "CoupleStart", -400, 300);
		view.coupleEndPoint = Point(view.gameObject, "CoupleEnd", 200, 300);
		view.couple = Picture(view.gameObject, "Couple", -400, 300);
		// The dialogue starts scaled to zero and is hidden until something scales it up.
		Picture(view.couple.gameObject, "Dialogue", 0, 100).transform.localScale = Vector3.zero;
		view.character = Picture(view.gameObject, "Character", 0, 0, false);
		view.whiteScreen = Picture(view.gameObject, "WhiteScreen");
		return view.gameObject;
	}

	static GameObject BabyDressUp()
	{
		BabyDressUpView view = Screen<BabyDressUpView>("BabyDressUp", GameScene.BABYDRESSUP);
		GameObject screen = view.gameObject;
		GameObject points = Node(screen, "Points");
		view.maskStartPoint = Point(points, "MaskStart", -500, 600);
		view.maskEndPoint = Point(points, "MaskEnd", 200, 600);
		view.maskFixPoint = Point(points, "MaskFix", 500, 700);
		// The fix point needs a collider, because the mask's ApplicatorListener reacts to contact
		// with maskFixPoint.
		Box(view.maskFixPoint.gameObject, 50, 50);
		view.nebulizerStartPoint = Point(points, "NebulizerStart", 1500, 300);
		view.nebulizerEndPoint = Point(points, "NebulizerEnd", 800, 300);
		view.progressBarStartPoint = Point(points, "ProgressBarStart", 500, 1500);
		view.progressBarEndPoint = Point(points, "ProgressBarEnd", 500, 950);
		view.trayStartPoint = Point(points, "TrayStart", 500, -500);
		view.trayEndPoint = Point(points, "TrayEnd", 500, 100);
		view.injectionMedicineStartPoint = Point(points, "MedicineStart", -500, 300);
		view.injectionMedicineEndPoint = Point(points, "MedicineEnd", 100, 300);
		view.injectionStartPoint = Point(points, "InjectionStart", -500, 100);
		view.injectionEndPoint = Point(points, "InjectionEnd", 100, 360);
		view.injectionEndPoint2 = Point(points, "InjectionEnd2", 500, 420);
		view.injectionInnerBodyEndPoint1 = Point(points, "InnerBodyEnd1", 100, 400);
		view.injectionInnerBodyEndPoint2 = Point(points, "InnerBodyEnd2", 500, 460);
		view.clothStartPoint = Point(points, "ClothStart", -500, 0);
		view.gridStartPoint = Point(points, "GridStart", 500, -800);
		view.gridEndPoint = Point(points, "GridEnd", 500, 150);

		view.lipsSad = new Sprite { name = "lipsSad" };
		view.lipsSimple = new Sprite { name = "lipsSimple" };
		view.lipsSmile = new Sprite { name = "lipsSmile" };

		view.baby = Picture(screen, "Baby", 500, 500).gameObject;
		// The baby's collider starts disabled, so the syringe can't touch it until the collider is
		// turned on.
		Box(view.baby, 100, 100, false);
		view.lips = Picture(view.baby, "Lips", 0, -20);
		view.lips.sprite = view.lipsSimple;
		view.dirtyCloth = Picture(view.baby, "CleanOutfit", 0, -50);
		// Alpha 0 makes the outfit invisible while its node stays active.
		view.dirtyCloth.color = new Color(1f, 1f, 1f, 0f);
		view.dust = Picture(view.baby, "Dust", 0, -50);
		// The dust's collider lets the cotton's OnTriggerStay2D rub it each frame.
		Box(view.dust.gameObject, 100, 100);
		view.clothBaby = Picture(screen, "DressedBaby", 500, 500, false).gameObject;
		view.nipple = Picture(screen, "Pacifier", 500, 520, false).gameObject;
		view.indicator = Node(screen, "Indicator", 500, 600, false);

		view.mask = Picture(screen, "Mask", -500, 600).gameObject;
		Picture(view.mask, "Mist");
		Box(view.mask, 50, 50);
		// The mask's listener starts disabled, so the mask neither follows drags nor reacts to
		// contacts until the view enables it.
		view.mask.AddComponent<ApplicatorListener>().enabled = false;
		view.nebulizer = Picture(screen, "Nebulizer", 1500, 300).gameObject;
		Picture(view.nebulizer, "Tube");
		Picture(view.nebulizer, "Pump");
		view.nebulizerButton = Press(view.nebulizer, "NebulizerButton", view, "OnNebulizerButtonClicked", null, 0, -100);
		// ActionManager starts its loop in OnEnable, so the button only begins to animate once
		// this component is enabled.
		view.nebulizerButton.AddComponent<ActionManager>().enabled = false;
		view.progressBar = Picture(screen, "ProgressBar", 500, 1500).gameObject;
		view.progressBarFillAmount = Picture(view.progressBar, "Fill");
		view.progressBarFillAmount.fillAmount = 0f;

		view.injectionMedicine = Picture(screen, "Medicine", -500, 300).gameObject;
		Box(view.injectionMedicine, 50, 50);
		view.tray = Picture(screen, "Tray", 500, -500).gameObject;
		GameObject tools = Node(view.tray, "Tools");
		view.injection = Press(tools, "Syringe", view, "OnInjectionClicked", null, -200, 0);
		// Only the syringe's Button is disabled. Its ApplicatorListener, added below, stays
		// enabled, so it can be dragged but not tapped.
		view.injection.GetComponent<Button>().enabled = false;
		Picture(view.injection, "Barrel");
		Picture(view.injection, "Plunger");
		Box(view.injection, 50, 50);
		view.injection.AddComponent<ApplicatorListener>();
		// The cotton sits under an inactive holder, so it stays off screen until that holder is
		// activated.
		GameObject cotton = Node(view.tray, "CottonTray", 0, 0, false);
		view.cloth = Picture(cotton, "Cotton", 200, 0).gameObject;
		Box(view.cloth, 50, 50);
		view.cloth.AddComponent<ApplicatorListener>();

		view.grids = Node(screen, "Grids");
		GameObject clothes = Node(view.grids, "Clothes", 500, -800);
		GameObject pacifiers = Node(view.grids, "Pacifiers", 500, -800);
		for (int i = 0; i < 5; i++) {
			// Cloth and pacifier buttons pass index 0 to 4 and sit at x = 100 * i - 200, which
			// runs from -200 to 200.
			Press(clothes, "Cloth" + (i + 1), view, "ClothSelected", i, 100 * i - 200, 0);
			Press(pacifiers, "Pacifier" + (i + 1), view, "NippleSelected", i, 100 * i - 200, 0);
		}
		// Both next buttons share (900, 100) and start inactive.
		view.clothNextButton = Press(screen, "ClothNext", view, "OnClothNextButtonClicked", null, 900, 100);
		view.clothNextButton.SetActive(false);
		view.nippleNextButton = Press(screen, "PacifierNext", view, "OnNippleNextButtonClicked", null, 900, 100);
		view.nippleNextButton.SetActive(false);

		view.splashScreen = Picture(screen, "Splash").gameObject;
		Press(view.splashScreen, "Next", view, "OnNextButtonSplashScreenClicked");
		return screen;
	}

	static GameObject WorldTour()
	{
		WorldTourView view = Screen<WorldTourView>("WorldTour", GameScene.WORLDTOUR);
		GameObject screen = view.gameObject;
		view.background = Picture(screen, "Background", 500, 500);
		view.hair = Picture(screen, "Hair", 500, 600);
		view.effect = Picture(screen, "Effect", 500, 500);
		view.effect.transform.localScale = Vector3.zero;
		view.effectPoints = new List<RectTransform>();
		for (int i = 0; i < 5; i++) {
			// Five effect points run along y = 800 at x = 100, 300, 500, 700 and 900.
			view.effectPoints.Add(Point(screen, "EffectPoint" + (i + 1), 200 * i + 100, 800));
		}
		view.miniGameBackground = Picture(screen, "MiniGames").gameObject;
		view.miniGameButtons = new List<Button>();
		for (int i = 1; i <= 4; i++) {
			// These buttons pass 1 to 4, not a 0-based index.
			view.miniGameButtons.Add(Press(view.miniGameBackground, "MiniGame" + i, view, "OnMiniGameClicked", i, 200 * i, 100).GetComponent<Button>());
		}
		// The backdrop and more-fun buttons share (100, 900), and more-fun starts inactive. The
		// camera and replay buttons likewise share (900, 900).
		view.backgroundsButton = Press(screen, "BackdropButton", view, "OnBackgroundButtonClicked", null, 100, 900);
		view.cameraButton = Press(screen, "CameraButton", view, "OnCameraButtonClicked", null, 900, 900);
		view.moreFunButton = Press(screen, "MoreFunButton", view, "OnMoreFunButtonClicked", null, 100, 900);
		view.moreFunButton.SetActive(false);
		view.rateUsButton = Picture(screen, "RateUsButton", 500, 900, false).gameObject;
		// The rate-us button gets a Button with no call.
		view.rateUsButton.AddComponent<Button>();
		view.replayButton = Press(screen, "ReplayButton", view, "OnReplayButtonClicked", null, 900, 900);
		view.replayButton.SetActive(false);
		view.frame = Picture(screen, "Frame", 500, 500, false).gameObject;
		view.frame.transform.localScale = Vector3.zero;
		view.candyParticles = Node(screen, "CandyParticles", 500, 500, false);
		view.popUp = Picture(screen, "PopUp").gameObject;
		Press(view.popUp, "Ok", view, "OnOkButtonClicked");
		view.splashScreen = Picture(screen, "Splash").gameObject;
		Press(view.splashScreen, "Next", view, "OnSplashScreenNextClicked");
		return screen;
	}

	/// <summary>A screen prefab: a root with a Canvas, as NavigationManager needs, and its view.</summary>
	static T Screen<T>(string name, GameScene scene) where T : Component
	{
		GameObject root = Node(null, name);
		Screens[scene] = root;
		Canvas canvas = root.AddComponent<Canvas>();
		// For T = Canvas, the canvas just added is returned instead of adding a second one.
		// Otherwise T is added next to it.
		return canvas as T ?? root.AddComponent<T>();
	}

	static GameObject Node(GameObject parent, string name, float x = 0f, float y = 0f, bool active = true)
	{
		GameObject node = new GameObject(name);
		if (parent != null) {
			// Because worldPositionStays is false, and localPosition is set right after, x and y
			// are always relative to the parent. A null parent leaves the node at the root.
			node.transform.SetParent(parent.transform, false);
		}
		node.transform.localPosition = new Vector3(x, y, 0f);
		// The active state is set last, after the node is parented and placed.
		node.SetActive(active);
		return node;
	}

	static RectTransform Point(GameObject parent, string name, float x, float y)
	{
		// Returns the node's transform cast to RectTransform, for the views' point fields and
		// lists.
		return (RectTransform)Node(parent, name, x, y).transform;
	}

	static Image Picture(GameObject parent, string name, float x = 0f, float y = 0f, bool active = true)
	{
		Image image = Node(parent, name, x, y, active).AddComponent<Image>();
		// Each sprite is named after its node, so Look shows which part an image holds.
		image.sprite = new Sprite { name = name };
		return image;
	}

	/// <summary>A button with the call the inspector would store: target, method and argument.</summary>
	static GameObject Press(GameObject parent, string name, Object target, string method, object argument = null, float x = 0f, float y = 0f)
	{
		// Every button is built on Picture, so it also carries an Image.
		GameObject button = Picture(parent, name, x, y).gameObject;
		// AddCall stores the target, the method name and the argument for onClick.
		button.AddComponent<Button>().onClick.AddCall(target, method, argument);
		return button;
	}

	/// <summary>A button that starts disabled, its lock at child 0.</summary>
	static void Locked(GameObject button)
	{
		// Only the Button component is disabled, so the button stays visible and active. The lock
		// picture is its first child, because Press adds none.
		button.GetComponent<Button>().enabled = false;
		Picture(button, "Lock");
	}

	static BoxCollider2D Box(GameObject node, float width, float height, bool enabled = true)
	{
		BoxCollider2D box = node.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		// A collider can start disabled so the views can switch it on later.
		box.enabled = enabled;
		return box;
	}
}
