/*
 * Serves as a fixed catalog of selectable items for each game area. Every public static method
 * builds a fresh ArrayList of BaseItem entries that differ only in a counting string and a
 * numbered name, grouped under one folder-like path per list. GameManager.SetData calls each
 * method once in Start and keeps the results in its fields. No state is shared between calls, so a
 * caller can add, remove or reorder entries without affecting any other list.
 */
#region Import Statements
using System.Collections;
#endregion

/// <summary>
/// Has only static members and holds no fields, so it never needs an instance and returns the same
/// content on every call.
/// </summary>
public class DataProvider {
	#region Private Methods
	#endregion

	#region Public Methods
	/// <summary>
	/// Each list is built the same way: the first argument counts up from "1", the second is the
	/// group path, the third is that number appended to a base name, and every entry ends with
	/// false and 0.
	/// </summary>
	public static ArrayList GetLevelSelectionCharacterDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		// The counting string is a string, not an int, so a caller comparing it must compare text,
		// where "10" sorts before "2".
		itemArrayList.Add(new BaseItem("1", "LevelSelection/Character", "character1", false, 0));
		itemArrayList.Add(new BaseItem("2", "LevelSelection/Character", "character2", false, 0));
		itemArrayList.Add(new BaseItem("3", "LevelSelection/Character", "character3", false, 0));

		return itemArrayList;
	}

	/// <summary>
	/// Holds three entries, and the same holds for the character, clothes and hair lists of the
	/// mommy care area.
	/// </summary>
	public static ArrayList GetLevelSelectionCoupleDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "LevelSelection/Couple", "couple1", false, 0));
		itemArrayList.Add(new BaseItem("2", "LevelSelection/Couple", "couple2", false, 0));
		itemArrayList.Add(new BaseItem("3", "LevelSelection/Couple", "couple3", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetMommyCareClothesDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "MommyCare/Clothes", "cloth1", false, 0));
		itemArrayList.Add(new BaseItem("2", "MommyCare/Clothes", "cloth2", false, 0));
		itemArrayList.Add(new BaseItem("3", "MommyCare/Clothes", "cloth3", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetMommyCareHairDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "MommyCare/Hair", "hair1", false, 0));
		itemArrayList.Add(new BaseItem("2", "MommyCare/Hair", "hair2", false, 0));
		itemArrayList.Add(new BaseItem("3", "MommyCare/Hair", "hair3", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetMommyCareCharacterDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "MommyCare/Character", "character1", false, 0));
		itemArrayList.Add(new BaseItem("2", "MommyCare/Character", "character2", false, 0));
		itemArrayList.Add(new BaseItem("3", "MommyCare/Character", "character3", false, 0));

		return itemArrayList;
	}

	/// <summary>
	/// Unlike its siblings, this list's group path has no second segment, and its base name is
	/// "clothes" rather than "cloth".
	/// </summary>
	public static ArrayList GetMommyCheckUpClothesDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "MommyCheckUp", "clothes1", false, 0));
		itemArrayList.Add(new BaseItem("2", "MommyCheckUp", "clothes2", false, 0));
		itemArrayList.Add(new BaseItem("3", "MommyCheckUp", "clothes3", false, 0));

		return itemArrayList;
	}

	/// <summary>
	/// Holds five entries, as do the nipple and effect lists; a caller sizing a grid must read
	/// Count rather than assume three.
	/// </summary>
	public static ArrayList GetBabyClothesDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "BabyDressUp/Clothes", "cloth1", false, 0));
		itemArrayList.Add(new BaseItem("2", "BabyDressUp/Clothes", "cloth2", false, 0));
		itemArrayList.Add(new BaseItem("3", "BabyDressUp/Clothes", "cloth3", false, 0));
		itemArrayList.Add(new BaseItem("4", "BabyDressUp/Clothes", "cloth4", false, 0));
		itemArrayList.Add(new BaseItem("5", "BabyDressUp/Clothes", "cloth5", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetBabyNipplesDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "BabyDressUp/Nipples", "nipple1", false, 0));
		itemArrayList.Add(new BaseItem("2", "BabyDressUp/Nipples", "nipple2", false, 0));
		itemArrayList.Add(new BaseItem("3", "BabyDressUp/Nipples", "nipple3", false, 0));
		itemArrayList.Add(new BaseItem("4", "BabyDressUp/Nipples", "nipple4", false, 0));
		itemArrayList.Add(new BaseItem("5", "BabyDressUp/Nipples", "nipple5", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetWorldTourHairDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "WorldTour/Hair", "hair1", false, 0));
		itemArrayList.Add(new BaseItem("2", "WorldTour/Hair", "hair2", false, 0));
		itemArrayList.Add(new BaseItem("3", "WorldTour/Hair", "hair3", false, 0));

		return itemArrayList;
	}

	public static ArrayList GetWorldTourEffectsDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "WorldTour/Effects", "effect1", false, 0));
		itemArrayList.Add(new BaseItem("2", "WorldTour/Effects", "effect2", false, 0));
		itemArrayList.Add(new BaseItem("3", "WorldTour/Effects", "effect3", false, 0));
		itemArrayList.Add(new BaseItem("4", "WorldTour/Effects", "effect4", false, 0));
		itemArrayList.Add(new BaseItem("5", "WorldTour/Effects", "effect5", false, 0));


		return itemArrayList;
	}

	/// <summary>
	/// Holds eleven entries, the longest list here; for example the last one pairs "11" with
	/// "background11".
	/// </summary>
	public static ArrayList GetWorldTourBackgroundsDataList ()
	{
		ArrayList itemArrayList = new ArrayList();

		itemArrayList.Add(new BaseItem("1", "WorldTour/Backgrounds", "background1", false, 0));
		itemArrayList.Add(new BaseItem("2", "WorldTour/Backgrounds", "background2", false, 0));
		itemArrayList.Add(new BaseItem("3", "WorldTour/Backgrounds", "background3", false, 0));
		itemArrayList.Add(new BaseItem("4", "WorldTour/Backgrounds", "background4", false, 0));
		itemArrayList.Add(new BaseItem("5", "WorldTour/Backgrounds", "background5", false, 0));
		itemArrayList.Add(new BaseItem("6", "WorldTour/Backgrounds", "background6", false, 0));
		itemArrayList.Add(new BaseItem("7", "WorldTour/Backgrounds", "background7", false, 0));
		itemArrayList.Add(new BaseItem("8", "WorldTour/Backgrounds", "background8", false, 0));
		itemArrayList.Add(new BaseItem("9", "WorldTour/Backgrounds", "background9", false, 0));
		itemArrayList.Add(new BaseItem("10", "WorldTour/Backgrounds", "background10", false, 0));
		itemArrayList.Add(new BaseItem("11", "WorldTour/Backgrounds", "background11", false, 0));

		return itemArrayList;
	}
	#endregion
}
