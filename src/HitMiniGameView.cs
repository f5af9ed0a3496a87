/*
 * Runs a timed tapping mini game: germs, bombs, coins and clocks pop up in bins, and the player
 * taps them before they leave. Start only pulses the play button. OnStartButtonClicked sets
 * timeCheck, which lets FixedUpdate count the clock down and keeps two self-rescheduling spawn
 * loops alive, one second apart. OnItemClicked applies each tap to the shared coinsCounter and
 * timeCounterSeconds. When the clock reaches zero, FixedUpdate clears timeCheck, which ends
 * spawning, and shows the end or fail pop-up depending on the 100-coin threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;

public class HitMiniGameView : MonoBehaviour {

	/// <summary>
	/// Gate for the countdown and both spawn loops; only the start button sets it, and running out
	/// of time clears it.
	/// </summary>
	private bool timeCheck;
	private int timeCounterSeconds;
	private int coinsCounter;
	/// <summary>
	/// Counts FixedUpdate calls between one-second ticks.
	/// </summary>
	private int updateTimer;

	/// <summary>
	/// Index into bins of the last tapped item, taken from its parent's name.
	/// </summary>
	private int germHit;

	/// <summary>
	/// Indexed by item kind in SetGamePoint (0 germ, 1 bomb, 2 coin, 3 time), so it needs at least
	/// four sprites.
	/// </summary>
	public List<Sprite> gamePoints;

	/// <summary>
	/// Spawning picks indexes 0 to 8, and OnItemClicked reads each bin's name as its index plus
	/// one, so at least nine bins with numeric names are needed.
	/// </summary>
	public List<GameObject> bins;
	/// <summary>
	/// Random.Range(0, 8) only ever picks from the first eight prefabs.
	/// </summary>
	public List<GameObject> itemPrefabs;

	public Text coins;
	public Text time;

	public GameObject bat;
	public GameObject endPopUp;
	public GameObject failPopUp;
	public GameObject helpImage;
	public GameObject gamePoint;
	public GameObject playButton;
	public GameObject background;
	public GameObject replayEndPopUp;
	public GameObject nextEndPopUp;
	public GameObject replayFailPopUp;
	public GameObject nextFailPopUp;
	
	// Use this for initialization
	void Start () {
		timeCheck = false;
		timeCounterSeconds = 60;
		coinsCounter = 0;
		updateTimer = 0;

		Invoke ("SetViewContents", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
		if(timeCheck)
		{
			// The tick fires on the 50th call after each reset, as updateTimer runs 0 to 49; with
			// Unity's default 0.02 s fixed step that is one decrement per second.
			if(updateTimer == 49)
			{
				// The decrement happens inside the string build, so the label shows the new value;
				// a bomb's 20-second cut or AddTime's 5 seconds only shows at the next tick.
				time.text = "Time : " + (timeCounterSeconds -= 1);

				// Uses <= because a bomb can push the counter below zero between ticks, e.g. 12
				// minus 20 gives -8 and the next tick shows -9.
				if(timeCounterSeconds <= 0)
				{
					time.text = "Time : 0";
					CancelInvoke ("PlayRandomGermSound");
					SoundManager.instance.StopCurrentSound();

					// 100 coins is reached, for example, by five germs at 20 each or two coin
					// pickups at 50 each.
					if(coinsCounter >= 100)
					{
						SoundManager.instance.PlayGreatJobSound();
						ScaleToFunction (endPopUp , 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
						// Marks the mini game as won on the shared GameManager; the fail branch
						// leaves the value as it is.
						GameManager.instance.miniGamePlayed = 2;
					}
					else
					{
						ScaleToFunction (failPopUp , 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
					}
					// Clearing the flag stops the ticking and makes each spawn loop stop
					// rescheduling at its next call.
					timeCheck = false;
				}
				updateTimer = 0;
			}
			else
			{
				updateTimer ++;
			}
		}
	}

	void OnDisable()
	{
		SoundManager.instance.StopCurrentSound();
	}

	private void SetViewContents()
	{
		// Invoked 0.1 s after Start; the play button pulses between its current scale and 0.75 in
		// an endless ping-pong loop.
		ScaleToFunction (playButton , 0.75f, 0.5f, iTween.EaseType.easeInBounce, iTween.LoopType.pingPong);
	}

	/// <summary>
	/// Moves to the end point's world x and y as read at call time; oncompletetarget is this
	/// object, so onCompleteFunction names a method of this component and receives parameter.
	/// </summary>
	private void MoveToFunction(GameObject moveObject, RectTransform endPoint, float time, iTween.EaseType easeType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable();
		hash.Add ("x", endPoint.position.x);
		hash.Add ("y", endPoint.position.y);
		hash.Add ("time", time);
		hash.Add ("easetype", easeType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.MoveTo (moveObject, hash);
	}

	private void RotateToFunction(GameObject rotateObject, float rotateFactor, float time, iTween.EaseType easeType, iTween.LoopType loopType, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable();
		hash.Add ("z", rotateFactor);
		hash.Add ("time", time);
		hash.Add ("easetype", easeType);
		hash.Add ("looptype", loopType);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.RotateTo (rotateObject, hash);
	}

	/// <summary>
	/// Scales uniformly on all three axes; delayTime lets an exit tween be queued while an entry
	/// tween is still running.
	/// </summary>
	private void ScaleToFunction(GameObject scaleObject, float ScaleFactor, float time, iTween.EaseType easeType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable();
		hash.Add ("scale", new Vector3(ScaleFactor, ScaleFactor, ScaleFactor));
		hash.Add ("time", time);
		hash.Add ("delay", delayTime);
		hash.Add ("easetype", easeType);
		hash.Add ("looptype", loopType);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.ScaleTo (scaleObject, hash);
	}
	
	/// <summary>
	/// A fixed shake of 0.2 units for 0.08 s, used as the jolt of a germ hit.
	/// </summary>
	private void ShakeFunction(GameObject shakeObject, float delayTime = 0f)
	{
		Hashtable hash = new Hashtable();
		hash.Add ("amount", new Vector3 (0.2f, 0.2f, 0.2f));
		hash.Add ("time", 0.08f);
		hash.Add ("delay", delayTime);
		hash.Add ("easetype", iTween.EaseType.easeInCubic);
		iTween.ShakePosition (shakeObject, hash);
	}

	private void SelectRandomItems()
	{
		// With int bounds the upper bound is excluded, so each round spawns 1, 2 or 3 items.
		int randomValue = UnityEngine.Random.Range (1, 4);
		GenerateRandomItems(randomValue);
	}

	private void SelectRandomItems2()
	{
		// Same as SelectRandomItems but feeds the second loop; started a second later, so with
		// both repeating every 2 s a round lands about once per second.
		int randomValue = UnityEngine.Random.Range (1, 4);
		GenerateRandomItems2(randomValue);
	}

	private void GenerateRandomItems(int value)
	{
		if(timeCheck)
		{
			for(int count = 0; count < value; count ++)
			{
				int itemId = UnityEngine.Random.Range(0, 8);
				int binId = UnityEngine.Random.Range(0, 9);

				// Rerolls the bin for as long as the chosen bin has exactly four children.
				while(bins[binId].transform.childCount == 4)
				{
					binId = UnityEngine.Random.Range(0, 9);
				}

				// The item is parented into the bin and then moved to index 0, which is why
				// OnItemClicked finds the tapped item's Button at the bin's child 0.
				GameObject prefabItem = Instantiate(itemPrefabs[itemId], bins[binId].transform, false);
				prefabItem.transform.localPosition = Vector3.zero;
				prefabItem.transform.localScale = Vector3.zero;
				prefabItem.transform.SetAsFirstSibling();

				// Cancels any running bomb tilt so the background is upright whenever an item
				// spawns.
				ResetBackground();

				ScaleToFunction(prefabItem, 1, 0.2f, iTween.EaseType.linear, iTween.LoopType.none);

				// These indexes count after the item took index 0, so with no other item in the
				// bin, children 2 and 1 are the ones that sat at 1 and 0 before the insert.
				prefabItem.transform.localPosition = prefabItem.transform.parent.transform.GetChild(2).transform.localPosition;
				MoveToFunction(prefabItem, bins[binId].transform.GetChild(1).GetComponent<RectTransform>(), 0.2f, iTween.EaseType.linear, iTween.LoopType.none, 1.4f);
				// Timeline: grow in over 0.2 s, hold, then move and shrink out from 1.4 s to 1.6
				// s, just before Destroy removes the item at 1.65 s.
				ScaleToFunction(prefabItem, 0, 0.2f, iTween.EaseType.linear, iTween.LoopType.none, 1.4f);

				Destroy(prefabItem, 1.65f);
			}

			// Reschedules only while timeCheck holds, so the loop ends by itself once time runs
			// out.
			Invoke("SelectRandomItems", 2f);
		}
	}

	private void GenerateRandomItems2(int value)
	{
		if(timeCheck)
		{
			for(int count = 0; count < value; count ++)
			{
				int itemId = UnityEngine.Random.Range(0, 8);
				int binId = UnityEngine.Random.Range(0, 9);
				
				while(bins[binId].transform.childCount == 4)
				{
					binId = UnityEngine.Random.Range(0, 9);
				}

				GameObject prefabItem = Instantiate(itemPrefabs[itemId], bins[binId].transform, false);
				prefabItem.transform.localPosition = Vector3.zero;
				prefabItem.transform.localScale = Vector3.zero;
				prefabItem.transform.SetAsFirstSibling();
				
				ResetBackground();
				
				ScaleToFunction(prefabItem, 1, 0.2f, iTween.EaseType.linear, iTween.LoopType.none);
				
				prefabItem.transform.localPosition = prefabItem.transform.parent.transform.GetChild(2).transform.localPosition;
				MoveToFunction(prefabItem, bins[binId].transform.GetChild(1).GetComponent<RectTransform>(), 0.2f, iTween.EaseType.linear, iTween.LoopType.none, 1.4f);
				ScaleToFunction(prefabItem, 0, 0.2f, iTween.EaseType.linear, iTween.LoopType.none, 1.4f);

				Destroy(prefabItem, 1.65f);
			}
			
			Invoke("SelectRandomItems2", 2f);
		}
	}

	/// <summary>
	/// Called when the bat's swing to 60 degrees finishes. It swings back and plays the germ's
	/// kill sound.
	/// </summary>
	private void RotateBat()
	{
		RotateToFunction(bat, 0, 0.1f, iTween.EaseType.linear, iTween.LoopType.none);
		SoundManager.instance.PlayGermKillSound();
		Invoke ("BatReset", 0.1f);
	}

	private void BatReset()
	{
		// Stopping the tween also drops its pending RotateBat callback, so a new tap cuts an
		// unfinished swing short.
		iTween.Stop (bat);
		bat.SetActive (false);
		bat.transform.eulerAngles = Vector3.zero;
	}

	private void SetGamePoint(int position, int id)
	{
		// The point sprite starts at the bin's child 0 and flies toward its own child 0's world
		// position as read at call time, then ResetGamePoint hides it.
		gamePoint.transform.position = bins [position].transform.GetChild (0).transform.position;
		gamePoint.GetComponent<Image>().sprite = gamePoints [id];
		gamePoint.GetComponent<Image>().SetNativeSize();
		gamePoint.SetActive (true);
		MoveToFunction (gamePoint, gamePoint.transform.GetChild (0).GetComponent<RectTransform> (), 0.2f, iTween.EaseType.linear, iTween.LoopType.none, 0f, "ResetGamePoint");
	}

	private void ResetGamePoint()
	{
		gamePoint.SetActive (false);
	}

	private void ResetBackgroundRotation()
	{
		// Bomb callback: rotation eases back to zero and, after 0.05 s, scale goes from 1.1 back
		// to 1.
		RotateToFunction (background, 0, 0.1f, iTween.EaseType.linear, iTween.LoopType.none);
		ScaleToFunction (background, 1, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, 0.05f);
	}

	private void ResetBackground()
	{
		// Called at every tap and spawn so a new bomb effect never starts on top of an old one.
		iTween.Stop (background);
		background.transform.localScale = Vector3.one;
		background.transform.eulerAngles = Vector3.zero;
	}

	private void PlayRandomGermSound()
	{
		SoundManager.instance.PlayRandomGermSounds ();
		// Reschedules itself at a random 2 to 5 s gap until FixedUpdate cancels it at the end of
		// time.
		Invoke ("PlayRandomGermSound", UnityEngine.Random.Range (2f,5f));
	}

	private void AddTime()
	{
		// Invoked 0.5 s after a time pickup; the label only changes at the next tick.
		timeCounterSeconds += 5;
	}

	private void AddCoinsCounter()
	{
		coinsCounter += 50;
		coins.text = "Coins : " + coinsCounter;
	}

	private void ReplaceSceneNextButton()
	{
		NavigationManager.instance.ReplaceScene(GameScene.WORLDTOUR);
	}

	private void ReplaceSameScene()
	{
		NavigationManager.instance.ReplaceScene(GameScene.HITIT);
	}

	public void OnItemClicked(GameObject item)
	{
		ResetBackground ();

		// The parent bin's name is read as a 1-based number, so "3" gives index 2; a non-numeric
		// name makes int.Parse throw.
		germHit = int.Parse (item.transform.parent.name) - 1;
		switch (item.tag)
		{
			case "Germ":
				SoundManager.instance.PlayBatHitSound();
				BatReset();
				// The germ's 20 coins are scored at the tap, since a later tap's BatReset can stop
				// the swing before RotateBat runs.
				coinsCounter += 20;
				coins.text = "Coins : " + coinsCounter;
				iTween.Stop(item);
				// Disabling the Button blocks a second tap on the same item.
				bins[germHit].transform.GetChild(0).GetComponent<Button>().enabled = false;
				ShakeFunction(bins[germHit].transform.GetChild(0).gameObject, 0.1f);
				bat.transform.position = bins[germHit].transform.GetChild(3).transform.position;
				bat.SetActive(true);
				SetGamePoint(germHit, 0);
				// Hit particles fly toward the coin label, matching the score change.
				MoveToFunction(ParticleManager.instance.GenerateHitParticles(bins[germHit].transform.GetChild(0).GetComponent<RectTransform>()), coins.rectTransform, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
				ScaleToFunction(item, 0, 0.01f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
				RotateToFunction(bat, 60, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, "RotateBat");
				break;
			case "Bomb":
				SoundManager.instance.PlayBombSound();
				BatReset();
				bins[germHit].transform.GetChild(0).GetComponent<Button>().enabled = false;
				// The bomb enlarges the background to 1.1 and tilts it 2 degrees; the item is not
				// stopped, so it keeps its exit tween.
				background.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				RotateToFunction(background, 2, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, "ResetBackgroundRotation");
				SetGamePoint(germHit, 1);
				timeCounterSeconds -= 20;
				break;
			case "Coin":
				SoundManager.instance.PlayCoinsSound();
				BatReset();
				iTween.Stop(item);
				MoveToFunction(ParticleManager.instance.GenerateHitParticles(bins[germHit].transform.GetChild(0).GetComponent<RectTransform>()), coins.rectTransform, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
				bins[germHit].transform.GetChild(0).GetComponent<Button>().enabled = false;
				SetGamePoint(germHit, 2);
				// The 50 coins are added 0.5 s later, after the 0.3 s particle flight has landed.
				Invoke("AddCoinsCounter", 0.5f);
				break;
			case "Time":
				SoundManager.instance.PlayTimeSound();
				BatReset();
				iTween.Stop(item);
				MoveToFunction(ParticleManager.instance.GenerateHitParticles(bins[germHit].transform.GetChild(0).GetComponent<RectTransform>()), time.rectTransform, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
				bins[germHit].transform.GetChild(0).GetComponent<Button>().enabled = false;
				SetGamePoint(germHit, 3);
				Invoke ("AddTime", 0.5f);
				break;
		}
	}

	public void OnStartButtonClicked()
	{
		helpImage.SetActive (false);
		// The flag is set before the delayed spawn calls, so they pass their timeCheck test when
		// they run.
		timeCheck = true;

		Invoke ("SelectRandomItems", 1f);
		Invoke ("SelectRandomItems2", 2f);

		SoundManager.instance.PlayButtonClickSound ();

		Invoke ("PlayRandomGermSound", 1f);
	}

	public void OnReplayButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();

		// All four pop-up buttons are disabled so neither pop-up can start a second scene change
		// during the 1 s wait.
		replayEndPopUp.GetComponent<Button> ().enabled = false;
		replayFailPopUp.GetComponent<Button> ().enabled = false;
		nextEndPopUp.GetComponent<Button> ().enabled = false;
		nextFailPopUp.GetComponent<Button> ().enabled = false;
		
		Invoke ("ReplaceSameScene", 1f);
	}

	public void OnNextButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();

		nextEndPopUp.GetComponent<Button> ().enabled = false;
		nextFailPopUp.GetComponent<Button> ().enabled = false;
		replayEndPopUp.GetComponent<Button> ().enabled = false;
		replayFailPopUp.GetComponent<Button> ().enabled = false;
		
		Invoke ("ReplaceSceneNextButton", 1f);
	}
}
