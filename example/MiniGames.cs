// The host's part: the mini game screens of the scene (see Scene.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static GameObject FindPath()
	{
		return Screen<Canvas>("FindPath", GameScene.FINDPATH).gameObject;
	}

	static GameObject Wires()
	{
		return Screen<Canvas>("Wires", GameScene.WIRES).gameObject;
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
