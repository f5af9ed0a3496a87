// The host's part: the mini game screens of the scene (see Scene.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static GameObject FindPath()
	{
		return Screen<Canvas>("FindPath", GameScene.FINDPATH).gameObject;
	}

	static GameObject Wires()
	{
		return Screen<Canvas>("Wires", GameScene.WIRES).gameObject;
	}

	static GameObject HitIt()
	{
		return Screen<Canvas>("HitIt", GameScene.HITIT).gameObject;
	}

	static GameObject Difference()
	{
		return Screen<Canvas>("Difference", GameScene.DIFFERENCE).gameObject;
	}
}
