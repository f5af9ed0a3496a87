/*
 * Runs the wire-matching mini-game screen, driving iTween animations through Hashtable arguments
 * and deferring steps with string-named Invoke calls. Start marks the current scene and later
 * pulses the play button. Pressing play shows a looping hand hint for a few seconds. Each reported
 * match reads GameManager.instance.wireTag to swap that half wire for its full wire and light
 * battery segments. Once nine full wires are active, the game records completion in
 * GameManager.instance.miniGamePlayed, which the world tour screen reads on return, and shows the
 * great-job banner before Replay or Next changes scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WireMatchMiniGameView : MonoBehaviour {

	/// <summary>
	/// Position of the current active full wire while OnWiresMatch scans the list; it ends as the
	/// number of active full wires.
	/// </summary>
	int matchcount;
	public List<GameObject> halfWires;
	public List<GameObject> fullWires;
	public RectTransform greatPostion;
	public RectTransform handPoint;
	public GameObject greatJob;
	public GameObject hand;
	public GameObject replay;
	public GameObject next;
	public GameObject batteryPoints;
	public GameObject percentage;
	public GameObject helpImage;
	public GameObject playButton;
	public GameObject transparentBackground;
	// Use this for initialization

	void Start () {
		GameManager.instance.currentScene = GameUtils.WIRESCENE_MODE;

		matchcount = 0;

		// The play-button pulse starts 0.1 s after Start rather than inside it.
		Invoke ("SetViewContents", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Stops both the looping electricity sound and any current sound when the view is disabled, so
	/// neither carries into the next scene.
	/// </summary>
	void OnDisable(){
		SoundManager.instance.PlayElectricitySoundLoop (false);
		SoundManager.instance.StopCurrentSound ();   
	}

	void SetViewContents(){

		// PingPong looping makes the play button swing between its current scale and 0.75 every
		// 0.5 s without end.
		ScaleToFunction (playButton, 0.75f, 0.5f, iTween.EaseType.easeInBounce, iTween.LoopType.pingPong);

	}


	/// <summary>
	/// Builds the iTween argument table for a uniform scale; the completion callback named by
	/// onCompleteFunction is sent to this view's own object with the given int parameter.
	/// </summary>
	void ScaleToFunction(GameObject scaleObject,float ScaleFactor,float time,iTween.EaseType easeType,iTween.LoopType loopType,float delayTime = 0,string onCompleteFunction =" ",int parameter = 0)
	{
		Hashtable hash=new Hashtable();
		hash.Add("scale",new Vector3(ScaleFactor,ScaleFactor,ScaleFactor));
		hash.Add("time",time);
		hash.Add("delay",delayTime);
		hash.Add("easetype",easeType);
		hash.Add("looptype",loopType);
		hash.Add ("oncomplete", onCompleteFunction);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncompleteparams", parameter);
		iTween.ScaleTo(scaleObject,hash);

	}

	void WireScale(GameObject obj){

		Hashtable hash = new Hashtable ();
		hash.Add ("scale", new Vector3 (1, 1, 0));
		hash.Add ("time", 0.2f);
		hash.Add ("easetype", iTween.EaseType.easeInBounce);
		iTween.ScaleTo (obj, hash);
		// WireScaleOut runs 0.3 s later, just after the 0.2 s scale-up ends.
		Invoke ("WireScaleOut", 0.3f);
	
	}

	/// <summary>
	/// Reads GameManager.instance.wireTag when it runs, not when WireScale was called, and eases
	/// that full wire to 0.9 width.
	/// </summary>
	void WireScaleOut(){

		Hashtable hash = new Hashtable ();
		hash.Add ("scale", new Vector3 (0.9f,1, 0));
		hash.Add ("time", 0.3f);
		hash.Add ("easetype", iTween.EaseType.easeInBounce);
		iTween.ScaleTo (fullWires[GameManager.instance.wireTag], hash);

	}

	/// <summary>
	/// The pingPong loop keeps the hand moving back and forth toward the target until HideHand
	/// deactivates it.
	/// </summary>
	void HandMoveAction(Transform pos,GameObject obj){

		Hashtable hash=new Hashtable ();
		hash.Add ("x",pos.position.x);
		hash.Add ("Y",pos.position.y);
		hash.Add ("time",0.7f);
		hash.Add ("easetype",iTween.EaseType.linear);
		hash.Add ("looptype",iTween.LoopType.pingPong);
		iTween.MoveTo (obj, hash);
	
	}
	void MoveAction(Transform pos,GameObject obj){

		Hashtable hash=new Hashtable ();
		hash.Add ("x",pos.position.x);
		hash.Add ("Y",pos.position.y);
		hash.Add ("time",1.0f);
		hash.Add ("easetype",iTween.EaseType.easeInOutBack);
		iTween.MoveTo (obj, hash);



	}

	void InvokeHand(){
	
		hand.SetActive (true);
		HandMoveAction (handPoint,hand);
	}

	void HideHand(){

		hand.SetActive (false);
	}

	void ReplaceSceneNextButton(){
		

		NavigationManager.instance.ReplaceScene (GameScene.WORLDTOUR);

	}

	void ReplaceSameScene(){


		NavigationManager.instance.ReplaceScene (GameScene.WIRES);

	}


	/// <summary>
	/// The hint hand appears 0.25 s after the press and is hidden at 3.1 s, so it animates for
	/// about 2.85 s.
	/// </summary>
	public void OnPlayButtonClicked(){
		helpImage.SetActive (false);
		SoundManager.instance.PlayButtonClickSound ();
		Invoke ("InvokeHand", 0.25f);
		Invoke ("HideHand", 3.1f);
	}

	/// <summary>
	/// GameManager.instance.wireTag must already index both halfWires and fullWires for the wire
	/// that was just matched.
	/// </summary>
	public void OnWiresMatch(){

		matchcount = 0;
		Debug.Log ("Wire matches" + GameManager.instance.wireTag);
		halfWires [GameManager.instance.wireTag].SetActive (false);
		fullWires [GameManager.instance.wireTag].SetActive (true);
		WireScale (fullWires [GameManager.instance.wireTag]);

		// Each active full wire takes the next count; counts 2, 4 and 7 light nothing, and the
		// others light the battery child with that index. With three active wires, counts 0 and 1
		// light children 0 and 1, while 2 is skipped.
		for (int i = 0; i < fullWires.Count; i++) {
			if (fullWires [i].activeSelf) {
				if (matchcount == 2 || matchcount == 4 || matchcount == 7) {
				} else {
					if (matchcount == 3){
						percentage.SetActive (false);
					}
					if (matchcount == 8){
						batteryPoints.transform.GetChild (3).transform.GetChild (0).gameObject.SetActive (false);

					}
					batteryPoints.transform.GetChild (matchcount).gameObject.SetActive (true);
				}

				matchcount++;
			}
		}
		// Completion needs exactly nine active full wires; fewer wires only update the battery.
		if (matchcount == 9) {

			MoveAction (greatPostion, greatJob);
			SoundManager.instance.StopCurrentSound ();
			SoundManager.instance.PlayGreatJobSound ();
			// Value 2 tells WorldTourView.Start on return that a mini-game was completed.
			GameManager.instance.miniGamePlayed = 2;
			ParticleManager.instance.ShowParticle (fullWires [GameManager.instance.wireTag].GetComponent<RectTransform> (), "spark");
			transparentBackground.gameObject.SetActive (true);
		}

	}

	public void OnReplaytButtonClick(){
		SoundManager.instance.PlayButtonClickSound ();
		// Disabling both buttons means further taps in the second before the scene change do
		// nothing.
		replay.GetComponent<Button> ().enabled = false;
		next.GetComponent<Button> ().enabled = false;
		Invoke ("ReplaceSameScene", 1.0f);

	}

	public void OnNextButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		replay.GetComponent<Button> ().enabled = false;
		next.GetComponent<Button> ().enabled = false;
		Invoke ("ReplaceSceneNextButton", 1.0f);

	}
}
