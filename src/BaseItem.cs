/*
 * Holds one purchasable item's id, base name, image name, lock state and price, and builds two
 * image paths from the base and image names.
 */
using UnityEngine;
public class BaseItem
{
	public string id;
	public string baseName;
	public string imageName;
	public bool isLocked;
	public int price;

	public BaseItem(){

	}
	public BaseItem(string id, string baseName, string imageName, bool isLocked, int price){
		this.id = id;
		this.baseName = baseName;
		this.imageName = imageName;
		this.isLocked = isLocked;
		this.price = price;
	}

	/// <summary>
	/// For base "Hats" and image "hat1" this returns "GridItems/Hats/hat1"; subclasses may override
	/// it.
	/// </summary>
	public	virtual string getGridImagePath(){
		string path = "GridItems/" +baseName + "/" + imageName;
		return path;
	}

	/// <summary>
	/// Same pair without the "GridItems/" prefix, so "Hats/hat1" for the example above.
	/// </summary>
	public virtual string getInGameImageName(){
		return baseName + "/" + imageName;
	}
}
