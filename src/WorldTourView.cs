/*
 * Runs the world tour hub screen, where the selected character's hair is shown and the player
 * cycles backgrounds, fires decorative effects, takes a framed snapshot or launches one of four
 * mini-games. Start reads GameManager.instance.miniGamePlayed: 1 is set here before a mini-game
 * loads, and 2 is set by a mini-game on completion, which triggers unlock progress in PlayerPrefs
 * and an interstitial. Scene changes and delayed steps go through Invoke with method names as
 * strings, so renaming those methods silently stops the calls. Effects are throttled by a flag
 * that a timed reset restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using ChartboostSDK;

public class WorldTourView : MonoBehaviour {

	/// <summary>
	/// Is false from an effect's start until ResetEffect runs 0.5 s later.
	/// </summary>
	bool allowEffect;
	int backgroundCounter;
	int effectCounter;

	public List<RectTransform> effectPoints;
	public List<Button> miniGameButtons;
	public Image background;
	public Image effect;
	public Image hair;
	public GameObject splashScreen;
	public GameObject miniGameBackground;
	public GameObject candyParticles;

	public GameObject backgroundsButton;
	public GameObject replayButton;
	public GameObject moreFunButton;
	public GameObject rateUsButton;
	public GameObject cameraButton;
	public GameObject popUp;
	public GameObject frame;




	/// <summary>
	/// Called through Invoke 0.2 s after Start when a mini-game was completed.
	/// </summary>
	void ShowAd(){
		ShowCharboostMethods.instance.showCharboostInterstitial ("Mid");
	}

	void Start () {
		// characterSelected indexes the hair list, and the result supplies the Resources path of
		// the hair sprite.
		GameManager.instance.selectedCharacter = GameManager.instance.worldTourHairDataList[GameManager.instance.characterSelected]	as BaseItem;
		hair.sprite = Resources.Load<Sprite> (GameManager.instance.selectedCharacter.getInGameImageName());
		hair.SetNativeSize ();
		// Value 1 skips the splash and popup; value 2 also shows candy particles, hides the
		// mini-game background and updates unlocks. Any other value leaves the splash and popup
		// visible.
		if (GameManager.instance.miniGamePlayed == 1) {
			splashScreen.SetActive (false);
			popUp.SetActive (false);

			
		} else if (GameManager.instance.miniGamePlayed == 2) {

			candyParticles.SetActive(true);
			splashScreen.SetActive (false);
			popUp.SetActive (false);
			miniGameBackground.SetActive (false);
			SetPlayerPrefs ();
			Invoke("ShowAd",0.2f);

		}


		// The first background press shows entry 3, then 4 through 10, then wraps to 0.
		backgroundCounter = 3;
		effectCounter = 0;
		allowEffect = true;

		Invoke ("SetViewContents", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnDisable(){

		SoundManager.instance.StopCurrentSound ();
	}

	void SetViewContents(){




	}
	/// <summary>
	/// MoveAction, RotateAction and ScaleAction each pack their arguments into an iTween Hashtable
	/// and send the completion callback to this view's object.
	/// </summary>
	void MoveAction(GameObject obj, RectTransform location,float time,iTween.EaseType actionType,iTween.LoopType loopType,float delayTime = 0,string onCompleteFunction =" "){

		Hashtable hash = new Hashtable ();
		hash.Add ("x", location.position.x);
		hash.Add ("y", location.position.y);
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		iTween.MoveTo (obj, hash);

	}

	void RotateAction(GameObject obj, float amount,float time,iTween.EaseType actionType,iTween.LoopType loopType,float delayTime = 0,string onCompleteFunction =" "){

		Hashtable hash = new Hashtable ();
		hash.Add ("z",amount);
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		iTween.RotateTo (obj, hash);


	}

	void ScaleAction(GameObject obj, float amount,float time,iTween.EaseType actionType,iTween.LoopType loopType,float delayTime = 0,string onCompleteFunction =" "){

		Hashtable hash=new Hashtable ();
		hash.Add ("scale",new Vector3(amount,amount,amount));
		hash.Add("time",time);
		hash.Add("delay",delayTime);
		hash.Add("easetype",actionType);
		hash.Add("looptype",loopType);
		hash.Add("oncomplete",onCompleteFunction);
		hash.Add("oncompletetarget",gameObject);
		iTween.ScaleTo (obj, hash);

	}

	/// <summary>
	/// Zero scale hides the effect until the next press grows it back to 1.
	/// </summary>
	void ResetEffect(){
		effect.transform.localScale = Vector3.zero;
		allowEffect = true;
	}

	void ReplaceScene(){
		NavigationManager.instance.ReplaceScene (GameScene.CHARACTERSELECTION);
	}

	/// <summary>
	/// Raises the selected character's unlocked level count from 6 to 7 only; other counts stay as
	/// they are.
	/// </summary>
	void SetPlayerPrefs(){
	

		switch(GameManager.instance.characterSelected){
		case 0:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") == 6) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter1", 7);
			}
			break;
		case 1:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") == 6) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter2", 7);
			}
			break;
		case 2:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") == 6) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter3", 7);
			}
			break;


		}

		// Values 1 to 3 each step up by one, but 2 and 3 advance only when the character with
		// index 1 or 2 is selected. For example, with 2 unlocked, playing character index 1 sets
		// 3, while character index 0 leaves 2.
		switch (PlayerPrefs.GetInt ("UnlockedCharacters")) {
		case 1:
			PlayerPrefs.SetInt ("UnlockedCharacters", 2);
			break;
		case 2:
			if (GameManager.instance.characterSelected == 1) {
			PlayerPrefs.SetInt ("UnlockedCharacters", 3);
			}
			break;
		case 3:
			if (GameManager.instance.characterSelected == 2) {
			PlayerPrefs.SetInt ("UnlockedCharacters", 4);
			}
			break;
		}




	
	}


	void FindPath(){

		NavigationManager.instance.ReplaceScene (GameScene.FINDPATH);
	}
	void Wires(){

		NavigationManager.instance.ReplaceScene (GameScene.WIRES);
	}
	void HitIt(){

		NavigationManager.instance.ReplaceScene (GameScene.HITIT);
	}
	void Difference(){

		NavigationManager.instance.ReplaceScene (GameScene.DIFFERENCE);
	}


	public void OnSplashScreenNextClicked(){

		SoundManager.instance.PlayButtonClickSound ();
		splashScreen.SetActive (false);


	}
	public void OnBackgroundButtonClicked(){

		SoundManager.instance.PlayButtonClickSound ();
	
		ParticleManager.instance.ShowParticle (background.GetComponent<RectTransform> (), "levelComplete");
		GameManager.instance.selectedBackground = GameManager.instance.worldTourBackgroundsDataList[backgroundCounter]	as BaseItem;
		background.sprite = Resources.Load<Sprite> (GameManager.instance.selectedBackground.getInGameImageName());
			
		// The modulo wraps the index after entry 10, so the backgrounds list needs at least 11
		// items.
		backgroundCounter = (backgroundCounter+1) % ( 11);

		// A press during the 0.5 s throttle still changes the background but adds no effect or
		// voice.
		if (allowEffect) {
			SoundManager.instance.PlayRandomAmazingVoice (effectCounter);
			allowEffect = false;
			GameManager.instance.selectedEffect = GameManager.instance.worldTourEffectsDataList [effectCounter] as BaseItem;
			effect.sprite = Resources.Load<Sprite> (GameManager.instance.selectedEffect.getInGameImageName ());
			effect.SetNativeSize ();
			// The effect index cycles 0 to 4, and the voice uses the index from before this
			// increment.
			effectCounter = (effectCounter + 1) % ( 5);
			// Random.Range with int bounds returns 0 to 4, so effectPoints needs five entries.
			effect.transform.position = effectPoints [Random.Range (0,5)].transform.position;
			// The effect flies from the random point to the background's position while scaling to
			// 1 over the same 0.3 s.
			MoveAction (effect.gameObject, background.GetComponent<RectTransform> (), 0.3f, iTween.EaseType.easeInOutBack, iTween.LoopType.none);
			ScaleAction (effect.gameObject, 1, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
			Invoke ("ResetEffect",0.5f);
		}


	}

	public void OnOkButtonClicked(){

		SoundManager.instance.PlayButtonClickSound ();
		popUp.SetActive (false);

	}

	public void OnMoreFunButtonClicked(){

		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");


	}

	public void OnReplayButtonClicked(){
		replayButton.GetComponent<Button> ().enabled = false;
		SoundManager.instance.PlayButtonClickSound ();
		Invoke ("ReplaceScene", 1.0f);


	}

	/// <summary>
	/// Every mini-game button is disabled at once so only one launch is queued. An id outside 1 to
	/// 4 still does this and sets miniGamePlayed but loads no scene.
	/// </summary>
	public void OnMiniGameClicked(int id){

		GameManager.instance.miniGamePlayed = 1;
		SoundManager.instance.PlayButtonClickSound ();
		for (int i = 0; i < miniGameButtons.Count; i++) {

			miniGameButtons [i].enabled = false;

		}

		// Each scene loads 1 s after the click through a string-named Invoke.
		switch(id){

		case 1:
			Invoke ("FindPath", 1.0f);
			break;
		case 2:

			Invoke ("Wires", 1.0f);

			break;
		case 3:

			Invoke ("HitIt", 1.0f);
			break;
		case 4:

			Invoke ("Difference", 1.0f);
			break;
		}


	}

	/// <summary>
	/// Shows the frame with a bounce to scale 1 and swaps the background and camera buttons for the
	/// more fun, rate us and replay buttons.
	/// </summary>
	public void OnCameraButtonClicked(){

		frame.SetActive (true);
		ScaleAction(frame,1,0.5f,iTween.EaseType.easeOutBounce,iTween.LoopType.none);
		SoundManager.instance.PlayShutterSound ();
	
		backgroundsButton.SetActive (false);
		cameraButton.SetActive (false);
		moreFunButton.SetActive (true);
		rateUsButton.SetActive (true);
		replayButton.SetActive (true);


	}
}
