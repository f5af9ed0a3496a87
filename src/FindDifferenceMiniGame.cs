/*
 * A timed spot-the-odd-one-out round: each round fills one randomly chosen set's child images with
 * the same sprite, except one child, which gets a different paired sprite, and the player taps the
 * child they think differs. Start arms a 45-second countdown and pulses the play button.
 * OnPlayButtonClicked starts the clock and the first round. Each tap scores, then a chain of
 * Invoke calls hides the set, re-enables its buttons and builds the next round. FixedUpdate counts
 * down and shows a success or fail popup depending on score. Every step relies on the shared
 * fields randomSet, correctItem and timeCheck.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FindDifferenceMiniGame : MonoBehaviour {


	/// <summary>
	/// True only while the countdown runs; besides driving FixedUpdate it makes GenerateSet a
	/// no-op, so a round queued just before time runs out never appears.
	/// </summary>
	bool 			timeCheck;
	/// <summary>
	/// Both start at -1 so the first random pick can never match; afterwards they hold the previous
	/// pick, which the next round must differ from.
	/// </summary>
	int 			randomSet;
	int 			randomSprite;
	/// <summary>
	/// Index of the child showing the itemsList1 sprite; OnItemClicked compares the tapped id
	/// against it.
	/// </summary>
	int 			correctItem;
	int 			score;
	int 			timeCounterSeconds;
	int 			updateTimer;

	public List<GameObject>	sets;
	/// <summary>
	/// itemsList1 and itemsList2 are read with the same index, so entry n of each forms a pair, and
	/// itemsList2 needs at least as many entries as itemsList1.
	/// </summary>
	public List<Sprite> 	itemsList1;
	public List<Sprite> 	itemsList2;
	public GameObject		tick;
	public GameObject		cross;
	public GameObject		helpImage;
	public GameObject		play;
	public GameObject		endPopUp;
	public GameObject		failPopUp;
	public Text				time;
	public Text				coins;
	public GameObject 		replayEndPopUp;
	public GameObject 		nextEndPopUp;
	public GameObject 		replayFailPopUp;
	public GameObject 		nextFailPopUp;

	// Use this for initialization
	void Start () {
		timeCheck = false;
		updateTimer = 0;
		timeCounterSeconds = 45;
		randomSet = -1;
		randomSprite = -1;
		correctItem = 0;
		score = 0;
		Invoke("SetViewContents", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
		if (timeCheck) 
		{
			// FixedUpdate runs at Unity's default fixed timestep of 0.02 s, so 50 ticks make one
			// second (the counter runs 0 to 49); changing the timestep changes how long a second of
			// the countdown lasts.
			if(updateTimer == 49)
			{
			timeCounterSeconds--;
			time.text = timeCounterSeconds.ToString();

			if(timeCounterSeconds <= 0)
			{
				time.text = "0";

				// Each correct tap adds 10, so for example five correct taps and no wrong ones
				// reach exactly 50.
				if(score >= 50)
				{
				SoundManager.instance.PlayGreatJobSound();
				ScaleAction(endPopUp, 1.0f, .5f, iTween.EaseType.linear, iTween.LoopType.none);
				GameManager.instance.miniGamePlayed = 2;
				}
				else
				ScaleAction(failPopUp, 1.0f, .5f, iTween.EaseType.linear, iTween.LoopType.none);

				// Stopping the clock here also blocks any GenerateSet still pending from the last
				// tap.
				timeCheck = false;
			}
				updateTimer = 0;
			}
			else
				updateTimer++;	
		}
	}

	void OnDisable()
	{
		// Runs when this object is disabled, for example when the scene is replaced, so no sound
		// keeps playing afterwards.
		SoundManager.instance.StopCurrentSound();
	}

	void SetViewContents()
	{
		// Loops the play button between its scale and 0.7 until the round starts.
		ScaleAction(play, 0.7f, .5f, iTween.EaseType.linear, iTween.LoopType.pingPong);
	}

	void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("x", location.position.x);
		hash.Add ("y", location.position.y);
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		// The completion callback is sent to this component's GameObject, not to the animated
		// object.
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.MoveTo (obj, hash);

	}

	void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("z", amount);
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.RotateTo (obj, hash);
	}

	void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hash = new Hashtable ();
		// Scales all three axes equally, so 0 hides an object and 1 shows it at normal size.
		hash.Add ("scale", new Vector3(amount, amount, amount));
		hash.Add ("time", time);
		hash.Add ("easetype", actionType);
		hash.Add ("looptype", loopType);
		hash.Add ("delay", delayTime);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.ScaleTo (obj, hash);
	}

	void GenerateSet()
	{
		if (timeCheck) {
			// The integer Random.Range excludes its upper bound, so the pick lies in 0 to
			// sets.Count - 1.
			int set = Random.Range (0, sets.Count);
			while (set == randomSet)
				set = Random.Range (0, sets.Count);
			randomSet = set;

			int sprite= Random.Range (0, itemsList1.Count);
			while (sprite == randomSprite)
				sprite = Random.Range (0, itemsList1.Count);
			randomSprite = sprite;

			correctItem = Random.Range (0, sets [randomSet].transform.childCount);

			for (int i = 0; i < sets [randomSet].transform.childCount ; i++) 
			{
				if(i == correctItem)
				{
					sets[randomSet].transform.GetChild(i).GetComponent<Image>().sprite = itemsList1[randomSprite];
					sets[randomSet].transform.GetChild(i).GetComponent<Image>().SetNativeSize();
				}

				else
				{
					sets[randomSet].transform.GetChild(i).GetComponent<Image>().sprite = itemsList2[randomSprite];
					sets[randomSet].transform.GetChild(i).GetComponent<Image>().SetNativeSize();
				}
				// The round reveals the children by scaling them up to 1, because ResetSet shrinks
				// them to 0.
				ScaleAction(sets[randomSet].transform.GetChild(i).gameObject, 1.0f, 0.3f,iTween.EaseType.linear ,  iTween.LoopType.none);
			}
		}
	}

	void ResetSet()
	{
		// Runs 0.5 s after a tap, before GenerateSet changes randomSet at 1.0 s, so it hides the
		// set that was just played.
		for(int i = 0; i < sets [randomSet].transform.childCount ; i++)
			ScaleAction(sets[randomSet].transform.GetChild (i).gameObject, 0.0f, 0.3f,iTween.EaseType.linear, iTween.LoopType.none);

		// The tick and cross vanish at once, while the items shrink over 0.3 s.
		cross.transform.localScale = Vector3.zero;
		tick.transform.localScale = Vector3.zero;
	}

	void EnableButtons()
	{
		for(int i = 0; i < sets [randomSet].transform.childCount ; i++)
			sets[randomSet].transform.GetChild (i).GetComponent<Button>().enabled = true;
	}

	void ReplaceSceneNextButton()
	{
		NavigationManager.instance.ReplaceScene (GameScene.WORLDTOUR);
	}

	void ReplaceSameScene()
	{
		NavigationManager.instance.ReplaceScene (GameScene.DIFFERENCE);
	}

	public void OnItemClicked(int id)
	{
		// Blocks further taps during the one-second feedback before the next round.
		for(int i = 0; i < sets [randomSet].transform.childCount ; i++)
			sets[randomSet].transform.GetChild (i).GetComponent<Button>().enabled = false;

		if (id == correctItem) 
		{
			SoundManager.instance.PlayRandomAmazingVoice(Random.Range(0,4));

			// Places the feedback mark over the tapped child.
			tick.transform.position = sets[randomSet].transform.GetChild(id).position;
			ScaleAction(tick, 1.0f, 0.3f, iTween.EaseType.linear,  iTween.LoopType.none);
			score += 10;
			coins.text = score.ToString();

		}
		else
		{
			SoundManager.instance.PlayWrongSeaCreatureSound();

			cross.transform.position = sets[randomSet].transform.GetChild(id).position;
			ScaleAction(cross, 1.0f, 0.3f, iTween.EaseType.linear,  iTween.LoopType.none);
			// The score never drops below zero: at 0 a wrong tap leaves it at 0.
			if(score - 10 >= 0)
				score -= 10;
			coins.text = score.ToString();
		}

		// The delays set the order: hide at 0.5 s, re-enable at 0.85 s, new round at 1.0 s.
		Invoke ("ResetSet", 0.5f);
		Invoke ("EnableButtons", 0.85f);
		Invoke ("GenerateSet", 1.0f);
	}

	public void OnPlayButtonClicked()
	{
		helpImage.SetActive (false);
		timeCheck = true;
		SoundManager.instance.PlayButtonClickSound();
		GenerateSet ();
	}

	public void OnReplayButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		// Disabling all four popup buttons stops a second tap from queueing another scene change
		// during the 1 s delay.
		replayEndPopUp.GetComponent<Button> ().enabled = false;
		replayFailPopUp.GetComponent<Button> ().enabled = false;
		nextEndPopUp.	GetComponent<Button> ().enabled = false;
		nextFailPopUp.GetComponent<Button> ().enabled = false;
		Invoke ("ReplaceSameScene", 1.0f);
	}

	public void OnNextButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		nextEndPopUp.	GetComponent<Button> ().enabled = false;
		nextFailPopUp.GetComponent<Button> ().enabled = false;
		replayEndPopUp.	GetComponent<Button> ().enabled = false;
		replayFailPopUp.GetComponent<Button> ().enabled = false;
		Invoke ("ReplaceSceneNextButton", 1.0f);
	}
}
