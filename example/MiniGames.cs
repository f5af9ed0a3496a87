// The host's part: the mini game screens of the scene (see Scene.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Ten levels of one layout under Background (child 0 is never chosen): 30 cells in rows of 5
	/// at child 0, the destinations at child 3 and the robots at child 4. Cell i stands at
	/// (100 + 100 * (i % 5), 100 + 100 * (i / 5)); cell 12 is a wall. The blue robot stands on
	/// cell 0 with its destination on cell 14, the red one on cell 25 with its destination on 19.
	/// </summary>
	static GameObject FindPath()
	{
		FindPathMiniGameView view = Screen<FindPathMiniGameView>("FindPath", GameScene.FINDPATH);
		GameObject screen = view.gameObject;
		view.background = Node(screen, "Background");
		for (int level = 0; level <= 10; level++) {
			GameObject holder = Node(view.background, "Level", 0, 0, false);
			GameObject grid = Node(holder, "Grid");
			for (int cell = 0; cell < 30; cell++) {
				GameObject block = Picture(grid, "Cell" + cell, 100 + 100 * (cell % 5), 100 + 100 * (cell / 5)).gameObject;
				if (cell != 12) {
					Box(block, 90, 90, false);
				}
			}
			Node(holder, "Floor");
			Node(holder, "Decor");
			GameObject destinations = Node(holder, "Destinations");
			Box(Picture(destinations, "BlueDestination", 500, 300).gameObject, 50, 50, false);
			Box(Picture(destinations, "RedDestination", 500, 400).gameObject, 50, 50, false);
			GameObject robots = Node(holder, "Robots");
			Robot(robots, "BlueRobot", "blueRobot", 100, 100);
			Robot(robots, "RedRobot", "redRobot", 100, 600);
		}
		view.rowPrefab = PathPiece("row");
		view.columnPrefab = PathPiece("column");
		view.curvedPath = new List<Sprite>();
		view.curvedPositions = new List<RectTransform>();
		GameObject curves = Node(screen, "CurvePositions");
		for (int i = 1; i <= 4; i++) {
			view.curvedPath.Add(new Sprite { name = "curve" + i });
			view.curvedPositions.Add(Point(curves, "Curve" + i, 10 * i, -10 * i));
		}
		view.crash = new Sprite { name = "crash" };
		view.time = Label(screen, "Time", "Time : 30");
		view.startButton = Press(screen, "Start", view, "OnStartButtonClicked", null, 900, 100);
		view.endPopUp = PopUp(view, "EndPopUp", "OnRestartButtonClicked", "OnNextButtonClicked", out view.replayEndPopUp, out view.nextEndPopUp);
		view.failPopUp = PopUp(view, "FailPopUp", "OnRestartButtonClicked", "OnNextButtonClicked", out view.replayFailPopUp, out view.nextFailPopUp);
		view.helpImage = Picture(screen, "Help").gameObject;
		view.playButton = Press(view.helpImage, "Play", view, "OnPlayButtonClicked");
		return screen;
	}

	/// <summary>A robot: its image at child 2 with the light, its drag handle at child 3.</summary>
	static void Robot(GameObject parent, string name, string id, float x, float y)
	{
		GameObject robot = Node(parent, name, x, y);
		robot.AddComponent<ApplicatorListener>().id = id;
		robot.GetComponent<ApplicatorListener>().enabled = false;
		Box(robot, 50, 50, false);
		Node(robot, "Wheels");
		Node(robot, "Shadow");
		Picture(Picture(robot, "Body").gameObject, "Light");
		GameObject handle = Picture(robot, "Handle").gameObject;
		handle.AddComponent<ApplicatorListener>().id = id;
		Box(handle, 10, 10);
	}

	static GameObject PathPiece(string name)
	{
		GameObject piece = Picture(null, name).gameObject;
		piece.AddComponent<Canvas>();
		return Engine.Prefab(piece);
	}

	/// <summary>
	/// Nine half wires on the left, each with a loose end at child 0, and their sockets on the
	/// right in another order; a wire and its socket carry the same number in their names. The
	/// hint hand points from wire 1's end to socket 1; the great-job banner slides in from the right.
	/// </summary>
	static GameObject Wires()
	{
		WireMatchMiniGameView view = Screen<WireMatchMiniGameView>("Wires", GameScene.WIRES);
		GameObject screen = view.gameObject;
		view.halfWires = new List<GameObject>();
		view.fullWires = new List<GameObject>();
		GameObject sockets = Node(screen, "Sockets");
		for (int i = 1; i <= 9; i++) {
			GameObject wire = Picture(screen, "Wire" + i, 100, 100 * i).gameObject;
			GameObject end = Picture(wire, "End", 100, 0).gameObject;
			end.AddComponent<ApplicatorListener>();
			Box(end, 20, 20);
			view.halfWires.Add(wire);
			view.fullWires.Add(Picture(screen, "FullWire" + i, 450, 100 * i, false).gameObject);
			Box(Picture(sockets, "Socket" + i, 800, 100 * (10 - i)).gameObject, 60, 60);
		}
		view.batteryPoints = Node(screen, "Battery", 1000, 500);
		for (int i = 0; i < 9; i++) {
			GameObject point = Picture(view.batteryPoints, "Point" + i, 0, 40 * i, false).gameObject;
			if (i == 3) {
				Picture(point, "Empty");
			}
		}
		view.percentage = Label(screen, "Percentage", "0%").gameObject;
		view.greatPostion = Point(screen, "GreatPosition", 500, 400);
		view.greatJob = Picture(screen, "GreatJob", 1500, 500).gameObject;
		view.replay = Press(view.greatJob, "Replay", view, "OnReplaytButtonClick", null, -100, -100);
		view.next = Press(view.greatJob, "Next", view, "OnNextButtonClicked", null, 100, -100);
		view.transparentBackground = Picture(screen, "TransparentBackground", 0, 0, false).gameObject;
		view.handPoint = Point(screen, "HandPoint", 800, 900);
		view.hand = Picture(screen, "Hand", 200, 100, false).gameObject;
		view.helpImage = Picture(screen, "Help").gameObject;
		view.playButton = Press(view.helpImage, "Play", view, "OnPlayButtonClicked");
		return screen;
	}

	static GameObject HitIt()
	{
		HitMiniGameView view = Screen<HitMiniGameView>("HitIt", GameScene.HITIT);
		GameObject screen = view.gameObject;
		view.background = Picture(screen, "Background", 500, 500).gameObject;
		view.bins = new List<GameObject>();
		for (int i = 1; i <= 9; i++) {
			GameObject bin = Node(view.background, i.ToString(), 300 * ((i - 1) % 3) - 300, 300 * ((i - 1) / 3) - 300);
			Node(bin, "Exit", 0, -50);
			Node(bin, "Start", 0, 50);
			Node(bin, "BatPoint", 60, 60);
			view.bins.Add(bin);
		}
		// The item templates live inside the screen, under a hidden holder, so each item's button
		// reaches the running screen's view with the item itself.
		GameObject templates = Node(screen, "Items", 0, 0, false);
		view.itemPrefabs = new List<GameObject>();
		foreach (string tag in new[] { "Germ", "Germ", "Germ", "Germ", "Coin", "Coin", "Time", "Bomb" }) {
			GameObject item = Picture(templates, tag).gameObject;
			item.tag = tag;
			item.AddComponent<Button>().onClick.AddCall(view, "OnItemClicked", item);
			view.itemPrefabs.Add(item);
		}
		view.gamePoints = new List<Sprite>();
		foreach (string name in new[] { "plus20", "minus20", "plus50", "plus5" }) {
			view.gamePoints.Add(new Sprite { name = name });
		}
		view.gamePoint = Picture(screen, "GamePoint", 0, 0, false).gameObject;
		Node(view.gamePoint, "Up", 0, 80);
		view.bat = Picture(screen, "Bat", 0, 0, false).gameObject;
		view.coins = Label(screen, "Coins", "Coins : 0");
		view.time = Label(screen, "Time", "Time : 60");
		view.endPopUp = PopUp(view, "EndPopUp", "OnReplayButtonClicked", "OnNextButtonClicked", out view.replayEndPopUp, out view.nextEndPopUp);
		view.failPopUp = PopUp(view, "FailPopUp", "OnReplayButtonClicked", "OnNextButtonClicked", out view.replayFailPopUp, out view.nextFailPopUp);
		view.helpImage = Picture(screen, "Help").gameObject;
		view.playButton = Press(view.helpImage, "Play", view, "OnStartButtonClicked");
		return screen;
	}

	static GameObject Difference()
	{
		FindDifferenceMiniGame view = Screen<FindDifferenceMiniGame>("Difference", GameScene.DIFFERENCE);
		GameObject screen = view.gameObject;
		view.sets = new List<GameObject>();
		for (int s = 1; s <= 3; s++) {
			GameObject set = Node(screen, "Set" + s, 500, 500);
			for (int i = 0; i < 4; i++) {
				Press(set, "Item" + (i + 1), view, "OnItemClicked", i, 200 * i - 300, 0).transform.localScale = Vector3.zero;
			}
			view.sets.Add(set);
		}
		view.itemsList1 = new List<Sprite>();
		view.itemsList2 = new List<Sprite>();
		for (int i = 1; i <= 3; i++) {
			view.itemsList1.Add(new Sprite { name = "odd" + i });
			view.itemsList2.Add(new Sprite { name = "same" + i });
		}
		view.tick = Picture(screen, "Tick").gameObject;
		view.tick.transform.localScale = Vector3.zero;
		view.cross = Picture(screen, "Cross").gameObject;
		view.cross.transform.localScale = Vector3.zero;
		view.time = Label(screen, "Time", "45");
		view.coins = Label(screen, "Score", "0");
		view.endPopUp = PopUp(view, "EndPopUp", "OnReplayButtonClicked", "OnNextButtonClicked", out view.replayEndPopUp, out view.nextEndPopUp);
		view.failPopUp = PopUp(view, "FailPopUp", "OnReplayButtonClicked", "OnNextButtonClicked", out view.replayFailPopUp, out view.nextFailPopUp);
		view.helpImage = Picture(screen, "Help").gameObject;
		view.play = Press(view.helpImage, "Play", view, "OnPlayButtonClicked");
		return screen;
	}

	/// <summary>A popup that scales in from nothing, with its replay and next buttons.</summary>
	static GameObject PopUp(Component view, string name, string replay, string next, out GameObject replayButton, out GameObject nextButton)
	{
		GameObject popUp = Picture(view.gameObject, name, 500, 500).gameObject;
		popUp.transform.localScale = Vector3.zero;
		replayButton = Press(popUp, "Replay", view, replay, null, -100, -100);
		nextButton = Press(popUp, "Next", view, next, null, 100, -100);
		return popUp;
	}

	static Text Label(GameObject parent, string name, string text)
	{
		Text label = Node(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}
}
