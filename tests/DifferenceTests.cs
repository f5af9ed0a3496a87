/*
 * Drives the find-the-odd-item mini game. Shown finds the set whose first child is at full scale
 * and the child whose sprite name starts with "odd". Pick taps that child or its neighbour, then
 * checks for the tick or the cross. StartGame opens the screen and closes help. The facts cover
 * score steps of ten, the win and fail popups once the clock runs out, replay, and sets that
 * differ from one pick to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DifferenceTests
{
	/// <summary>The set on screen, and the child holding the odd item in it.</summary>
	static (int set, int odd) Shown()
	{
		for (int set = 1; set <= 3; set++) {
			Transform items = Play.Find("Difference/Set" + set).transform;
			if (items.GetChild(0).localScale == Vector3.one) {
				for (int i = 0; i < items.childCount; i++) {
					if (items.GetChild(i).GetComponent<Image>().sprite.name.StartsWith("odd")) {
						return (set, i);
					}
				}
			}
		}
		// (0, -1) means no set was at full scale, so Pick would ask for Set0 and Play.Find would
		// fail the test.
		return (0, -1);
	}

	static int Score()
	{
		return int.Parse(Play.Find("Difference/Score").GetComponent<Text>().text);
	}

	static void Pick(bool right)
	{
		var (set, odd) = Shown();
		// A wrong pick taps the next child, wrapping within four: with the odd child at index 3,
		// (3 + 1) % 4 = 0, so Item1 is tapped, since the +1 turns the child index into the
		// one-based name.
		Assert.True(Play.Tap("Difference/Set" + set + "/Item" + ((right ? odd : (odd + 1) % 4) + 1)));
		Engine.Wait(0.3f);
		Assert.Equal(Vector3.one, Play.Find(right ? "Difference/Tick" : "Difference/Cross").transform.localScale);
		Engine.Wait(1.1f);
	}

	static void StartGame()
	{
		Play.Start();
		Play.Open(GameScene.DIFFERENCE);
		Engine.Wait(0.2f);
		Assert.True(Play.Tap("Difference/Help/Play"));
		Assert.False(Play.Find("Difference/Help").activeSelf);
		Engine.Wait(0.3f);
	}

	[Fact]
	public void FiveRightPicksWinTheGame()
	{
		StartGame();
		for (int pick = 1; pick <= 5; pick++) {
			Pick(true);
			Assert.Equal(10 * pick, Score());
		}
		Engine.Wait(45f);

		Assert.Equal("0", Play.Find("Difference/Time").GetComponent<Text>().text);
		Assert.Equal(Vector3.one, Play.Find("Difference/EndPopUp").transform.localScale);
		Assert.Equal(2, GameManager.instance.miniGamePlayed);
		Assert.True(Play.Tap("Difference/EndPopUp/Next"));
		Assert.False(Play.Find("Difference/FailPopUp/Replay").GetComponent<Button>().enabled);
		Engine.Wait(1f);
		Assert.Equal(GameScene.WORLDTOUR, Play.Top());
	}

	[Fact]
	public void TheScoreNeverGoesBelowZeroAndFewerThanFiftyFails()
	{
		StartGame();
		Pick(false);
		Assert.Equal(0, Score());
		Pick(true);
		Pick(false);
		Assert.Equal(0, Score());
		Engine.Wait(45f);

		Assert.Equal(Vector3.one, Play.Find("Difference/FailPopUp").transform.localScale);
		Assert.Equal(Vector3.zero, Play.Find("Difference/EndPopUp").transform.localScale);
		Assert.True(Play.Tap("Difference/FailPopUp/Replay"));
		Engine.Wait(1f);
		Assert.Equal(2, Play.Count("screen: Difference"));
	}

	[Fact]
	public void TheSameSetNeverComesTwiceInARow()
	{
		StartGame();
		var sets = new List<int> { Shown().set };
		for (int pick = 0; pick < 12; pick++) {
			Pick(pick % 2 == 0);
			sets.Add(Shown().set);
		}
		for (int i = 1; i < sets.Count; i++) {
			Assert.NotEqual(sets[i - 1], sets[i]);
		}
	}
}
