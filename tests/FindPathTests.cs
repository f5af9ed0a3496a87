/*
 * Exercises the mini game where two robots follow paths dragged over a grid five cells wide. Lead
 * turns cell numbers into screen points. OpenLevel and LevelShown report which background child is
 * active. StartGame opens a level past its help screen. The facts cover a winning run that unlocks
 * progress, a crash when paths meet, the clock running out, stepping a path back, the sprite
 * picked at each turn, and level picks that avoid repeats except on replay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FindPathTests
{
	const string Level = "FindPath/Background/Level/";

	/// <summary>Drags a robot's handle over the cells, one frame each.</summary>
	static void Lead(string robot, params int[] cells)
	{
		// Cell c lies at column c % 5 and row c / 5, with points 100 apart starting at (100, 100);
		// cell 14 becomes (100 + 100 * 4, 100 + 100 * 2) = (500, 300).
		Play.Drag(Level + "Robots/" + robot + "/Handle", 0f, cells.SelectMany(c => new float[] { 100 + 100 * (c % 5), 100 + 100 * (c / 5) }).ToArray());
	}

	static int OpenLevel()
	{
		Play.Open(GameScene.FINDPATH);
		return LevelShown();
	}

	static int LevelShown()
	{
		Transform background = Play.Find("FindPath/Background").transform;
		// Single fails the test unless exactly one of the first eleven children is active, so its
		// index is the level number.
		return Enumerable.Range(0, 11).Single(i => background.GetChild(i).gameObject.activeSelf);
	}

	static void StartGame()
	{
		Play.Start();
		OpenLevel();
		Assert.True(Play.Tap("FindPath/Help/Play"));
		Assert.False(Play.Find("FindPath/Help").activeSelf);
	}

	[Fact]
	public void BothRobotsReachTheirDestinationsAndWin()
	{
		Play.Start("UnlockedCharacters=1", "UnlockedLevelsCharacter1=6");
		Play.Open(GameScene.WORLDTOUR);
		// Setting the last level to 10 lets the assert below show that the level picked on entry
		// differs from it.
		GameManager.instance.lastPathFindingLevel = 10;
		Play.Tap("WorldTour/MiniGames/MiniGame1");
		Engine.Wait(1f);
		Assert.Equal(GameScene.FINDPATH, Play.Top());
		Assert.NotEqual(10, LevelShown());
		Play.Tap("FindPath/Help/Play");
		Engine.Wait(1.1f);
		Assert.Equal("Time : 29", Play.Find("FindPath/Time").GetComponent<Text>().text);

		Lead("BlueRobot", 0, 1, 2, 3, 4, 9, 14);
		// Cell 0, under the robot, is not in the recorded path; only the cells dragged onto after
		// it are.
		Assert.Equal(new[] { 1, 2, 3, 4, 9, 14 }, GameManager.instance.bluePlayer.GetRobotPath());
		Assert.Equal("row", Play.Sprite(Level + "Grid/Cell2/blue"));
		Assert.Equal("column", Play.Sprite(Level + "Grid/Cell9/blue"));
		Lead("RedRobot", 25, 26, 27, 28, 29, 24, 19);
		Assert.Equal(2, Play.Count("sound: electricity"));
		Assert.True(Play.Tap("FindPath/Start"));
		Engine.Wait(5f);

		Assert.False(Play.Find(Level + "Robots").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Play.Find(Level + "Robots").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(Vector3.one, Play.Find("FindPath/EndPopUp").transform.localScale);
		Assert.Equal(2, GameManager.instance.miniGamePlayed);
		Assert.True(Play.Tap("FindPath/EndPopUp/Next"));
		Engine.Wait(1f);
		Assert.Equal(GameScene.WORLDTOUR, Play.Top());
		Assert.Equal(7, PlayerPrefs.GetInt("UnlockedLevelsCharacter1"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedCharacters"));
	}

	[Fact]
	public void PathsThatMeetCrashTheRobots()
	{
		StartGame();
		// They meet head-on on row 4; the rest of blue's path would take it on to its destination.
		Lead("BlueRobot", 0, 5, 10, 15, 20, 21, 22, 23, 18, 13, 14);
		Lead("RedRobot", 25, 26, 27, 28, 29, 24, 23, 22);
		Play.Tap("FindPath/Start");
		Engine.Wait(8f);

		Assert.Equal("crash", Play.Sprite(Level + "Robots/BlueRobot/Body"));
		Assert.True(Play.Find(Level + "Robots/BlueRobot").activeSelf);
		// Blue stays visible at y = 500, which is row 4 by Lead's mapping (100 + 100 * 4), where
		// both paths run.
		Assert.Equal(500f, Play.Find(Level + "Robots/BlueRobot").transform.position.y);
		Assert.False(Play.Find(Level + "Robots/RedRobot").activeSelf);
		Assert.Equal(1, Play.Count("sound: carCrashSound"));
		Assert.Equal(Vector3.one, Play.Find("FindPath/FailPopUp").transform.localScale);
		Assert.Equal(Vector3.zero, Play.Find("FindPath/EndPopUp").transform.localScale);
		Assert.Equal(0, GameManager.instance.miniGamePlayed);
	}

	[Fact]
	public void NoStartBeforeTheClockEndsFails()
	{
		StartGame();
		Lead("BlueRobot", 0, 1);
		Engine.Wait(29.9f);
		Assert.Equal("Time : 1", Play.Find("FindPath/Time").GetComponent<Text>().text);
		Engine.Wait(1.1f);

		Assert.Equal("Time : 0", Play.Find("FindPath/Time").GetComponent<Text>().text);
		// Once the clock reads zero, tapping Start reports false and the fail popup is up.
		Assert.False(Play.Tap("FindPath/Start"));
		Assert.Equal(Vector3.one, Play.Find("FindPath/FailPopUp").transform.localScale);
	}

	[Fact]
	public void DraggingBackStepsBackAndOntoTheRobotClears()
	{
		StartGame();
		Lead("BlueRobot", 0, 1, 2, 7, 2);
		Engine.Frame();
		// Dragging 2, 7 and back to 2 drops cell 7 and its sprite, and the handle sits on the cell
		// it returned to.
		Assert.Equal(new[] { 1, 2 }, GameManager.instance.bluePlayer.GetRobotPath());
		Assert.Null(Engine.Find(Level + "Grid/Cell7/blue"));
		Assert.Equal(Play.Find(Level + "Grid/Cell2").transform.position, Play.Find(Level + "Robots/BlueRobot/Handle").transform.position);

		Lead("BlueRobot", 2, 1, 0);
		Engine.Frame();
		// Dragging back onto cell 0, the robot's own cell, empties the path and puts the handle
		// back on the robot.
		Assert.Empty(GameManager.instance.bluePlayer.GetRobotPath());
		Assert.Null(Engine.Find(Level + "Grid/Cell1/blue"));
		Assert.Null(Engine.Find(Level + "Grid/Cell2/blue"));
		Assert.Equal(Play.Find(Level + "Robots/BlueRobot").transform.position, Play.Find(Level + "Robots/BlueRobot/Handle").transform.position);
	}

	[Fact]
	public void EachTurnTakesItsCurve()
	{
		StartGame();
		// Right then up (2), up then right (3), right then down (4), down then right (1).
		Lead("BlueRobot", 0, 1, 6, 7, 8, 3, 4);
		Assert.Equal("curve2", Play.Sprite(Level + "Grid/Cell1/blue"));
		Assert.Equal("curve3", Play.Sprite(Level + "Grid/Cell6/blue"));
		Assert.Equal("row", Play.Sprite(Level + "Grid/Cell7/blue"));
		Assert.Equal("curve4", Play.Sprite(Level + "Grid/Cell8/blue"));
		Assert.Equal("curve1", Play.Sprite(Level + "Grid/Cell3/blue"));
		Assert.Equal("row", Play.Sprite(Level + "Grid/Cell4/blue"));
		// The curve sprite is also moved to the local position of the matching CurvePositions
		// child.
		Assert.Equal(Play.Find("FindPath/CurvePositions/Curve1").transform.localPosition, Play.Find(Level + "Grid/Cell3/blue").transform.localPosition);
	}

	[Fact]
	public void TheLevelNeverRepeatsButOnReplay()
	{
		Play.Start();
		int last = OpenLevel();
		// Twenty entries without replay each pick a level from 1 to 10 that differs from the one
		// before; replay then reopens the last one.
		for (int round = 0; round < 20; round++) {
			int level = OpenLevel();
			Assert.InRange(level, 1, 10);
			Assert.NotEqual(last, level);
			last = level;
		}
		Assert.True(Play.Tap("FindPath/FailPopUp/Replay"));
		Engine.Wait(1f);
		Assert.Equal(last, LevelShown());
	}
}
