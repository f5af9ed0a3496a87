/*
 * Checks the world tour screen. The facts reach it from level 6 with the chosen character's hair
 * and cycle backdrops and effects. They also cover the photo-mode buttons, the delayed mini game
 * launch, unlocks after a won mini game, and the half-second spacing of effects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTourTests
{
	[Fact]
	public void TheWorldTourShowsBackdropsPhotoAndReplay()
	{
		Play.Start("UnlockedCharacters=2", "UnlockedLevelsCharacter2=6");
		Play.Tap("MainMenu/Play");
		Engine.Wait(1.5f);
		Play.Tap("CharacterSelection/Characters/Character2");
		Engine.Wait(3.5f);
		Play.Tap("LevelSelection/Levels/Level6");
		Engine.Wait(7.5f);

		Assert.Equal(GameScene.WORLDTOUR, Play.Top());
		Assert.Equal("hair2", Play.Sprite("WorldTour/Hair"));
		Assert.True(Play.Tap("WorldTour/Splash/Next"));
		Assert.False(Play.Find("WorldTour/Splash").activeSelf);
		Assert.True(Play.Tap("WorldTour/PopUp/Ok"));
		Assert.False(Play.Find("WorldTour/PopUp").activeSelf);
		for (int shown = 4; shown <= 12; shown++) {
			Play.Tap("WorldTour/BackdropButton");
			// Each tap moves the backdrop one on, wrapping from background11 to background1.
			Assert.Equal("background" + (shown == 12 ? 1 : shown), Play.Sprite("WorldTour/Background"));
			Engine.Wait(0.5f);
		}
		Assert.Equal(Play.Find("WorldTour/Background").transform.position, Play.Find("WorldTour/Effect").transform.position);
		Assert.Equal(2, Play.Count("sound: amazing"));

		Play.Tap("WorldTour/CameraButton");
		Assert.True(Play.Find("WorldTour/Frame").activeSelf);
		Assert.False(Play.Find("WorldTour/BackdropButton").activeSelf);
		Assert.False(Play.Find("WorldTour/CameraButton").activeSelf);
		Assert.True(Play.Find("WorldTour/RateUsButton").activeSelf);
		Assert.True(Play.Tap("WorldTour/MoreFunButton"));
		Assert.Equal(1, Play.Count("url: https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.True(Play.Tap("WorldTour/ReplayButton"));
		// A second Replay tap right after the first no longer answers.
		Assert.False(Play.Tap("WorldTour/ReplayButton"));
		Engine.Wait(1f);
		Assert.Equal(GameScene.CHARACTERSELECTION, Play.Top());
	}

	[Fact]
	public void MiniGameButtonsOpenTheirGameASecondLater()
	{
		Play.Start();
		GameScene[] games = { GameScene.FINDPATH, GameScene.WIRES, GameScene.HITIT, GameScene.DIFFERENCE };
		for (int id = 1; id <= 4; id++) {
			Play.Open(GameScene.WORLDTOUR);
			Assert.True(Play.Tap("WorldTour/MiniGames/MiniGame" + id));
			for (int other = 1; other <= 4; other++) {
				// A tap on one mini game button turns all four off, and the game opens between 0.9
				// s and 1.0 s later with miniGamePlayed at 1.
				Assert.False(Play.Find("WorldTour/MiniGames/MiniGame" + other).GetComponent<Button>().enabled);
			}
			Engine.Wait(0.9f);
			Assert.Equal(GameScene.WORLDTOUR, Play.Top());
			Engine.Wait(0.1f);
			Assert.Equal(games[id - 1], Play.Top());
			Assert.Equal(1, GameManager.instance.miniGamePlayed);
		}
	}

	[Fact]
	public void AWinUnlocksByTheTableAndAsksForAnAd()
	{
		// (character, its levels, characters) before the win, then after it.
		int[,] table = {
			{ 0, 6, 1, 7, 2 }, { 0, 5, 2, 5, 2 }, { 1, 6, 2, 7, 3 }, { 1, 6, 3, 7, 3 }, { 2, 6, 3, 7, 4 }, { 2, 7, 2, 7, 2 } };
		// Row { 1, 6, 2, 7, 3 } has character 2 at level 6 with two characters unlocked, and the
		// win raises it to 7 levels and 3 characters; { 0, 5, 2, 5, 2 } and { 2, 7, 2, 7, 2 }
		// change nothing.
		for (int row = 0; row < table.GetLength(0); row++) {
			string levels = "UnlockedLevelsCharacter" + (table[row, 0] + 1);
			Play.Start("UnlockedCharacters=" + table[row, 2], levels + "=" + table[row, 1]);
			GameManager.instance.characterSelected = table[row, 0];
			// miniGamePlayed at 2 is what the mini game tests show a win leaves, so opening the
			// world tour applies that win.
			GameManager.instance.miniGamePlayed = 2;
			Play.Open(GameScene.WORLDTOUR);
			Engine.Wait(0.2f);

			Assert.Equal(table[row, 3], PlayerPrefs.GetInt(levels));
			Assert.Equal(table[row, 4], PlayerPrefs.GetInt("UnlockedCharacters"));
			Assert.True(Play.Find("WorldTour/CandyParticles").activeSelf);
			Assert.False(Play.Find("WorldTour/Splash").activeSelf);
			Assert.False(Play.Find("WorldTour/MiniGames").activeSelf);
			Assert.Equal(1, Play.Count("ad: Chartboost interstitial at Mid"));
		}
	}

	[Fact]
	public void EffectsComeAtMostOncePerHalfSecond()
	{
		Play.Start();
		Play.Open(GameScene.WORLDTOUR);
		Play.Tap("WorldTour/BackdropButton");
		Engine.Wait(0.4f);
		Play.Tap("WorldTour/BackdropButton");
		// The second tap, 0.4 s after the first, still moves the backdrop to background5 but plays
		// no new sound; a tap 0.5 s after the first does.
		Assert.Equal("background5", Play.Sprite("WorldTour/Background"));
		Assert.Equal(1, Play.Count("sound: amazing"));
		Assert.Equal(0, Play.Count("sound: awesome"));
		Engine.Wait(0.1f);
		Play.Tap("WorldTour/BackdropButton");
		Assert.Equal(1, Play.Count("sound: awesome"));
	}
}
