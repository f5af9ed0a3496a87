/*
 * On first run, seeds the saved unlock progress with one character and level 1 for each of three
 * characters.
 */
using UnityEngine;
public class Player
{
	public Player(){
		// Checking for the key means the seeding runs only while it is absent, so saved progress
		// is never reset on later starts.
		if (!PlayerPrefs.HasKey("UnlockedCharacters")) {
			PlayerPrefs.SetInt ("UnlockedCharacters", 1);
			
			//Character1
			PlayerPrefs.SetInt ("UnlockedLevelsCharacter1", 1);
			//Character2
			PlayerPrefs.SetInt ("UnlockedLevelsCharacter2", 1);
			//Character3
			PlayerPrefs.SetInt ("UnlockedLevelsCharacter3", 1);
		}
	}
}
