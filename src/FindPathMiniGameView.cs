/*
 * Runs a two-robot path-drawing mini game on a grid of 30 cells with 5 per row, whose layout is
 * one of ten level children under background chosen in Awake. While the player drags, each robot's
 * path is kept in the Robots object GameManager holds for that colour, and each path cell is
 * marked with a child named "blue" or "red" under its grid block. BoxCollider2D is switched on
 * only for the cells the path may grow into or step back to. Pressing start walks both robots
 * along their paths as chains of iTween moves, each move's oncomplete calling the same method
 * again. A crash is recorded only by swapping a robot's third child's sprite to crash, and the win
 * and fail checks compare sprite names and robot activity to choose between the end and fail
 * pop-ups, while FixedUpdate runs a 30-second countdown from the play button until the robots
 * start or time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FindPathMiniGameView : MonoBehaviour
{
	/// <summary>
	/// Gates the countdown in FixedUpdate. OnPlayButtonClicked sets it; it is cleared when the
	/// robots start, on timeout, and in CheckActivity, DestroyRobot and DestroyRobots.
	/// </summary>
	private bool timeCheck;

	/// <summary>
	/// Gates the fail checks in Update. It is true from OnStartButtonClicked until one of Update's
	/// branches fires.
	/// </summary>
	private bool updateCheck;

	/// <summary>
	/// Corner sprites indexed by curve type minus one, so SetPath needs at least four entries, with
	/// entry 0 used for type 1.
	/// </summary>
	public List<Sprite> curvedPath;

	/// <summary>
	/// Local offsets paired index for index with curvedPath. SetPath copies the matching
	/// localPosition onto a corner marker so the bent sprite sits in its cell.
	/// </summary>
	public List<RectTransform> curvedPositions;

	/// <summary>
	/// Index into the blue path of the next cell to walk to. StartBlueRobot post-increments it on
	/// each move, so it equals the path Count once the last move is queued.
	/// </summary>
	private int blueBlocksIndex;

	/// <summary>
	/// Same as blueBlocksIndex, for the red path and StartRedRobot.
	/// </summary>
	private int redBlocksIndex;

	private int colliderCountBlue;

	private int colliderCountRed;

	/// <summary>
	/// Level number from 1 to 10, used directly as the child index under background, so child 0 is
	/// never picked by Awake.
	/// </summary>
	private int randomLevel;

	/// <summary>
	/// Seconds left on the countdown, set to 30 in Start.
	/// </summary>
	private int timeCounterSeconds;

	/// <summary>
	/// Fixed-step counter for FixedUpdate, running 0 to 49.
	/// </summary>
	private int updateTimer;

	private int coinsCounter;

	public Text time;

	/// <summary>
	/// Sprite whose name marks a crashed robot; every crash check compares by sprite name, not by
	/// reference.
	/// </summary>
	public Sprite crash;

	/// <summary>
	/// Overwritten in Awake from the chosen level, so an Inspector value here and in the three
	/// fields after it does not survive.
	/// </summary>
	public GameObject blueRobot;

	public GameObject redRobot;

	public GameObject blueDestination;

	public GameObject redDestination;

	public GameObject startButton;

	/// <summary>
	/// Grid container of the chosen level. A child's index is the cell number stored in every path
	/// list; +5 and -5 reach the next and previous row and +1 and -1 the side neighbours.
	/// </summary>
	public GameObject blocks;

	public GameObject helpImage;

	public GameObject endPopUp;

	public GameObject failPopUp;

	public GameObject playButton;

	/// <summary>
	/// Straight path sprite for a step of +1 or -1; SetPathForRemoval also copies its sprite to
	/// turn a corner back into a straight piece.
	/// </summary>
	public GameObject rowPrefab;

	/// <summary>
	/// Straight path sprite for a step of +5 or -5, used the same way as rowPrefab.
	/// </summary>
	public GameObject columnPrefab;

	public GameObject background;

	/// <summary>
	/// One of the four pop-up buttons; restart and next both disable all four before changing
	/// scene.
	/// </summary>
	public GameObject replayEndPopUp;

	public GameObject nextEndPopUp;

	public GameObject replayFailPopUp;

	public GameObject nextFailPopUp;

	private void Awake()
	{
		// A replay reuses the level stored by the previous run. A stored -1 means there is none,
		// so a fresh pick is made even when the replay flag is set.
		if (GameManager.instance.replayPathFinding && GameManager.instance.lastPathFindingLevel != -1)
		{
			randomLevel = GameManager.instance.lastPathFindingLevel;
		}
		else
		{
			// Random.Range with int bounds excludes the upper bound, giving 1 to 10. The loop
			// re-rolls until the result differs from the last level, so two fresh picks in a row
			// never repeat; with a stored -1 it never loops.
			randomLevel = Random.Range(1, 11);
			while (randomLevel == GameManager.instance.lastPathFindingLevel)
			{
				randomLevel = Random.Range(1, 11);
			}
			// Stored so ReplaceSameScene can bring the same layout back on the next load.
			GameManager.instance.lastPathFindingLevel = randomLevel;
		}
		// Each level child must hold the grid at child 0, the destinations under child 3 and the
		// robots under child 4, found there by the names used below.
		background.transform.GetChild(randomLevel).gameObject.SetActive(true);
		blueRobot = background.transform.GetChild(randomLevel).GetChild(4).Find("BlueRobot")
			.gameObject;
		redRobot = background.transform.GetChild(randomLevel).GetChild(4).Find("RedRobot")
			.gameObject;
		blueDestination = background.transform.GetChild(randomLevel).GetChild(3).Find("BlueDestination")
			.gameObject;
		redDestination = background.transform.GetChild(randomLevel).GetChild(3).Find("RedDestination")
			.gameObject;
		blocks = background.transform.GetChild(randomLevel).GetChild(0).gameObject;
	}

	private void Start()
	{
		// Cleared here, after Awake has read it, so only the load right after a replay reuses the
		// level.
		GameManager.instance.replayPathFinding = false;
		GameManager.instance.currentScene = GameUtils.FINDPATHSCENE_MODE;
		// Fresh path holders for each run. OnDisable nulls them again, so any callback that reads
		// them must run while this view is enabled.
		GameManager.instance.redPlayer = new Robots();
		GameManager.instance.bluePlayer = new Robots();
		timeCheck = false;
		updateCheck = false;
		blueBlocksIndex = 0;
		colliderCountBlue = 0;
		colliderCountRed = 0;
		redBlocksIndex = 0;
		timeCounterSeconds = 30;
		updateTimer = 0;
		// Delayed 0.1 s; SetViewContents starts the play button's pulse.
		Invoke("SetViewContents", 0.1f);
	}

	private void Update()
	{
		// Each branch shows the fail pop-up once and clears updateCheck so the same state does not
		// trigger it again on the next frame.
		if (updateCheck)
		{
			// Branch 1: one robot is inactive while the other's index has reached the end of its
			// path. The pop-up waits 2.5 s. Example: blue inactive and red at index 4 of a 4-cell
			// path.
			if ((!blueRobot.activeSelf && redBlocksIndex == GameManager.instance.redPlayer.GetRobotPath().Count) || (!redRobot.activeSelf && blueBlocksIndex == GameManager.instance.bluePlayer.GetRobotPath().Count))
			{
				// The 2.5 s delay lets the last queued 0.5 s move finish before the pop-up
				// appears.
				ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 2.5f);
				GameManager.instance.LogDebug("1");
				updateCheck = false;
			}
			else if ((!blueRobot.activeSelf && redRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name) || (!redRobot.activeSelf && blueRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name))
			{
				ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1f);
				GameManager.instance.LogDebug("2");
				updateCheck = false;
			}
			else if ((blueRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name && redBlocksIndex == GameManager.instance.redPlayer.GetRobotPath().Count) || (redRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name && blueBlocksIndex == GameManager.instance.bluePlayer.GetRobotPath().Count))
			{
				ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1f);
				GameManager.instance.LogDebug("3");
				updateCheck = false;
			}
		}
	}

	/// <summary>
	/// Clears the shared Robots objects and stops the current sound and both walking loops when the
	/// view goes away.
	/// </summary>
	private void OnDisable()
	{
		GameManager.instance.bluePlayer = null;
		GameManager.instance.redPlayer = null;
		SoundManager.instance.StopCurrentSound();
		SoundManager.instance.PlayRobotWalkBlueLoop(false);
		SoundManager.instance.PlayRobotWalkRedLoop(false);
	}

	private void FixedUpdate()
	{
		if (!timeCheck)
		{
			return;
		}
		// Counts fixed steps and takes one second off every 50 steps, since the counter runs 0 to
		// 49 and then resets. At Unity's default fixed step of 0.02 s, that is 1 s per displayed
		// second.
		if (updateTimer == 49)
		{
			// The decrement sits inside the concatenation, so the label shows the new value: 30
			// becomes 29 on the first tick.
			time.text = "Time : " + (timeCounterSeconds -= 1);
			// On timeout the start button is disabled so the robots can no longer be launched. The
			// pop-up's oncomplete, StopAnimations, then halts every tween in the scene.
			if (timeCounterSeconds <= 0)
			{
				startButton.GetComponent<Button>().enabled = false;
				time.text = "Time : 0";
				GameManager.instance.LogDebug("time finish");
				ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0f, "StopAnimations");
				timeCheck = false;
			}
			updateTimer = 0;
		}
		else
		{
			updateTimer++;
		}
	}

	private void SetViewContents()
	{
		// Ping-pong scale to 0.55 over 0.5 s with a bounce ease, repeating until the tween is
		// stopped.
		ScaleToFunction(playButton, 0.55f, 0.5f, iTween.EaseType.easeInBounce, iTween.LoopType.pingPong);
	}

	/// <summary>
	/// Wraps iTween.MoveTo in a Hashtable. Only x and y of the target's world position are passed,
	/// so z is left as it is. The oncomplete target is this GameObject, so onCompleteFunction must
	/// name a method on a component here; StartBlueRobot and StartRedRobot rely on this to call
	/// themselves after each step.
	/// </summary>
	private void MoveToFunction(GameObject moveObject, RectTransform endPoint, float time, iTween.EaseType easeType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("x", endPoint.position.x);
		hashtable.Add("y", endPoint.position.y);
		hashtable.Add("time", time);
		hashtable.Add("easetype", easeType);
		hashtable.Add("looptype", loopType);
		hashtable.Add("delay", delayTime);
		hashtable.Add("oncomplete", onCompleteFunction);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncompleteparams", parameter);
		iTween.MoveTo(moveObject, hashtable);
	}

	/// <summary>
	/// Same Hashtable pattern for a rotation about z to rotateFactor degrees, with no delay key.
	/// </summary>
	private void RotateToFunction(GameObject rotateObject, float rotateFactor, float time, iTween.EaseType easeType, iTween.LoopType loopType, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("z", rotateFactor);
		hashtable.Add("time", time);
		hashtable.Add("easetype", easeType);
		hashtable.Add("looptype", loopType);
		hashtable.Add("oncomplete", onCompleteFunction);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncompleteparams", parameter);
		iTween.RotateTo(rotateObject, hashtable);
	}

	/// <summary>
	/// Uniform scale to ScaleFactor on all three axes. The pop-ups in this class are shown by
	/// scaling them to 1 after delayTime seconds.
	/// </summary>
	private void ScaleToFunction(GameObject scaleObject, float ScaleFactor, float time, iTween.EaseType easeType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("scale", new Vector3(ScaleFactor, ScaleFactor, ScaleFactor));
		hashtable.Add("time", time);
		hashtable.Add("delay", delayTime);
		hashtable.Add("easetype", easeType);
		hashtable.Add("looptype", loopType);
		hashtable.Add("oncomplete", onCompleteFunction);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncompleteparams", parameter);
		iTween.ScaleTo(scaleObject, hashtable);
	}

	/// <summary>
	/// Quick jolt: shakes the position by 0.1 on each axis for 0.05 s, with no completion callback.
	/// </summary>
	private void ShakeFunction(GameObject shakeObject, float delayTime = 0f)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("amount", new Vector3(0.1f, 0.1f, 0.1f));
		hashtable.Add("time", 0.05f);
		hashtable.Add("delay", delayTime);
		hashtable.Add("easetype", iTween.EaseType.easeInCubic);
		iTween.ShakePosition(shakeObject, hashtable);
	}

	/// <summary>
	/// iTween.Stop() with no argument stops every tween in the scene, including the play-button
	/// pulse and any robot move still running.
	/// </summary>
	private void StopAnimations()
	{
		iTween.Stop();
	}

	/// <summary>
	/// Walks the blue robot one cell per call. Each move's oncomplete calls this method again, so
	/// one call from OnStartButtonClicked drives the whole path. Example: path [7, 12, 17] gives
	/// three 0.5 s moves, and the fourth call takes the else branch.
	/// </summary>
	private void StartBlueRobot()
	{
		List<int> robotPath = GameManager.instance.bluePlayer.GetRobotPath();
		if (blueBlocksIndex != robotPath.Count)
		{
			// Turns the robot toward the next cell using world positions. Same x with higher y
			// gives 0 degrees, lower y 180, same y with higher x -90, lower x 90. The tests use
			// exact float equality, so when neither axis matches the facing is left unchanged.
			if (blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.x == blueRobot.transform.position.x && blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.y > blueRobot.transform.position.y)
			{
				blueRobot.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			else if (blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.x == blueRobot.transform.position.x && blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.y < blueRobot.transform.position.y)
			{
				blueRobot.transform.eulerAngles = new Vector3(0f, 0f, 180f);
			}
			else if (blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.y == blueRobot.transform.position.y && blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.x > blueRobot.transform.position.x)
			{
				blueRobot.transform.eulerAngles = new Vector3(0f, 0f, -90f);
			}
			else if (blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.y == blueRobot.transform.position.y && blocks.transform.GetChild(robotPath[blueBlocksIndex]).transform.position.x < blueRobot.transform.position.x)
			{
				blueRobot.transform.eulerAngles = new Vector3(0f, 0f, 90f);
			}
			// The post-increment reads the current entry and then advances the index, so the check
			// above sees Count on the call after the last move.
			MoveToFunction(blueRobot, blocks.transform.GetChild(robotPath[blueBlocksIndex++]).GetComponent<RectTransform>(), 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0f, "StartBlueRobot");
		}
		else
		{
			// End of the path: stops the walk loop and enables the destination's collider. After
			// 0.1 s the destination is shaken and CheckActivity is scheduled.
			SoundManager.instance.PlayRobotWalkBlueLoop(false);
			blueDestination.GetComponent<BoxCollider2D>().enabled = true;
			Invoke("ShakeBlueDestination", 0.1f);
		}
	}

	/// <summary>
	/// Mirror of StartBlueRobot for red with redBlocksIndex. Both chains run side by side, each
	/// stepping on its own 0.5 s moves.
	/// </summary>
	private void StartRedRobot()
	{
		List<int> robotPath = GameManager.instance.redPlayer.GetRobotPath();
		if (redBlocksIndex != robotPath.Count)
		{
			if (blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.x == redRobot.transform.position.x && blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.y > redRobot.transform.position.y)
			{
				redRobot.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			else if (blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.x == redRobot.transform.position.x && blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.y < redRobot.transform.position.y)
			{
				redRobot.transform.eulerAngles = new Vector3(0f, 0f, 180f);
			}
			else if (blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.y == redRobot.transform.position.y && blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.x > redRobot.transform.position.x)
			{
				redRobot.transform.eulerAngles = new Vector3(0f, 0f, -90f);
			}
			else if (blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.y == redRobot.transform.position.y && blocks.transform.GetChild(robotPath[redBlocksIndex]).transform.position.x < redRobot.transform.position.x)
			{
				redRobot.transform.eulerAngles = new Vector3(0f, 0f, 90f);
			}
			MoveToFunction(redRobot, blocks.transform.GetChild(robotPath[redBlocksIndex++]).GetComponent<RectTransform>(), 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0f, "StartRedRobot");
		}
		else
		{
			SoundManager.instance.PlayRobotWalkRedLoop(false);
			redDestination.GetComponent<BoxCollider2D>().enabled = true;
			Invoke("ShakeRedDestination", 0.1f);
		}
	}

	/// <summary>
	/// Shakes the destination only when the blue robot is no longer active, then checks the outcome
	/// 1 s later. Both shake methods schedule CheckActivity, so it can run once for each robot.
	/// </summary>
	private void ShakeBlueDestination()
	{
		if (!blueRobot.activeSelf)
		{
			ShakeFunction(blueDestination);
		}
		Invoke("CheckActivity", 1f);
	}

	/// <summary>
	/// Mirror of ShakeBlueDestination for the red robot and destination.
	/// </summary>
	private void ShakeRedDestination()
	{
		if (!redRobot.activeSelf)
		{
			ShakeFunction(redDestination);
		}
		Invoke("CheckActivity", 1f);
	}

	private void CheckActivity()
	{
		// Win when both robots are inactive. The fail pop-up is hidden before the end pop-up
		// scales in, and miniGamePlayed is set to 2.
		if (!blueRobot.activeSelf && !redRobot.activeSelf)
		{
			failPopUp.SetActive(false);
			ScaleToFunction(endPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
			GameManager.instance.miniGamePlayed = 2;
			timeCheck = false;
		}
		else if (blueRobot.activeSelf && redRobot.activeSelf && blueRobot.transform.GetChild(2).GetComponent<Image>().sprite.name != crash.name && redRobot.transform.GetChild(2).GetComponent<Image>().sprite.name != crash.name && blueBlocksIndex == GameManager.instance.bluePlayer.GetRobotPath().Count && redBlocksIndex == GameManager.instance.redPlayer.GetRobotPath().Count)
		{
			// Fail when both robots are still active, neither shows the crash sprite, and both
			// have queued their whole paths. The pop-up waits 1 s.
			ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1f);
			timeCheck = false;
		}
	}

	/// <summary>
	/// Ends the blink started by BlinkLight by stopping the tweens on that one light object.
	/// </summary>
	private void StopBlinkLightBlue()
	{
		iTween.Stop(blueRobot.transform.GetChild(2).transform.GetChild(0).gameObject);
	}

	private void StopBlinkLightRed()
	{
		iTween.Stop(redRobot.transform.GetChild(2).transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Enables the BoxCollider2D of each grid neighbour of the robot's touch point that has no
	/// marker of the same colour, skipping cells without a collider. Example: touch point 12
	/// enables 17, 7, 13 and 11; touch point 25 enables only 20 and 26, because 30 is past the grid
	/// and 25 % 5 is 0. Red checks only for a red marker, so a blue path cell can be enabled for
	/// red, and the reverse.
	/// </summary>
	private void SetAdjacentPositionColliders(string id)
	{
		switch (id)
		{
		case "blueRobot":
			// Row steps need no wrap check: +5 must stay under 30 and -5 above -1.
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() + 5 < 30 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() - 5 > -1 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			// The `% 5 != 4` test keeps a right step from wrapping to the next row. For example,
			// from cell 9 it stops cell 10 being enabled. The last check does the same on the left
			// edge with `% 5 != 0`.
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() % 5 != 4 && GameManager.instance.bluePlayer.GetTouchPointPosition() + 1 < 30 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() % 5 != 0 && GameManager.instance.bluePlayer.GetTouchPointPosition() - 1 > -1 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			break;
		case "redRobot":
			if (GameManager.instance.redPlayer.GetTouchPointPosition() + 5 < 30 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() - 5 > -1 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() % 5 != 4 && GameManager.instance.redPlayer.GetTouchPointPosition() + 1 < 30 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() % 5 != 0 && GameManager.instance.redPlayer.GetTouchPointPosition() - 1 > -1 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			break;
		}
	}

	/// <summary>
	/// Same neighbour rule as SetAdjacentPositionColliders, plus the collider of the last touch
	/// position, so the cell the path just came from stays touchable.
	/// </summary>
	private void SetAdjacentPositionCollidersOfCreatePath(string id)
	{
		switch (id)
		{
		case "blueRobot":
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() + 5 < 30 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() - 5 > -1 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() % 5 != 4 && GameManager.instance.bluePlayer.GetTouchPointPosition() + 1 < 30 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() % 5 != 0 && GameManager.instance.bluePlayer.GetTouchPointPosition() - 1 > -1 && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).Find("blue") == null && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			// There is no marker check here: the previous cell is enabled even when it already
			// holds this colour's marker.
			if (blocks.transform.GetChild(GameManager.instance.bluePlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.bluePlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>().enabled = true;
			}
			break;
		case "redRobot":
			if (GameManager.instance.redPlayer.GetTouchPointPosition() + 5 < 30 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() - 5 > -1 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 5).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() % 5 != 4 && GameManager.instance.redPlayer.GetTouchPointPosition() + 1 < 30 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() + 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() % 5 != 0 && GameManager.instance.redPlayer.GetTouchPointPosition() - 1 > -1 && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).Find("red") == null && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition() - 1).GetComponent<BoxCollider2D>().enabled = true;
			}
			if (blocks.transform.GetChild(GameManager.instance.redPlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>() != null)
			{
				blocks.transform.GetChild(GameManager.instance.redPlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>().enabled = true;
			}
			break;
		}
	}

	/// <summary>
	/// Order matters. Neighbours are enabled from the touch point as it stands, and only then is
	/// RemoveRobotPath called; the count checks in RemoveBlocks read the path as that call leaves
	/// it.
	/// </summary>
	private void SetAdjacentPositionCollidersOfRemoveBlocks(string id)
	{
		switch (id)
		{
		case "blueRobot":
			SetAdjacentPositionCollidersOfCreatePath("blueRobot");
			GameManager.instance.bluePlayer.RemoveRobotPath();
			break;
		case "redRobot":
			SetAdjacentPositionCollidersOfCreatePath("redRobot");
			GameManager.instance.redPlayer.RemoveRobotPath();
			break;
		}
	}

	/// <summary>
	/// Turns block colliders off before CreatePath and RemoveBlocks enable the cells that should
	/// respond next. Blocks without a BoxCollider2D are skipped.
	/// </summary>
	private void SetAllCollidersOff(string id)
	{
		switch (id)
		{
		case "blueRobot":
			for (int j = 0; j < blocks.transform.childCount; j++)
			{
				if (j != GameManager.instance.bluePlayer.GetTouchPointPosition() || j != GameManager.instance.bluePlayer.GetLastTouchPosition())
				{
					BoxCollider2D blockCollider = blocks.transform.GetChild(j).GetComponent<BoxCollider2D>();
					if (blockCollider != null)
					{
						blockCollider.enabled = false;
					}
				}
			}
			break;
		case "redRobot":
			for (int i = 0; i < blocks.transform.childCount; i++)
			{
				if (i != GameManager.instance.redPlayer.GetTouchPointPosition() || i != GameManager.instance.redPlayer.GetLastTouchPosition())
				{
					BoxCollider2D blockCollider = blocks.transform.GetChild(i).GetComponent<BoxCollider2D>();
					if (blockCollider != null)
					{
						blockCollider.enabled = false;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Redraws the corners of one robot's path. pathBlocks holds the robot's own cell at index 0,
	/// followed by the path. Each inner cell gets a curve type from its two neighbours; straight
	/// cells keep type 0 and their sprite. The last cell is never curved, because it has no next
	/// cell.
	/// </summary>
	private void SetPath(string id)
	{
		switch (id)
		{
		case "blueRobot":
		{
			int[] pathBlocks = new int[GameManager.instance.bluePlayer.GetRobotPath().Count + 1];
			int[] curveTypes = new int[GameManager.instance.bluePlayer.GetRobotPath().Count + 1];
			// Finds the robot's cell by exact world-position match. If no block matches, index 0
			// stays at cell 0.
			for (int l = 0; l < blocks.transform.childCount; l++)
			{
				if (blocks.transform.GetChild(l).transform.position == blueRobot.transform.position)
				{
					pathBlocks[0] = l;
				}
			}
			GameManager.instance.bluePlayer.GetRobotPath().CopyTo(pathBlocks, 1);
			for (int m = 1; m < pathBlocks.Length - 1; m++)
			{
				// Each type is one unordered pair of neighbour offsets, so travel direction does
				// not matter: 1 joins +5 and +1, 2 joins +5 and -1, 3 joins -5 and +1, 4 joins -5
				// and -1. Example: robot at 12 and path [7, 8]; at m = 1, 12 - 7 = 5 and 7 - 8 =
				// -1, so cell 7 is type 1.
				if ((pathBlocks[m - 1] - pathBlocks[m] == 5 && pathBlocks[m] - pathBlocks[m + 1] == -1) || (pathBlocks[m - 1] - pathBlocks[m] == 1 && pathBlocks[m] - pathBlocks[m + 1] == -5))
				{
					curveTypes[m] = 1;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == 5 && pathBlocks[m] - pathBlocks[m + 1] == 1) || (pathBlocks[m - 1] - pathBlocks[m] == -1 && pathBlocks[m] - pathBlocks[m + 1] == -5))
				{
					curveTypes[m] = 2;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == -5 && pathBlocks[m] - pathBlocks[m + 1] == -1) || (pathBlocks[m - 1] - pathBlocks[m] == 1 && pathBlocks[m] - pathBlocks[m + 1] == 5))
				{
					curveTypes[m] = 3;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == -5 && pathBlocks[m] - pathBlocks[m + 1] == 1) || (pathBlocks[m - 1] - pathBlocks[m] == -1 && pathBlocks[m] - pathBlocks[m + 1] == 5))
				{
					curveTypes[m] = 4;
				}
			}
			// Starts at 1 because index 0 is the robot's own cell, which carries no marker. Every
			// curved cell must hold a child named blue, or Find returns null below.
			for (int n = 1; n < curveTypes.Length; n++)
			{
				if (curveTypes[n] != 0)
				{
					// SetNativeSize resizes the marker to the corner sprite, and the
					// curvedPositions offset then places it within the cell.
					blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<Image>().sprite = curvedPath[curveTypes[n] - 1];
					blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<Image>().SetNativeSize();
					if (curveTypes[n] == 1)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 2)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 3)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 4)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("blue").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
				}
			}
			break;
		}
		case "redRobot":
		{
			// Mirror of the blue case, using red markers and the red robot's cell; the curve type
			// table is the same.
			int[] pathBlocks = new int[GameManager.instance.redPlayer.GetRobotPath().Count + 1];
			int[] curveTypes = new int[GameManager.instance.redPlayer.GetRobotPath().Count + 1];
			for (int k = 0; k < blocks.transform.childCount; k++)
			{
				if (blocks.transform.GetChild(k).transform.position == redRobot.transform.position)
				{
					pathBlocks[0] = k;
				}
			}
			GameManager.instance.redPlayer.GetRobotPath().CopyTo(pathBlocks, 1);
			for (int m = 1; m < pathBlocks.Length - 1; m++)
			{
				if ((pathBlocks[m - 1] - pathBlocks[m] == 5 && pathBlocks[m] - pathBlocks[m + 1] == -1) || (pathBlocks[m - 1] - pathBlocks[m] == 1 && pathBlocks[m] - pathBlocks[m + 1] == -5))
				{
					curveTypes[m] = 1;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == 5 && pathBlocks[m] - pathBlocks[m + 1] == 1) || (pathBlocks[m - 1] - pathBlocks[m] == -1 && pathBlocks[m] - pathBlocks[m + 1] == -5))
				{
					curveTypes[m] = 2;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == -5 && pathBlocks[m] - pathBlocks[m + 1] == -1) || (pathBlocks[m - 1] - pathBlocks[m] == 1 && pathBlocks[m] - pathBlocks[m + 1] == 5))
				{
					curveTypes[m] = 3;
				}
				else if ((pathBlocks[m - 1] - pathBlocks[m] == -5 && pathBlocks[m] - pathBlocks[m + 1] == 1) || (pathBlocks[m - 1] - pathBlocks[m] == -1 && pathBlocks[m] - pathBlocks[m + 1] == 5))
				{
					curveTypes[m] = 4;
				}
			}
			for (int n = 1; n < curveTypes.Length; n++)
			{
				if (curveTypes[n] != 0)
				{
					blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<Image>().sprite = curvedPath[curveTypes[n] - 1];
					blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<Image>().SetNativeSize();
					if (curveTypes[n] == 1)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 2)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 3)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
					else if (curveTypes[n] == 4)
					{
						blocks.transform.GetChild(pathBlocks[n]).Find("red").gameObject.GetComponent<RectTransform>().localPosition = curvedPositions[curveTypes[n] - 1].GetComponent<RectTransform>().localPosition;
					}
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Undoes a corner on the cell that is last after a removal. It gets the column sprite for a
	/// step of +5 or -5 and the row sprite for +1 or -1, native size, and local position zero,
	/// which clears the curvedPositions offset. With one entry left, the step is measured from the
	/// robot's own cell, found by position. The path needs at least one entry, since Count - 1 is
	/// used as an index.
	/// </summary>
	private void SetPathForRemoval(string id)
	{
		switch (id)
		{
		case "blueRobot":
			if (GameManager.instance.bluePlayer.GetRobotPath().Count > 1)
			{
				int lastBlock = GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 1];
				int previousBlock = GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 2];
				// Example: path [7, 12] gives 12 - 7 = 5, so cell 12 gets the column sprite.
				if (lastBlock - previousBlock == 5 || lastBlock - previousBlock == -5)
				{
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().sprite = columnPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.transform.localPosition = Vector3.zero;
				}
				else if (lastBlock - previousBlock == 1 || lastBlock - previousBlock == -1)
				{
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().sprite = rowPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				int lastBlock = GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 1];
				// Stays 0 if no block matches the robot's position.
				int robotBlock = 0;
				for (int i = 0; i < blocks.transform.childCount; i++)
				{
					if (blocks.transform.GetChild(i).transform.position == blueRobot.transform.position)
					{
						robotBlock = i;
					}
				}
				if (lastBlock - robotBlock == 5 || lastBlock - robotBlock == -5)
				{
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().sprite = columnPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.transform.localPosition = Vector3.zero;
				}
				else if (lastBlock - robotBlock == 1 || lastBlock - robotBlock == -1)
				{
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().sprite = rowPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("blue").gameObject.transform.localPosition = Vector3.zero;
				}
			}
			break;
		case "redRobot":
			// Mirror of the blue case with red markers and the red robot's position.
			if (GameManager.instance.redPlayer.GetRobotPath().Count > 1)
			{
				int lastBlock = GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 1];
				int previousBlock = GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 2];
				if (lastBlock - previousBlock == 5 || lastBlock - previousBlock == -5)
				{
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().sprite = columnPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.transform.localPosition = Vector3.zero;
				}
				else if (lastBlock - previousBlock == 1 || lastBlock - previousBlock == -1)
				{
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().sprite = rowPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				int lastBlock = GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 1];
				int robotBlock = 0;
				for (int i = 0; i < blocks.transform.childCount; i++)
				{
					if (blocks.transform.GetChild(i).transform.position == redRobot.transform.position)
					{
						robotBlock = i;
					}
				}
				if (lastBlock - robotBlock == 5 || lastBlock - robotBlock == -5)
				{
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().sprite = columnPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.transform.localPosition = Vector3.zero;
				}
				else if (lastBlock - robotBlock == 1 || lastBlock - robotBlock == -1)
				{
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().sprite = rowPrefab.GetComponent<Image>().sprite;
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.GetComponent<Image>().SetNativeSize();
					blocks.transform.GetChild(lastBlock).Find("red").gameObject.transform.localPosition = Vector3.zero;
				}
			}
			break;
		}
	}

	private void ReplaceSceneNextButton()
	{
		// Scheduled 1 s after OnNextButtonClicked.
		NavigationManager.instance.ReplaceScene(GameScene.WORLDTOUR);
	}

	private void ReplaceSameScene()
	{
		// Read by Awake on the reload to reuse lastPathFindingLevel; Start clears it again.
		GameManager.instance.replayPathFinding = true;
		NavigationManager.instance.ReplaceScene(GameScene.FINDPATH);
	}

	/// <summary>
	/// Adds one marker for the cell just touched, using the touch point and last touch position
	/// kept in that colour's Robots object. It then redraws the corners and opens the next cells:
	/// just the previous cell when a destination was reached, otherwise the neighbours plus the
	/// previous cell.
	/// </summary>
	public void CreatePath(string id)
	{
		SoundManager.instance.PlayPathSound();
		switch (id)
		{
		case "blueRobot":
			// Here the robot's own collider is on when the path has exactly one entry and off
			// otherwise.
			if (GameManager.instance.bluePlayer.GetRobotPath().Count == 1)
			{
				blueRobot.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				blueRobot.GetComponent<BoxCollider2D>().enabled = false;
			}
			// A difference of +1 or -1 adds a row piece and +5 or -5 a column piece; any other
			// difference adds no marker.
			if (GameManager.instance.bluePlayer.GetTouchPointPosition() - GameManager.instance.bluePlayer.GetLastTouchPosition() == 1 || GameManager.instance.bluePlayer.GetTouchPointPosition() - GameManager.instance.bluePlayer.GetLastTouchPosition() == -1)
			{
				// Instantiated with worldPositionStays false, so the piece takes the cell's local
				// space. The name blue is what every Find in this class looks for,
				// SetAsLastSibling draws it above the cell's other children, and alpha 0.5 leaves
				// the cell showing through.
				GameObject rowPath = Instantiate(rowPrefab, blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform, false);
				rowPath.GetComponent<Image>().color = new Color(0.19607843f, 0.19607843f, 0.98039216f, 0.5f);
				rowPath.name = "blue";
				rowPath.transform.SetAsLastSibling();
			}
			else if (GameManager.instance.bluePlayer.GetTouchPointPosition() - GameManager.instance.bluePlayer.GetLastTouchPosition() == 5 || GameManager.instance.bluePlayer.GetTouchPointPosition() - GameManager.instance.bluePlayer.GetLastTouchPosition() == -5)
			{
				GameObject columnPath = Instantiate(columnPrefab, blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform, false);
				columnPath.GetComponent<Image>().color = new Color(0.19607843f, 0.19607843f, 0.98039216f, 0.5f);
				columnPath.name = "blue";
				columnPath.transform.SetAsLastSibling();
			}
			SetAllCollidersOff("blueRobot");
			SetPath("blueRobot");
			// On either destination, blue or red, the path stops growing. Only the previous cell
			// is re-enabled, and only if it already has a blue marker.
			if (blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform.position == blueDestination.transform.position || blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform.position == redDestination.transform.position)
			{
				if (blocks.transform.GetChild(GameManager.instance.bluePlayer.GetLastTouchPosition()).Find("blue") != null)
				{
					blocks.transform.GetChild(GameManager.instance.bluePlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>().enabled = true;
				}
			}
			else
			{
				SetAdjacentPositionCollidersOfCreatePath("blueRobot");
			}
			break;
		// Mirror of the blue case with red markers; the destination test also accepts both
		// destinations.
		case "redRobot":
			if (GameManager.instance.redPlayer.GetRobotPath().Count == 1)
			{
				redRobot.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				redRobot.GetComponent<BoxCollider2D>().enabled = false;
			}
			if (GameManager.instance.redPlayer.GetTouchPointPosition() - GameManager.instance.redPlayer.GetLastTouchPosition() == 1 || GameManager.instance.redPlayer.GetTouchPointPosition() - GameManager.instance.redPlayer.GetLastTouchPosition() == -1)
			{
				GameObject rowPath = Instantiate(rowPrefab, blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform, false);
				rowPath.GetComponent<Image>().color = new Color(0.98039216f, 0.09803922f, 0.09803922f, 0.5f);
				rowPath.name = "red";
				rowPath.transform.SetAsLastSibling();
			}
			else if (GameManager.instance.redPlayer.GetTouchPointPosition() - GameManager.instance.redPlayer.GetLastTouchPosition() == 5 || GameManager.instance.redPlayer.GetTouchPointPosition() - GameManager.instance.redPlayer.GetLastTouchPosition() == -5)
			{
				GameObject columnPath = Instantiate(columnPrefab, blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform, false);
				columnPath.GetComponent<Image>().color = new Color(0.98039216f, 0.09803922f, 0.09803922f, 0.5f);
				columnPath.name = "red";
				columnPath.transform.SetAsLastSibling();
			}
			SetAllCollidersOff("redRobot");
			SetPath("redRobot");
			if (blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform.position == redDestination.transform.position || blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform.position == blueDestination.transform.position)
			{
				if (blocks.transform.GetChild(GameManager.instance.redPlayer.GetLastTouchPosition()).Find("red") != null)
				{
					blocks.transform.GetChild(GameManager.instance.redPlayer.GetLastTouchPosition()).GetComponent<BoxCollider2D>().enabled = true;
				}
			}
			else
			{
				SetAdjacentPositionCollidersOfCreatePath("redRobot");
			}
			break;
		}
	}

	/// <summary>
	/// Clears a whole path. It destroys every marker of that colour, turns off all block colliders,
	/// re-enables the touch point cell, calls RemoveRobotPath once per entry, and re-seeds the drag
	/// through OnBeginDragRobot.
	/// </summary>
	public void DisableCollidersAndPath(string id)
	{
		switch (id)
		{
		case "blueRobot":
		{
			for (int k = 0; k < blocks.transform.childCount; k++)
			{
				if (blocks.transform.GetChild(k).Find("blue"))
				{
					Destroy(blocks.transform.GetChild(k).transform.Find("blue").gameObject);
				}
			}
			for (int j = 0; j < blocks.transform.childCount; j++)
			{
				BoxCollider2D blockCollider = blocks.transform.GetChild(j).GetComponent<BoxCollider2D>();
				if (blockCollider != null)
				{
					blockCollider.enabled = false;
				}
			}
			BoxCollider2D touchCollider = blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).GetComponent<BoxCollider2D>();
			if (touchCollider != null)
			{
				touchCollider.enabled = true;
			}
			// Count is read once before the loop, since each RemoveRobotPath call can change it;
			// the loop runs exactly the original number of times.
			int pathLength = GameManager.instance.bluePlayer.GetRobotPath().Count;
			int removed = 0;
			while (removed < pathLength)
			{
				GameManager.instance.bluePlayer.RemoveRobotPath();
				removed++;
			}
			// If the path is now empty, OnBeginDragRobot takes its last branch and resets the
			// touch point to the robot's cell.
			OnBeginDragRobot("blueRobot");
			break;
		}
		case "redRobot":
		{
			for (int i = 0; i < blocks.transform.childCount; i++)
			{
				if (blocks.transform.GetChild(i).Find("red"))
				{
					Destroy(blocks.transform.GetChild(i).transform.Find("red").gameObject);
				}
			}
			for (int j = 0; j < blocks.transform.childCount; j++)
			{
				BoxCollider2D blockCollider = blocks.transform.GetChild(j).GetComponent<BoxCollider2D>();
				if (blockCollider != null)
				{
					blockCollider.enabled = false;
				}
			}
			BoxCollider2D touchCollider = blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).GetComponent<BoxCollider2D>();
			if (touchCollider != null)
			{
				touchCollider.enabled = true;
			}
			int pathLength = GameManager.instance.redPlayer.GetRobotPath().Count;
			int removed = 0;
			while (removed < pathLength)
			{
				GameManager.instance.redPlayer.RemoveRobotPath();
				removed++;
			}
			OnBeginDragRobot("redRobot");
			break;
		}
		}
	}

	/// <summary>
	/// Prepares a drag. With two or more entries it re-enables the second-to-last cell and re-sorts
	/// the markers; with one entry it only re-sorts; with none it sets the touch point to the
	/// robot's cell by position. It then opens the neighbours unless the touch point is on a
	/// destination.
	/// </summary>
	public void OnBeginDragRobot(string id)
	{
		switch (id)
		{
		case "blueRobot":
			if (GameManager.instance.bluePlayer.GetRobotPath().Count > 1)
			{
				BoxCollider2D previousCollider = blocks.transform.GetChild(GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 2]).GetComponent<BoxCollider2D>();
				if (previousCollider != null)
				{
					previousCollider.enabled = true;
				}
				for (int j = 0; j < blocks.transform.childCount; j++)
				{
					if (blocks.transform.GetChild(j).Find("blue") != null)
					{
						// Each marker is moved to last sibling, and its Canvas overrideSorting is
						// switched off and then on, ending on.
						blocks.transform.GetChild(j).Find("blue").gameObject.transform.SetAsLastSibling();
						blocks.transform.GetChild(j).Find("blue").gameObject.GetComponent<Canvas>().overrideSorting = false;
						blocks.transform.GetChild(j).Find("blue").gameObject.GetComponent<Canvas>().overrideSorting = true;
					}
				}
			}
			else if (GameManager.instance.bluePlayer.GetRobotPath().Count == 1)
			{
				for (int k = 0; k < blocks.transform.childCount; k++)
				{
					if (blocks.transform.GetChild(k).Find("blue") != null)
					{
						blocks.transform.GetChild(k).Find("blue").gameObject.transform.SetAsLastSibling();
						blocks.transform.GetChild(k).Find("blue").gameObject.GetComponent<Canvas>().overrideSorting = false;
						blocks.transform.GetChild(k).Find("blue").gameObject.GetComponent<Canvas>().overrideSorting = true;
					}
				}
			}
			else
			{
				for (int l = 0; l < blocks.transform.childCount; l++)
				{
					if (blocks.transform.GetChild(l).transform.position == blueRobot.transform.position)
					{
						GameManager.instance.bluePlayer.SetTouchPointPosition(l);
					}
				}
			}
			// A path that has reached either destination gets no new neighbours.
			if (blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform.position != blueDestination.transform.position && blocks.transform.GetChild(GameManager.instance.bluePlayer.GetTouchPointPosition()).transform.position != redDestination.transform.position)
			{
				SetAdjacentPositionColliders("blueRobot");
			}
			break;
		case "redRobot":
			if (GameManager.instance.redPlayer.GetRobotPath().Count > 1)
			{
				BoxCollider2D previousCollider = blocks.transform.GetChild(GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 2]).GetComponent<BoxCollider2D>();
				if (previousCollider != null)
				{
					previousCollider.enabled = true;
				}
				for (int n = 0; n < blocks.transform.childCount; n++)
				{
					if (blocks.transform.GetChild(n).Find("red") != null)
					{
						blocks.transform.GetChild(n).Find("red").gameObject.transform.SetAsLastSibling();
						blocks.transform.GetChild(n).Find("red").gameObject.GetComponent<Canvas>().overrideSorting = false;
						blocks.transform.GetChild(n).Find("red").gameObject.GetComponent<Canvas>().overrideSorting = true;
					}
				}
			}
			else if (GameManager.instance.redPlayer.GetRobotPath().Count == 1)
			{
				for (int k = 0; k < blocks.transform.childCount; k++)
				{
					if (blocks.transform.GetChild(k).Find("red") != null)
					{
						blocks.transform.GetChild(k).Find("red").gameObject.transform.SetAsLastSibling();
						blocks.transform.GetChild(k).Find("red").gameObject.GetComponent<Canvas>().overrideSorting = false;
						blocks.transform.GetChild(k).Find("red").gameObject.GetComponent<Canvas>().overrideSorting = true;
					}
				}
			}
			else
			{
				// Red mirror of the empty-path case: the touch point becomes the cell under the
				// red robot.
				for (int m = 0; m < blocks.transform.childCount; m++)
				{
					if (blocks.transform.GetChild(m).transform.position == redRobot.transform.position)
					{
						GameManager.instance.redPlayer.SetTouchPointPosition(m);
					}
				}
			}
			if (blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform.position != redDestination.transform.position && blocks.transform.GetChild(GameManager.instance.redPlayer.GetTouchPointPosition()).transform.position != blueDestination.transform.position)
			{
				SetAdjacentPositionColliders("redRobot");
			}
			break;
		}
	}

	/// <summary>
	/// Runs when a drag ends. It turns off every block collider, then moves the robot's fourth
	/// child onto the last path cell, or back to the robot's local origin if the path is empty.
	/// </summary>
	public void OnEndDragOfRobot(string id)
	{
		for (int i = 0; i < blocks.transform.childCount; i++)
		{
			BoxCollider2D blockCollider = blocks.transform.GetChild(i).GetComponent<BoxCollider2D>();
			if (blockCollider != null)
			{
				blockCollider.enabled = false;
			}
		}
		switch (id)
		{
		case "blueRobot":
			if (GameManager.instance.bluePlayer.GetRobotPath().Count > 0)
			{
				blueRobot.transform.GetChild(3).transform.position = blocks.transform.GetChild(GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 1]).transform.position;
			}
			else
			{
				blueRobot.transform.GetChild(3).transform.localPosition = Vector3.zero;
			}
			break;
		case "redRobot":
			if (GameManager.instance.redPlayer.GetRobotPath().Count > 0)
			{
				redRobot.transform.GetChild(3).transform.position = blocks.transform.GetChild(GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 1]).transform.position;
			}
			else
			{
				redRobot.transform.GetChild(3).transform.localPosition = Vector3.zero;
			}
			break;
		}
	}

	/// <summary>
	/// Steps a path back by one cell. It destroys the marker at the last touch position, resets
	/// colliders, calls RemoveRobotPath through SetAdjacentPositionCollidersOfRemoveBlocks, and
	/// turns the new end back into a straight piece.
	/// </summary>
	public void RemoveBlocks(string id)
	{
		switch (id)
		{
		case "blueRobot":
			// Expects a blue marker on the last touch cell; Find returns null if there is none.
			Destroy(blocks.transform.GetChild(GameManager.instance.bluePlayer.GetLastTouchPosition()).transform.Find("blue").gameObject);
			SetAllCollidersOff("blueRobot");
			SetAdjacentPositionCollidersOfRemoveBlocks("blueRobot");
			if (GameManager.instance.bluePlayer.GetRobotPath().Count > 1)
			{
				BoxCollider2D previousCollider = blocks.transform.GetChild(GameManager.instance.bluePlayer.GetRobotPath()[GameManager.instance.bluePlayer.GetRobotPath().Count - 2]).GetComponent<BoxCollider2D>();
				if (previousCollider != null)
				{
					previousCollider.enabled = true;
				}
			}
			if (GameManager.instance.bluePlayer.GetRobotPath().Count == 1)
			{
				blueRobot.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				blueRobot.GetComponent<BoxCollider2D>().enabled = false;
			}
			// Runs last so it reads the path as RemoveRobotPath left it.
			SetPathForRemoval("blueRobot");
			break;
		case "redRobot":
			Destroy(blocks.transform.GetChild(GameManager.instance.redPlayer.GetLastTouchPosition()).transform.Find("red").gameObject);
			SetAllCollidersOff("redRobot");
			SetAdjacentPositionCollidersOfRemoveBlocks("redRobot");
			if (GameManager.instance.redPlayer.GetRobotPath().Count > 1)
			{
				BoxCollider2D previousCollider = blocks.transform.GetChild(GameManager.instance.redPlayer.GetRobotPath()[GameManager.instance.redPlayer.GetRobotPath().Count - 2]).GetComponent<BoxCollider2D>();
				if (previousCollider != null)
				{
					previousCollider.enabled = true;
				}
			}
			if (GameManager.instance.redPlayer.GetRobotPath().Count == 1)
			{
				redRobot.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				redRobot.GetComponent<BoxCollider2D>().enabled = false;
			}
			SetPathForRemoval("redRobot");
			break;
		}
	}

	/// <summary>
	/// Flashes the robot's light with a ping-pong scale to 0 every 0.05 s. StopBlinkLightBlue or
	/// StopBlinkLightRed stops it 0.5 s later, after about ten half-cycles.
	/// </summary>
	public void BlinkLight(string id)
	{
		SoundManager.instance.PlayElectricSound();
		switch (id)
		{
		case "blueRobot":
			ScaleToFunction(blueRobot.transform.GetChild(2).transform.GetChild(0).gameObject, 0f, 0.05f, iTween.EaseType.linear, iTween.LoopType.pingPong);
			Invoke("StopBlinkLightBlue", 0.5f);
			break;
		case "redRobot":
			ScaleToFunction(redRobot.transform.GetChild(2).transform.GetChild(0).gameObject, 0f, 0.05f, iTween.EaseType.linear, iTween.LoopType.pingPong);
			Invoke("StopBlinkLightRed", 0.5f);
			break;
		}
	}

	/// <summary>
	/// Runs only when both paths have at least one entry. It stops the countdown, arms Update's
	/// fail checks, enables ApplicatorListener and both robot colliders, and disables the start
	/// button and the colliders on each robot's fourth child. Both walks are launched 0.2 s later.
	/// </summary>
	public void OnStartButtonClicked()
	{
		if (GameManager.instance.bluePlayer.GetRobotPath().Count > 0 && GameManager.instance.redPlayer.GetRobotPath().Count > 0)
		{
			SoundManager.instance.PlayButtonClickSound();
			timeCheck = false;
			updateCheck = true;
			SoundManager.instance.PlayRobotWalkBlueLoop(true);
			SoundManager.instance.PlayRobotWalkRedLoop(true);
			blueRobot.GetComponent<ApplicatorListener>().enabled = true;
			redRobot.GetComponent<ApplicatorListener>().enabled = true;
			blueRobot.GetComponent<BoxCollider2D>().enabled = true;
			redRobot.GetComponent<BoxCollider2D>().enabled = true;
			startButton.GetComponent<Button>().enabled = false;
			blueRobot.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
			redRobot.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
			Invoke("StartBlueRobot", 0.2f);
			Invoke("StartRedRobot", 0.2f);
		}
	}

	/// <summary>
	/// Hides the help image and starts the 30-second countdown.
	/// </summary>
	public void OnPlayButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		helpImage.SetActive(false);
		timeCheck = true;
	}

	/// <summary>
	/// Marks one robot as crashed by giving its third child the crash sprite and hiding that
	/// child's first child. This sprite is the state that Update and CheckActivity read by name.
	/// </summary>
	public void DestroyRobot(string id)
	{
		switch (id)
		{
		case "blueRobot":
			SoundManager.instance.PlayRobotWalkBlueLoop(false);
			SoundManager.instance.PlayCarCrashSound();
			// Scale is set to zero and back to one within the same call, so the robot ends at
			// scale one.
			blueRobot.transform.localScale = Vector3.zero;
			blueRobot.transform.GetChild(2).GetComponent<Image>().sprite = crash;
			blueRobot.transform.GetChild(2).GetComponent<Image>().SetNativeSize();
			blueRobot.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
			blueRobot.transform.localScale = Vector3.one;
			break;
		case "redRobot":
			SoundManager.instance.PlayRobotWalkRedLoop(false);
			SoundManager.instance.PlayCarCrashSound();
			redRobot.transform.localScale = Vector3.zero;
			redRobot.transform.GetChild(2).GetComponent<Image>().sprite = crash;
			redRobot.transform.GetChild(2).GetComponent<Image>().SetNativeSize();
			redRobot.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
			redRobot.transform.localScale = Vector3.one;
			break;
		}
		// Checked after either crash, so the fail pop-up appears when the second robot crashes,
		// 1.5 s later.
		if (blueRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name && redRobot.transform.GetChild(2).GetComponent<Image>().sprite.name == crash.name)
		{
			ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1.5f);
			timeCheck = false;
		}
	}

	/// <summary>
	/// Crashes both at once: the blue robot gets the crash sprite, the red one is deactivated, and
	/// the fail pop-up scales in after 1.5 s.
	/// </summary>
	public void DestroyRobots()
	{
		SoundManager.instance.PlayRobotWalkBlueLoop(false);
		SoundManager.instance.PlayRobotWalkRedLoop(false);
		SoundManager.instance.PlayCarCrashSound();
		blueRobot.transform.localScale = Vector3.zero;
		blueRobot.transform.GetChild(2).GetComponent<Image>().sprite = crash;
		blueRobot.transform.GetChild(2).GetComponent<Image>().SetNativeSize();
		blueRobot.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		blueRobot.transform.localScale = Vector3.one;
		redRobot.SetActive(false);
		ScaleToFunction(failPopUp, 1f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1.5f);
		timeCheck = false;
	}

	/// <summary>
	/// Disables all four pop-up buttons so no second choice can be made during the 1 s before
	/// ReplaceSameScene reloads this scene.
	/// </summary>
	public void OnRestartButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		replayEndPopUp.GetComponent<Button>().enabled = false;
		replayFailPopUp.GetComponent<Button>().enabled = false;
		nextEndPopUp.GetComponent<Button>().enabled = false;
		nextFailPopUp.GetComponent<Button>().enabled = false;
		Invoke("ReplaceSameScene", 1f);
	}

	/// <summary>
	/// Same lock-out as the restart button, then returns to the world tour scene 1 s later.
	/// </summary>
	public void OnNextButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		nextEndPopUp.GetComponent<Button>().enabled = false;
		nextFailPopUp.GetComponent<Button>().enabled = false;
		replayEndPopUp.GetComponent<Button>().enabled = false;
		replayFailPopUp.GetComponent<Button>().enabled = false;
		Invoke("ReplaceSceneNextButton", 1f);
	}
}
