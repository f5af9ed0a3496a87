/*
 * Checks the state Play.Start leaves behind. The other three managers exist, each GameManager item
 * list has its expected size, and first-run saved progress is written. Values handed to Play.Start
 * as already saved are kept rather than reset.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void ManagersStartWithTheDataAndFirstRunProgress()
	{
		Play.Start();

		GameManager game = GameManager.instance;
		Assert.NotNull(NavigationManager.instance);
		Assert.NotNull(SoundManager.instance);
		Assert.NotNull(ParticleManager.instance);
		ArrayList[] lists = { game.levelSelectionCharacterDataList, game.levelSelectionCoupleDataList, game.mommyCareClothesDataList,
			game.mommyCareHairDataList, game.mommyCareCharacterDataList, game.mommyCheckUpClothesDataList, game.babyClothesDataList,
			game.babyNipplesDataList, game.worldTourHairDataList, game.worldTourEffectsDataList, game.worldTourBackgroundsDataList };
		// Sizes pair with the lists above by position, so adding or reordering a list means
		// changing this array at the same index.
		int[] sizes = { 3, 3, 3, 3, 3, 3, 5, 5, 3, 5, 11 };
		for (int i = 0; i < lists.Length; i++) {
			Assert.Equal(sizes[i], lists[i].Count);
		}
		Assert.Equal("BabyDressUp/Clothes/cloth2", ((BaseItem)game.babyClothesDataList[1]).getInGameImageName());
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedCharacters"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCharacter1"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCharacter2"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCharacter3"));
	}

	[Fact]
	public void ASecondStartKeepsTheSavedProgress()
	{
		// The last assert shows that, with progress already saved, the start does not fill in the
		// missing key for character 2.
		Play.Start("UnlockedCharacters=2", "UnlockedLevelsCharacter1=5");

		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedCharacters"));
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevelsCharacter1"));
		Assert.False(PlayerPrefs.HasKey("UnlockedLevelsCharacter2"));
	}
}
