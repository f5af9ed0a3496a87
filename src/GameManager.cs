/*
 * Holds game state shared across scenes in a single MonoBehaviour that outlives scene loads. Awake
 * registers the first instance and destroys any later copy, and the static instance getter falls
 * back to FindObjectOfType when it is read before Awake has run. Start resets the session flags
 * and counters and then fills the catalog lists from DataProvider. Other scripts read and write
 * the public fields directly through instance.
 */
#region Import Statements
using System.Collections;
using UnityEngine;
#endregion

public class GameManager : MonoBehaviour {
	#region Inspector variables
	public bool			ShowDebugLogs;
	/// <summary>
	/// These lists stay null until Start has run SetData, so reading them from another object's
	/// Awake returns null.
	/// </summary>
	public ArrayList	levelSelectionCharacterDataList;
	public ArrayList	levelSelectionCoupleDataList;
	public ArrayList	mommyCareClothesDataList;
	public ArrayList	mommyCareHairDataList;
	public ArrayList	mommyCareCharacterDataList;
	public ArrayList	mommyCheckUpClothesDataList;
	public ArrayList	babyClothesDataList;
	public ArrayList	babyNipplesDataList;
	public ArrayList	worldTourHairDataList;
	public ArrayList	worldTourEffectsDataList;
	public ArrayList	worldTourBackgroundsDataList;

	/// <summary>
	/// These are hidden from the Inspector because Start overwrites them, so values set in the
	/// editor would be lost.
	/// </summary>
	[HideInInspector]	public bool		isGameFirstLoop;
	[HideInInspector]	public bool		isGamePaused;
	[HideInInspector]	public int		characterSelected;
	[HideInInspector]	public string	currentScene;
	[HideInInspector]	public int		colliderNumber;
	[HideInInspector]	public string	markerMod;
	[HideInInspector]	public int		levelSelectionPosition1;
	[HideInInspector]	public int		levelSelectionPosition2;
	[HideInInspector]	public int		levelSelectionPosition3;
	[HideInInspector]	public int		wireTag;
	[HideInInspector]	public int		lastPathFindingLevel;
	[HideInInspector]	public bool		replayPathFinding;
	[HideInInspector]	public int		miniGamePlayed;
	[HideInInspector]	public bool 	showSelectionAd;

	public BaseItem	selectedCharacter;
	public BaseItem	selectedCloth;
	public BaseItem	selectedNipple;
	public BaseItem	selectedBackground;
	public BaseItem	selectedEffect;

	public Player	player;
	public Robots	redPlayer;
	public Robots	bluePlayer;
	#endregion

	#region Private variables
	static GameManager _instance = null;
	#endregion

	#region Public Methods
	/// <summary>
	/// Marking the found object DontDestroyOnLoad here keeps an instance reached before Awake alive
	/// across scene loads as well.
	/// </summary>
	public static GameManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<GameManager>();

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
				// Destroys the whole duplicate GameObject, so the first instance and its state
				// survive a scene that contains another copy.
				Destroy(gameObject);
			}
		}
	}

	void Update ()
	{
	}

	void Start ()
	{
		Debug.Log("Start Called");

		isGamePaused					= false;
		isGameFirstLoop					= true;
		Input.multiTouchEnabled			= false;
		characterSelected				= 0;
		markerMod						= GameUtils.MARKER_MODE_FIRSTDRAG;
		levelSelectionPosition1			= 0;
		levelSelectionPosition2			= 0;
		levelSelectionPosition3			= 0;
		miniGamePlayed					= 0;
		// Starts at -1, outside any index from zero upward.
		colliderNumber					= -1;
		showSelectionAd					= true;

		player		= new Player();

		// Runs after the fields are reset, so every list is replaced by a new one from
		// DataProvider.
		SetData();
	}

	void OnEnable ()
	{
		Debug.Log("OnEnable Called");
	}

	void OnDisable ()
	{
		Debug.Log("OnDisable Called");
	}
	#endregion

	#region Private Methods
	void SetData ()
	{
		levelSelectionCharacterDataList		= DataProvider.GetLevelSelectionCharacterDataList();
		levelSelectionCoupleDataList		= DataProvider.GetLevelSelectionCoupleDataList();
		mommyCareClothesDataList			= DataProvider.GetMommyCareClothesDataList();
		mommyCareHairDataList				= DataProvider.GetMommyCareHairDataList();
		mommyCareCharacterDataList			= DataProvider.GetMommyCareCharacterDataList();
		mommyCheckUpClothesDataList			= DataProvider.GetMommyCheckUpClothesDataList();
		babyClothesDataList					= DataProvider.GetBabyClothesDataList();
		babyNipplesDataList					= DataProvider.GetBabyNipplesDataList();
		worldTourHairDataList				= DataProvider.GetWorldTourHairDataList();
		worldTourEffectsDataList			= DataProvider.GetWorldTourEffectsDataList();
		worldTourBackgroundsDataList		= DataProvider.GetWorldTourBackgroundsDataList();
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Prefixes the class name and writes only when ShowDebugLogs is on; the Awake, Start and
	/// OnEnable logs above print regardless of that flag.
	/// </summary>
	public void LogDebug (string message)
	{
		if (ShowDebugLogs) {
			Debug.Log("GameManager >> " + message);
		}
	}

	/// <summary>
	/// Error-level counterpart of LogDebug, gated by the same flag.
	/// </summary>
	void LogErrorDebug (string message)
	{
		if (ShowDebugLogs) {
			Debug.LogError("GameManager >> " + message);
		}
	}
	#endregion
}
