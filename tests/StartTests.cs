/*
 * Covers start-up and navigation. A single GameManager survives. The main menu opens character
 * selection, and the back key sends each screen to its parent. Character and level selection
 * follow saved unlocks, and ad requests are logged at start and after each show. Play.Top reads
 * the screen on top of the navigation stack, and Play.Count counts lines the game writes to the
 * engine's output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheManagersWakeOnceAndPlayOpensCharacterSelection()
	{
		Play.Start();
		GameManager game = GameManager.instance;
		// A second GameManager added after start must be destroyed within a frame, leaving the
		// first as the instance; Unity's == reports a destroyed object as null, so Assert.True is
		// used and not Assert.Null.
		GameManager copy = new GameObject("GameManager").AddComponent<GameManager>();
		Engine.Frame();

		Assert.True(copy == null);
		Assert.Same(game, GameManager.instance);
		Assert.Equal(1, Play.Count("screen: MainMenu"));
		Assert.True(Play.Tap("MainMenu/Play"));
		Assert.Equal(1, Play.Count("sound: buttonClick"));
		Assert.Equal(GameScene.CHARACTERSELECTION, Play.Top());
		Assert.Null(Engine.Find("MainMenu"));
	}

	[Fact]
	public void TheBackKeyOpensEachScreensParent()
	{
		Play.Start();
		var parents = new[] {
			(GameScene.CHARACTERSELECTION, GameScene.MAINMENU), (GameScene.LEVELSELECTION, GameScene.CHARACTERSELECTION),
			(GameScene.MOMMYCARE, GameScene.LEVELSELECTION), (GameScene.MOMMYCHECKUP, GameScene.LEVELSELECTION),
			(GameScene.SURGERY, GameScene.LEVELSELECTION), (GameScene.BABYCARE, GameScene.LEVELSELECTION),
			(GameScene.BABYDRESSUP, GameScene.LEVELSELECTION), (GameScene.WORLDTOUR, GameScene.LEVELSELECTION) };
		foreach (var (scene, parent) in parents) {
			Play.Open(scene);
			Engine.PressKey(KeyCode.Escape);
			Assert.True(parent == Play.Top(), scene + " went to " + Play.Top());
		}
		foreach (GameScene miniGame in new[] { GameScene.FINDPATH, GameScene.WIRES, GameScene.HITIT, GameScene.DIFFERENCE }) {
			Play.Open(miniGame);
			// miniGamePlayed is reset before each back press, so the assert shows that leaving a
			// mini game by the back key sets it to 1.
			GameManager.instance.miniGamePlayed = 0;
			Engine.PressKey(KeyCode.Escape);
			Assert.Equal(GameScene.WORLDTOUR, Play.Top());
			Assert.Equal(1, GameManager.instance.miniGamePlayed);
		}
	}

	[Fact]
	public void TheBackKeyIsIgnoredWhilePausedAndOnTheMainMenu()
	{
		Play.Start();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal(GameScene.MAINMENU, Play.Top());
		// On the main menu the stack holds a single scene, and the back key leaves it there.
		Assert.Single(NavigationManager.instance.navigationStack);

		Play.Open(GameScene.LEVELSELECTION);
		GameManager.instance.isGamePaused = true;
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal(GameScene.LEVELSELECTION, Play.Top());
	}

	[Fact]
	public void CharacterSelectionUnlocksSparklesAndOpensTheLevelMap()
	{
		Play.Start("UnlockedCharacters=2");
		Play.Tap("MainMenu/Play");
		Engine.Wait(1.5f);

		Assert.False(Play.Find("CharacterSelection/WhiteScreen").activeSelf);
		Transform characters = Play.Find("CharacterSelection/Characters").transform;
		Button[] buttons = Enumerable.Range(0, 3).Select(i => characters.GetChild(i).GetComponent<Button>()).ToArray();
		// With two characters unlocked, the first two buttons answer and only the third shows its
		// child; the sparkle sits on the second button.
		Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.enabled));
		Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.transform.GetChild(0).gameObject.activeSelf));
		Assert.Equal(buttons[1].transform.position, Play.Find("sparkle(Clone)").transform.position);

		Assert.False(Play.Tap("CharacterSelection/Characters/Character3"));
		Assert.True(Play.Tap("CharacterSelection/Characters/Character2"));
		Assert.All(buttons, b => Assert.False(b.enabled));
		// characterSelected is zero-based, so Character2 sets it to 1.
		Assert.Equal(1, GameManager.instance.characterSelected);
		Engine.Wait(1.9f);
		// The switch to the level map comes between 1.9 s and 2.0 s after the tap.
		Assert.Equal(GameScene.CHARACTERSELECTION, Play.Top());
		Engine.Wait(0.1f);
		Assert.Equal(GameScene.LEVELSELECTION, Play.Top());
	}

	[Fact]
	public void TheLevelMapIntroducesTheCoupleAndWalksToTheLevel()
	{
		Play.Start("UnlockedCharacters=3", "UnlockedLevelsCharacter3=1");
		Play.Tap("MainMenu/Play");
		Engine.Wait(1.5f);
		Play.Tap("CharacterSelection/Characters/Character3");
		Engine.Wait(2.3f);

		Assert.Equal(1, Play.Count("ad: Chartboost interstitial at Main"));
		Assert.Equal("character3", Play.Find("LevelSelection/Character").GetComponent<Image>().sprite.name);
		Assert.Equal("couple3", Play.Find("LevelSelection/Couple").GetComponent<Image>().sprite.name);
		Engine.Wait(2.5f);
		Assert.False(Play.Find("LevelSelection/WhiteScreen").activeSelf);
		Assert.Equal(new Vector3(200, 300, 0), Play.Find("LevelSelection/Couple").transform.position);
		Assert.False(Play.Find("LevelSelection/Character").activeSelf);
		// Right after the intro, Level1 does not answer and the character is hidden; 3.5 s later
		// the character shows again.
		Assert.False(Play.Tap("LevelSelection/Levels/Level1"));
		Engine.Wait(3.5f);
		Assert.True(Play.Find("LevelSelection/Character").activeSelf);

		// With three levels saved as unlocked, the reopened map enables Level3 but not Level4.
		PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 3);
		Assert.True(Play.Tap("LevelSelection/Levels/Level1"));
		Play.Open(GameScene.LEVELSELECTION);
		Engine.Wait(1.5f);
		Assert.Equal(1, Play.Count("ad: Chartboost interstitial at Mid"));
		Assert.True(Play.Find("LevelSelection/Levels/Level3").GetComponent<Button>().enabled);
		Assert.False(Play.Find("LevelSelection/Levels/Level4").GetComponent<Button>().enabled);
		Assert.True(Play.Tap("LevelSelection/Levels/Level3"));
		Engine.Wait(1.1f);
		Assert.InRange(Play.Find("LevelSelection/Character").transform.position.x, 100f, 200f);
		Engine.Wait(2.5f);
		Assert.Equal(Play.Find("LevelSelection/Path/Point4").transform.position, Play.Find("LevelSelection/Character").transform.position);
		// Choosing level 3 walks the character to Point4 and records 4 as the third character's
		// map position; the surgery screen follows 0.5 s later.
		Assert.Equal(4, GameManager.instance.levelSelectionPosition3);
		Assert.Equal(2, Play.Count("sound: sparkle"));
		Engine.Wait(0.5f);
		Assert.Equal(GameScene.SURGERY, Play.Top());
	}

	[Fact]
	public void AdMobRequestsAtStartAndReloadsAfterEachClose()
	{
		Play.Start();
		// At start, one banner, one interstitial request and one rewarded video request are
		// logged.
		Assert.Equal(1, Play.Count("ad: banner banner-android at Bottom"));
		Assert.Equal(1, Play.Count("ad: interstitial interstitial-android requested"));
		Assert.Equal(1, Play.Count("ad: rewarded video rewarded-android requested"));

		ShowAdmobMethods.instance.ShowAdmobInterstitial();
		ShowAdmobMethods.instance.ShowAdmobRewardedVideo();
		Assert.Equal(1, Play.Count("ad: interstitial shown"));
		Assert.Equal(2, Play.Count("ad: interstitial interstitial-android requested"));
		Assert.Equal(2, Play.Count("ad: rewarded video rewarded-android requested"));
		// A second show in the same frame as the reload logs no show; after one more frame it
		// does.
		ShowAdmobMethods.instance.ShowAdmobInterstitial();
		Assert.Equal(1, Play.Count("ad: interstitial shown"));
		Engine.Frame();
		ShowAdmobMethods.instance.ShowAdmobInterstitial();
		Assert.Equal(2, Play.Count("ad: interstitial shown"));
	}
}
