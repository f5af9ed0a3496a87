/*
 * Drives the baby dress-up level end to end through the Play and Engine helpers. Each test starts
 * a fresh game from key=value settings such as UnlockedLevelsCharacter1, which are later read back
 * through PlayerPrefs. It then taps and drags objects by hierarchy path, lets game time pass with
 * Engine.Wait, and checks positions, fill amounts, sprite names, stored progress and the printed
 * sound and screen lines. ThroughTheNebulizer and ThroughTheCleaning are shared steps that must
 * run in that order, because the second starts from where the first leaves the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BabyDressUpTests
{
	/// <summary>
	/// Reads how full the Image at the path is, from 0 to 1, for the progress bar and the medicine.
	/// </summary>
	static float Fill(string path)
	{
		return Play.Find(path).GetComponent<Image>().fillAmount;
	}

	/// <summary>From the map, with level 5 unlocked for character 1, to the end of the nebulizer step.</summary>
	static void ThroughTheNebulizer(int unlocked = 5)
	{
		// The default of 5 matches the Level5 tapped below. ThePacifierUnlocksLevelSixOnlyFromFive
		// shows that 5 is the only start value from which the level stores 6.
		Play.Start("UnlockedCharacters=1", "UnlockedLevelsCharacter1=" + unlocked);
		Play.Tap("MainMenu/Play");
		Engine.Wait(1.5f);
		Play.Tap("CharacterSelection/Characters/Character1");
		Engine.Wait(3.5f);
		Assert.True(Play.Tap("LevelSelection/Levels/Level5"));
		Engine.Wait(6.5f);
		Assert.True(Play.Tap("BabyDressUp/Splash/Next"));
		Assert.Equal(1, Play.Count("sound: play babyCry"));
		Engine.Wait(1.6f);
		Play.Drag("BabyDressUp/Mask", 0f, 200, 600, 500, 700);
		// Assert.Equal compares the Vector3 fields exactly, since the struct overrides no Equals.
		// The mask must land on MaskFix with no tolerance, unlike the 1e-5 of the == operator.
		Assert.Equal(Play.Find("BabyDressUp/Points/MaskFix").transform.position, Play.Find("BabyDressUp/Mask").transform.position);
		Engine.Wait(1.2f);
		Assert.NotEqual(Vector3.one, Play.Find("BabyDressUp/Nebulizer/NebulizerButton").transform.localScale);
		Assert.True(Play.Tap("BabyDressUp/Nebulizer/NebulizerButton"));
		Engine.Wait(3.9f);
		// The bar is still short of full 3.9 s after the tap and full 0.6 s later, which pins when
		// the nebulizer step ends.
		Assert.InRange(Fill("BabyDressUp/ProgressBar/Fill"), 0.9f, 0.99f);
		Engine.Wait(0.6f);
		Assert.Equal(1f, Fill("BabyDressUp/ProgressBar/Fill"));
		// A sprite name can be checked because the Resources stub names each placeholder after the
		// last part of its path.
		Assert.Equal("lipsSmile", Play.Find("BabyDressUp/Baby/Lips").GetComponent<Image>().sprite.name);
	}

	static void ThroughTheCleaning()
	{
		Engine.Wait(1.6f);
		Play.Drag("BabyDressUp/Tray/Tools/Syringe", 0.6f, 300, 100, 100, 300);
		Assert.True(Play.Tap("BabyDressUp/Tray/Tools/Syringe"));
		Engine.Wait(3.5f);
		Assert.InRange(Fill("BabyDressUp/Medicine"), 0.4f, 0.42f);
		Assert.False(Play.Find("BabyDressUp/Medicine").activeSelf);
		Play.Drag("BabyDressUp/Tray/Tools/Syringe", 0f, 100, 360, 500, 500);
		Assert.Equal("lipsSad", Play.Find("BabyDressUp/Baby/Lips").GetComponent<Image>().sprite.name);
		Engine.Wait(5.2f);
		Play.Drag("BabyDressUp/Tray/CottonTray/Cotton", 6f, 700, 100, 500, 450);
		Assert.Equal(0f, Play.Find("BabyDressUp/Baby/Dust").GetComponent<Image>().color.a);
		Assert.Equal(1f, Play.Find("BabyDressUp/Baby/CleanOutfit").GetComponent<Image>().color.a);
		Assert.Equal(1f, Fill("BabyDressUp/ProgressBar/Fill"));
	}

	[Fact]
	public void TheLevelPlaysThroughAndUnlocksLevelSix()
	{
		ThroughTheNebulizer();
		ThroughTheCleaning();
		Engine.Wait(2.5f);
		Assert.Equal(Play.Find("BabyDressUp/Points/GridEnd").transform.position, Play.Find("BabyDressUp/Grids/Clothes").transform.position);
		Assert.True(Play.Tap("BabyDressUp/Grids/Clothes/Cloth2"));
		Assert.Equal("cloth2", Play.Find("BabyDressUp/DressedBaby").GetComponent<Image>().sprite.name);
		Assert.True(Play.Tap("BabyDressUp/ClothNext"));
		Engine.Wait(1.1f);
		Assert.True(Play.Tap("BabyDressUp/Grids/Pacifiers/Pacifier3"));
		Assert.Equal("nipple3", Play.Find("BabyDressUp/Pacifier").GetComponent<Image>().sprite.name);
		Assert.True(Play.Tap("BabyDressUp/PacifierNext"));
		Engine.Wait(1f);

		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevelsCharacter1"));
		// The newest printed screen line must name LevelSelection, so an earlier visit to that
		// screen would not pass.
		Assert.Equal("screen: LevelSelection", Engine.Output.FindLast(l => l.StartsWith("screen:")));
		Assert.False(SoundManager.instance.babyCry.isPlaying);
		Assert.False(SoundManager.instance.rubbing.isPlaying);
		Assert.True(SoundManager.instance.backgroundLoop.isPlaying);
	}

	[Fact]
	public void TheNebulizerAndCleaningStepsEndOnce()
	{
		ThroughTheNebulizer();
		// The second tap must be refused, so babySmile is printed once here and the cleaning adds
		// exactly one more.
		Assert.False(Play.Tap("BabyDressUp/Nebulizer/NebulizerButton"));
		Engine.Wait(1f);
		Assert.Equal(1, Play.Count("sound: babySmile"));

		ThroughTheCleaning();
		Engine.Wait(1f);
		Assert.Equal(2, Play.Count("sound: babySmile"));
		// The AudioSource stub prints a stop line only when the clip is playing. One line means
		// rubbing was stopped while playing exactly once.
		Assert.Equal(1, Play.Count("sound: stop rubbing"));
	}

	[Fact]
	public void ThePacifierUnlocksLevelSixOnlyFromFive()
	{
		foreach (int unlocked in new[] { 4, 5, 7 }) {
			Play.Start("UnlockedCharacters=1", "UnlockedLevelsCharacter1=" + unlocked);
			Play.Open(GameScene.BABYDRESSUP);
			Play.Tap("BabyDressUp/Grids/Pacifiers/Pacifier1");
			Assert.Equal(unlocked == 5 ? 6 : unlocked, PlayerPrefs.GetInt("UnlockedLevelsCharacter1"));
		}
	}

	[Fact]
	public void ADragOnADisabledListenerMovesNothing()
	{
		Play.Start();
		NavigationManager.instance.ReplaceScene(GameScene.BABYDRESSUP);
		Engine.Wait(0.2f);
		Play.Drag("BabyDressUp/Mask", 0f, -500, 600, 500, 700);
		Engine.Wait(2f);

		// The mask stays at the drag's first point (-500, 600) rather than reaching (500, 700),
		// and the nebulizer stays at (1500, 300). This test skips the splash Next tap that
		// ThroughTheNebulizer makes before its drag.
		Assert.Equal(new Vector3(-500, 600, 0), Play.Find("BabyDressUp/Mask").transform.position);
		Assert.Equal(new Vector3(1500, 300, 0), Play.Find("BabyDressUp/Nebulizer").transform.position);
	}
}
