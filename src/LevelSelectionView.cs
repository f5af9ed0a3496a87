/*
 * Drives the level map for the selected character: it fades out a white cover, unlocks level
 * buttons from a saved count, and on a character's first visit plays a couple intro before showing
 * the character at its saved path point. A level tap disables all buttons, maps the level to a
 * path index, and walks the character there point by point through MoveCharacter's own completion
 * callback. It then saves the point and loads that level's scene. GameManager's characterSelected
 * chooses which of three saved unlock counts and path positions is used, and an interstitial ad
 * alternates between two placements.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectionView : MonoBehaviour {

	/// <summary>
	/// Target index into pathPoints; -1 until a level is tapped.
	/// </summary>
	private int pathId;
	/// <summary>
	/// Tapped level, 0 to 5, read by ReplaceScene; -1 until a tap.
	/// </summary>
	private int levelId;
	/// <summary>
	/// Index into pathPoints where the character stands; changes by one per step.
	/// </summary>
	private int currentPosition;

	/// <summary>
	/// Level ids map to path indexes up to 8, so at least nine points are needed.
	/// </summary>
	public List<RectTransform> pathPoints; 
	public List<RectTransform> levelPoints;
	public RectTransform coupleEndPoint;
	public RectTransform coupleStartPoint;

	public Image whiteScreen;
	public Image couple;
	public Image character;

	public GameObject levelButtons;
	
	private void ShowAd()
	{
		// The flag flips on each call, so successive visits alternate between the "Main" and "Mid"
		// placements for as long as GameManager keeps its value.
		if(GameManager.instance.showSelectionAd)
		{
			GameManager.instance.showSelectionAd = false;
			ShowCharboostMethods.instance.showCharboostInterstitial("Main");
		}
		else
		{
			GameManager.instance.showSelectionAd = true;
			ShowCharboostMethods.instance.showCharboostInterstitial("Mid");
		}
	}
	
	// Use this for initialization
	void Start () {
		// Clears the mini game result that HitMiniGameView sets to 2 on a win.
		GameManager.instance.miniGamePlayed = 0;
		levelId = -1;
		pathId = -1;
		// The view is set up at 0.1 s and the ad is requested at 0.2 s.
		Invoke ("SetViewContents", 0.1f);
		Invoke ("ShowAd", 0.2f);
	}

	// Update is called once per frame
	void Update () 
	{	
	}

	void OnDisable()
	{
	}

	private void SetViewContents()
	{
		 // The fade runs on its own Invoke chain while the buttons below are set up.
		 RemoveWhiteScreen ();

		switch (GameManager.instance.characterSelected)
		{
		case 0:
			// For an unlock count N this enables the first N buttons and hides each one's first
			// child, skipping index 6; a count of 3 enables buttons 0, 1 and 2.
			for(int i = 0; i < PlayerPrefs.GetInt ("UnlockedLevelsCharacter1"); i++)
			{
				if (i != 6) 
				{
					levelButtons.transform.GetChild (i).GetComponent<Button> ().enabled = true;
					if(levelButtons.transform.GetChild (i).childCount != 0)
					{
						levelButtons.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
					}
				}
			}

			// Sparkles the newest unlocked button, at index count minus one, except when the count
			// is 1 or 7.
			if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") != 1 && PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") != 7)
			{
				ParticleManager.instance.ShowParticle(levelButtons.transform.GetChild(PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") - 1).GetComponent<RectTransform>(), "sparkle");
			}

			break;
		case 1:
			for(int i = 0; i < PlayerPrefs.GetInt ("UnlockedLevelsCharacter2"); i++)
			{
				if (i != 6) 
				{
					levelButtons.transform.GetChild (i).GetComponent<Button> ().enabled = true;
					if(levelButtons.transform.GetChild (i).childCount != 0)
					{
						levelButtons.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
					}
				}
			}

			if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") != 1 && PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") != 7)
			{
				ParticleManager.instance.ShowParticle(levelButtons.transform.GetChild(PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") - 1).GetComponent<RectTransform>(), "sparkle");
			}

			break;
		case 2:
			for(int i = 0; i < PlayerPrefs.GetInt ("UnlockedLevelsCharacter3"); i++)
			{
				if (i != 6) 
				{
					levelButtons.transform.GetChild (i).GetComponent<Button> ().enabled = true;
					if(levelButtons.transform.GetChild (i).childCount != 0)
					{
						levelButtons.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
					}
				}
			}

			if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") != 1 && PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") != 7)
			{
				ParticleManager.instance.ShowParticle(levelButtons.transform.GetChild(PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") - 1).GetComponent<RectTransform>(), "sparkle");
			}

			break;
		}
		
		// Button 0 stays off until ShowCharacter enables it, after the fade or the intro.
		levelButtons.transform.GetChild (0).GetComponent<Button> ().enabled = false;

		// selectedCharacter holds each lookup in turn, so after both it holds the couple entry.
		GameManager.instance.selectedCharacter = GameManager.instance.levelSelectionCharacterDataList[GameManager.instance.characterSelected] as BaseItem;
		character.sprite = Resources.Load<Sprite> (GameManager.instance.selectedCharacter.getInGameImageName());
		character.SetNativeSize();
		
		GameManager.instance.selectedCharacter = GameManager.instance.levelSelectionCoupleDataList[GameManager.instance.characterSelected] as BaseItem;
		couple.sprite = Resources.Load<Sprite> (GameManager.instance.selectedCharacter.getInGameImageName());
		couple.SetNativeSize();
	}

	/// <summary>
	/// Builds an iTween move like the other builders here; completion callbacks resolve on this
	/// object and take no parameter.
	/// </summary>
	private void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType , float delayTime = 0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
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
	
	private void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
		hash.Add ("z", amount);
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		iTween.RotateTo (obj, hash);
	}
	
	private void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
		hash.Add ("scale", new Vector3(amount, amount, amount));
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		iTween.ScaleTo (obj, hash);
	}

	private void RemoveWhiteScreen()
	{
		// Lowers alpha by 0.05 every 0.05 s; from full alpha that is about 20 steps, roughly one
		// second, before the cover is hidden.
		if(whiteScreen.color.a - 0.05f > 0)
		{
			whiteScreen.color = new Vector4(whiteScreen.color.r, whiteScreen.color.g, whiteScreen.color.b, whiteScreen.color.a - 0.05f);
			Invoke("RemoveWhiteScreen", 0.05f);
		}
		else
		{
			whiteScreen.gameObject.SetActive (false);

			switch (GameManager.instance.characterSelected)
			{
			case 0:
				// An unlock count of 1 means the first visit, which plays the couple intro; later
				// visits go straight to ShowCharacter.
				if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") == 1)
				{
					// Timeline: the couple arrives at 1.5 s, its first child grows from 2 s to 2.5
					// s, the couple leaves at 3.5 s and the character appears at 4.5 s.
					MoveAction(couple.gameObject , coupleEndPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 1f, "ShowCoupleDialogue");
					MoveAction(couple.gameObject , coupleStartPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 3.5f);
				}
				else
				{
					ShowCharacter();
				}
				break;
			case 1:
				if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") == 1)
				{
					MoveAction(couple.gameObject , coupleEndPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 1f, "ShowCoupleDialogue");
					MoveAction(couple.gameObject , coupleStartPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 3.5f);
				}
				else
				{
					ShowCharacter();
				}
				break;
			case 2:
				if(PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") == 1)
				{
					MoveAction(couple.gameObject , coupleEndPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 1f, "ShowCoupleDialogue");
					MoveAction(couple.gameObject , coupleStartPoint , 0.5f , iTween.EaseType.linear, iTween.LoopType.none , 3.5f);
				}
				else
				{
					ShowCharacter();
				}
				break;
			}
		}
	}

	private void ShowCoupleDialogue()
	{
		ScaleAction(couple.transform.GetChild (0).gameObject, 1 , 0.5f , iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
		Invoke("ShowCharacter", 3f);
	}

	private void MoveCharacter()
	{
		// Each call moves one point toward pathId in 0.75 s and names itself as the completion
		// callback, so the walk repeats until currentPosition equals pathId; from point 2 to level
		// 4 (point 7) that is five steps, or 3.75 s.
		if(pathId > currentPosition)
		{
			MoveAction(character.gameObject , pathPoints[++currentPosition] , 0.75f , iTween.EaseType.linear, iTween.LoopType.none , 0f, "MoveCharacter");
		}
		else if(pathId < currentPosition)
		{
			MoveAction(character.gameObject , pathPoints[--currentPosition] , 0.75f , iTween.EaseType.linear, iTween.LoopType.none , 0f, "MoveCharacter");
		}
		else if(pathId == currentPosition)
		{
			SoundManager.instance.PlaySparkleSound();
			ParticleManager.instance.ShowParticle(character.GetComponent<RectTransform>(), "sparkle");

			switch(GameManager.instance.characterSelected)
			{
			case 0:
				// The position is saved per character, so the next visit places the character
				// where it stopped.
				GameManager.instance.levelSelectionPosition1 = currentPosition;
				break;
			case 1:
				GameManager.instance.levelSelectionPosition2 = currentPosition;
				break;
			case 2:
				GameManager.instance.levelSelectionPosition3 = currentPosition;
				break;
			}
			// The 1 s delay lets the sparkle play before the scene changes.
			Invoke ("ReplaceScene", 1f);
		}
	}

	private void ShowCharacter()
	{
		// Re-enables the first level button that SetViewContents left off.
		levelButtons.transform.GetChild(0).GetComponent<Button> ().enabled = true;

		switch (GameManager.instance.characterSelected)
		{
		case 0:
			currentPosition = GameManager.instance.levelSelectionPosition1;
			break;
		case 1:
			currentPosition = GameManager.instance.levelSelectionPosition2;
			break;
		case 2:
			currentPosition = GameManager.instance.levelSelectionPosition3;
			break;
		}

		// The character is placed at its saved per-character point.
		character.transform.position = pathPoints[currentPosition].transform.position;
		character.gameObject.SetActive (true);
	}

	private void ReplaceScene()
	{
		// Any levelId outside 0 to 5 loads nothing.
		switch (levelId)
		{
		case 0:
			NavigationManager.instance.ReplaceScene(GameScene.MOMMYCARE);
			break;
		case 1:
			NavigationManager.instance.ReplaceScene(GameScene.MOMMYCHECKUP);
			break;
		case 2:
			NavigationManager.instance.ReplaceScene(GameScene.SURGERY);
			break;
		case 3:
			NavigationManager.instance.ReplaceScene(GameScene.BABYCARE);
			break;
		case 4:
			NavigationManager.instance.ReplaceScene(GameScene.BABYDRESSUP);
			break;
		case 5:
			NavigationManager.instance.ReplaceScene(GameScene.WORLDTOUR);
			break;
		}
	}

	public void OnLevelButtonClicked(int id)
	{
		SoundManager.instance.PlayButtonClickSound ();
		// All buttons stay disabled during the walk, so a second tap cannot change the target
		// before the scene is replaced.
		for(int i = 0; i < levelButtons.transform.childCount; i++)
		{
			levelButtons.transform.GetChild (i).GetComponent<Button> ().enabled = false;
		}

		levelId = id;

		// Level ids 0 to 5 map to path points 0, 2, 4, 5, 7 and 8; any other id leaves pathId as
		// it was.
		switch(id)
		{
		case 0:
			pathId = 0;
			break;
		case 1:
			pathId = 2;
			break;
		case 2:
			pathId = 4;
			break;
		case 3:
			pathId = 5;
			break;
		case 4:
			pathId = 7;
			break;
		case 5:
			pathId = 8;
			break;
		}

		MoveCharacter ();
	}
}
