/*
 * Plays the mini game where items pop up in nine bins, with a seeded random state so the pop-ups
 * repeat from run to run. Item returns the first child of a bin when its tag matches and its
 * button is enabled. Coins and Seconds parse the number after the colon in their labels. TapWhile
 * keeps tapping matching items until its condition fails or the clock hits zero. The facts check
 * germ scoring, time bonuses, the 100-coin win line and a bomb that ends the game.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HitItTests
{
	/// <summary>A popped-up item of one of the kinds whose button still answers, or null.</summary>
	static GameObject Item(params string[] tags)
	{
		Transform background = Play.Find("HitIt/Background").transform;
		for (int bin = 0; bin < 9; bin++) {
			Transform first = background.GetChild(bin).GetChild(0);
			if (tags.Contains(first.tag) && first.GetComponent<Button>().enabled) {
				return first.gameObject;
			}
		}
		return null;
	}

	static int Coins()
	{
		return int.Parse(Play.Find("HitIt/Coins").GetComponent<Text>().text.Split(':')[1]);
	}

	static int Seconds()
	{
		return int.Parse(Play.Find("HitIt/Time").GetComponent<Text>().text.Split(':')[1]);
	}

	static void StartGame(int seed)
	{
		Play.Start();
		// The seed is set after Play.Start and before the screen opens, so each fact sees the same
		// sequence of pop-ups.
		UnityEngine.Random.InitState(seed);
		Play.Open(GameScene.HITIT);
		Engine.Wait(0.3f);
		Assert.NotEqual(Vector3.one, Play.Find("HitIt/Help/Play").transform.localScale);
		Assert.True(Play.Tap("HitIt/Help/Play"));
		Assert.False(Play.Find("HitIt/Help").activeSelf);
	}

	/// <summary>Taps items of the kinds while the clock runs, until the test says stop.</summary>
	static void TapWhile(Func<bool> going, params string[] tags)
	{
		while (going() && Seconds() != 0) {
			GameObject item = Item(tags);
			if (item != null) {
				Engine.Tap(item);
				// Right after a tap the item's button is off, so Item will not return it again;
				// the 0.6 s wait spaces the taps out.
				Assert.False(item.GetComponent<Button>().enabled);
				Engine.Wait(0.6f);
			}
			Engine.Frame();
		}
	}

	[Fact]
	public void HittingGermsAndCoinsWinsTheGame()
	{
		StartGame(1);
		Engine.Wait(1f);
		Assert.NotNull(Item("Germ", "Coin", "Time", "Bomb"));
		GameObject germ;
		while ((germ = Item("Germ")) == null) {
			Engine.Frame();
		}
		Engine.Tap(germ);
		Engine.Wait(0.2f);
		// One germ is worth 20 coins: five reach the 100 needed to win, and two give the 40 the
		// next fact expects.
		Assert.Equal(20, Coins());
		Assert.Equal(1, Play.Count("sound: batHit"));
		int before = Seconds();
		TapWhile(() => Play.Count("sound: time") == 0, "Time");
		Engine.Wait(1f);
		// The clock must read three or four seconds more than before the time item was tapped,
		// after the taps and the one-second wait.
		Assert.InRange(Seconds(), before + 3, before + 4);
		TapWhile(() => true, "Germ", "Coin");
		Engine.Wait(0.6f);

		Assert.True(Coins() >= 100);
		Assert.Equal(Vector3.one, Play.Find("HitIt/EndPopUp").transform.localScale);
		Assert.Equal(2, GameManager.instance.miniGamePlayed);
		Engine.Wait(2f);
		Assert.Null(Item("Germ", "Coin", "Time", "Bomb"));
		Assert.True(Play.Tap("HitIt/EndPopUp/Next"));
		Assert.False(Play.Find("HitIt/FailPopUp/Replay").GetComponent<Button>().enabled);
		Engine.Wait(1f);
		Assert.Equal(GameScene.WORLDTOUR, Play.Top());
		Assert.True(Play.Find("WorldTour/CandyParticles").activeSelf);
	}

	[Fact]
	public void AGermScoresEvenWhenTheNextTapStopsTheBat()
	{
		StartGame(4);
		Transform background = Play.Find("HitIt/Background").transform;
		while (Enumerable.Range(0, 9).Count(bin => background.GetChild(bin).GetChild(0).tag == "Germ") < 2) {
			Assert.NotEqual(0, Seconds());
			Engine.Frame();
		}
		Engine.Tap(Item("Germ"));
		// The second germ is tapped only one frame after the first, and both still have to score.
		Engine.Frame();
		Engine.Tap(Item("Germ"));
		Engine.Wait(0.5f);
		Assert.Equal(40, Coins());
	}

	[Fact]
	public void AHundredCoinsWinAndEightyFail()
	{
		// 80 runs first and must fail; 100 runs second, so the Replay tap below acts on the won
		// game's EndPopUp.
		foreach (int target in new[] { 80, 100 }) {
			StartGame(2);
			TapWhile(() => Coins() < target, "Germ");
			Assert.Equal(target, Coins());
			Engine.Wait(61f);
			bool won = target >= 100;
			Assert.Equal(won ? Vector3.one : Vector3.zero, Play.Find("HitIt/EndPopUp").transform.localScale);
			Assert.Equal(won ? Vector3.zero : Vector3.one, Play.Find("HitIt/FailPopUp").transform.localScale);
			Assert.Equal(won ? 2 : 0, GameManager.instance.miniGamePlayed);
		}
		Assert.True(Play.Tap("HitIt/EndPopUp/Replay"));
		Engine.Wait(1f);
		Assert.Equal(2, Play.Count("screen: HitIt"));
	}

	[Fact]
	public void ABombBelowZeroEndsTheGameOnce()
	{
		StartGame(3);
		// Coins are brought to 100 and the clock to 15 s or less before a bomb is tapped. The
		// clock must then drop to zero within 1.1 s and stay there, with the win sound heard once.
		TapWhile(() => Coins() < 100, "Germ", "Coin");
		while (Seconds() > 15) {
			Engine.Frame();
		}
		TapWhile(() => Play.Count("sound: bomb") == 0, "Bomb");
		Assert.Equal(1, Play.Count("sound: bomb"));
		Engine.Wait(1.1f);
		Assert.Equal(0, Seconds());
		Engine.Wait(5f);

		Assert.Equal(0, Seconds());
		Assert.Equal(1, Play.Count("sound: greatJob"));
		Assert.Null(Item("Germ", "Coin", "Time", "Bomb"));
	}
}
