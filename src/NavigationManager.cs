/*
 * Switches between game screens by instantiating one prefab at a time, rather than by loading
 * Unity scenes. SetGameScene destroys the running screen, creates the chosen prefab, records its
 * GameScene value on navigationStack and activates it. Update checks each frame for the Escape key
 * and uses the top of that stack to pick a parent screen to open. The component is a
 * DontDestroyOnLoad singleton like GameManager, and it reads GameManager.instance for the pause
 * flag and the mini-game flag.
 */
#region Import Statements
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#endregion

/// <summary>
/// Values are stored boxed in navigationStack and cast back to GameScene when the stack is peeked.
/// </summary>
public enum GameScene {
	MAINMENU = 0,
	CHARACTERSELECTION = 1,
	LEVELSELECTION = 2,
	MOMMYCARE = 3,
	MOMMYCHECKUP = 4,
	SURGERY = 5,
	BABYCARE = 6,
	BABYDRESSUP = 7,
	WORLDTOUR = 8,
	FINDPATH = 9,
	WIRES = 10,
	HITIT = 11,
	DIFFERENCE = 12
}

public class NavigationManager : MonoBehaviour {
	#region Inspector variables
	public bool				ShowDebugLogs;
	/// <summary>
	/// Holds boxed GameScene values; the top entry is the screen that is running now.
	/// </summary>
	public Stack			navigationStack;

	public GameScene		launchScene;

	public GameObject		mainMenu;
	public GameObject		characterSelection;
	public GameObject		levelSelection;
	public GameObject		mommyCare;
	public GameObject		mommyCheckUp;
	public GameObject		surgery;
	public GameObject		babyCare;
	public GameObject		babyDressUp;
	public GameObject		worldTour;
	public GameObject		findPath;
	public GameObject		wires;
	public GameObject		hitIt;
	public GameObject		difference;
	#endregion

	#region Private variables
	Dictionary<string, Stack>	navigationStacks = new Dictionary<string, Stack>();

	static NavigationManager	_instance = null;

	/// <summary>
	/// The live instance of the current screen's prefab, destroyed before the next one is created.
	/// </summary>
	GameObject	runningScene;
	#endregion

	#region Public Methods
	public static NavigationManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<NavigationManager>();

				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}
	#endregion

	#region MonoBehaviour methods
	void Awake ()
	{
		Debug.Log("Awake Called");

		if (_instance == null) {
			_instance = this;

			DontDestroyOnLoad(this);
		} else {
			if (this != _instance) {
				Destroy(gameObject);
			}
		}
	}

	void Update ()
	{
		// Polls every frame, because Input.GetKeyDown is true only in the frame the key goes down.
		OnBackKeyPressed();
	}

	void Start ()
	{
		runningScene	= null;
		// Must exist before SetGameScene runs, because that method pushes onto it.
		navigationStack	= new Stack();
		
		SetGameScene(launchScene);
	}

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// A value with no matching case leaves runningScene pointing at the destroyed object.
	/// </summary>
	void SetGameScene (GameScene scene)
	{
		if (runningScene != null) {
			Destroy(runningScene);
		}

		switch (scene) {
			case GameScene.MAINMENU :
				runningScene			= GetGameSceneInstance(mainMenu);
				break;
			case GameScene.CHARACTERSELECTION :
				runningScene			= GetGameSceneInstance(characterSelection);
				break;
			case GameScene.LEVELSELECTION :
				runningScene			= GetGameSceneInstance(levelSelection);
				break;
			case GameScene.MOMMYCARE :
				runningScene			= GetGameSceneInstance(mommyCare);
				break;
			case GameScene.MOMMYCHECKUP :
				runningScene			= GetGameSceneInstance(mommyCheckUp);
				break;
			case GameScene.SURGERY :
				runningScene			= GetGameSceneInstance(surgery);
				break;
			case GameScene.BABYCARE :
				runningScene			= GetGameSceneInstance(babyCare);
				break;
			case GameScene.BABYDRESSUP :
				runningScene			= GetGameSceneInstance(babyDressUp);
				break;
			case GameScene.WORLDTOUR :
				runningScene			= GetGameSceneInstance(worldTour);
				break;
			case GameScene.FINDPATH :
				runningScene			= GetGameSceneInstance(findPath);
				break;
			case GameScene.WIRES :
				runningScene			= GetGameSceneInstance(wires);
				break;
			case GameScene.HITIT :
				runningScene			= GetGameSceneInstance(hitIt);
				break;
			case GameScene.DIFFERENCE :
				runningScene			= GetGameSceneInstance(difference);
				break;
		}

		// Back navigation also comes through here, so entries are pushed and never popped; only
		// the top entry is ever read.
		navigationStack.Push(scene);

		// Activates the new screen in case its prefab is stored inactive.
		runningScene.SetActive(true);
	}

	GameObject GetGameSceneInstance (GameObject prefab)
	{
		// Requires a Canvas component on the prefab; without one, GetComponent returns null and
		// the next lines throw.
		GameObject	sceneInstance = Instantiate(prefab);

		// Copies the prefab name so the instance does not carry the "(Clone)" suffix that
		// Instantiate adds.
		sceneInstance.name								= prefab.name;
		sceneInstance.GetComponent<Canvas>().worldCamera	= Camera.main;

		return sceneInstance;
	}

	public void ReplaceScene (GameScene scene)
	{
		SetGameScene(scene);
	}

	public void ReplaceSceneWithClear (GameScene scene)
	{
		// Empties the history first, so the stack then holds only the new screen.
		navigationStack.Clear();
		
		SetGameScene(scene);
	}

	void OnBackKeyPressed ()
	{
		// Unity maps the Android back button to Escape. MAINMENU has no case below, so the key
		// does nothing there.
		if (Input.GetKeyDown(KeyCode.Escape) && !GameManager.instance.isGamePaused) {
			switch ((GameScene)navigationStack.Peek()) {
				case GameScene.CHARACTERSELECTION :
					ReplaceScene(GameScene.MAINMENU);
					break;
				case GameScene.LEVELSELECTION :
					ReplaceScene(GameScene.CHARACTERSELECTION);
					break;
				case GameScene.MOMMYCARE :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.MOMMYCHECKUP :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.SURGERY :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.BABYCARE :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.BABYDRESSUP :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.WORLDTOUR :
					ReplaceScene(GameScene.LEVELSELECTION);
					break;
				case GameScene.FINDPATH :
					// Set before ReplaceScene, so the flag is already 1 when the world tour
					// instance is created; each mini-game sets it the same way.
					GameManager.instance.miniGamePlayed = 1;
					ReplaceScene(GameScene.WORLDTOUR);
					break;
				case GameScene.WIRES :
					GameManager.instance.miniGamePlayed = 1;
					ReplaceScene(GameScene.WORLDTOUR);
					break;
				case GameScene.HITIT :
					GameManager.instance.miniGamePlayed = 1;
					ReplaceScene(GameScene.WORLDTOUR);
					break;
				case GameScene.DIFFERENCE :
					GameManager.instance.miniGamePlayed = 1;
					ReplaceScene(GameScene.WORLDTOUR);
					break;
			}
		}
	}
	#endregion

	#region Public Methods
	#endregion
}
