/*
 * Tests the wire-matching mini game. Connect drags a wire's loose end from (200, 100 * wire) to
 * the socket's point, and StartGame opens the screen past its help. The facts check that matched
 * wires swap to full wires and light the battery, that nine matches win with working replay and
 * next, and that a wrong socket or an empty drop matches nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WiresTests
{
	/// <summary>Drags wire's loose end onto a socket; socket s stands at (800, 100 * (10 - s)).</summary>
	static void Connect(int wire, int socket)
	{
		// Wire 4 to socket 5, for example, drags from (200, 400) to (800, 500).
		Play.Drag("Wires/Wire" + wire + "/End", 0f, 200, 100 * wire, 800, 100 * (10 - socket));
	}

	static void StartGame()
	{
		Play.Start();
		Play.Open(GameScene.WIRES);
		Assert.True(Play.Tap("Wires/Help/Play"));
		Assert.False(Play.Find("Wires/Help").activeSelf);
	}

	[Fact]
	public void NineMatchesLightTheBatteryAndWin()
	{
		StartGame();
		Engine.Wait(0.3f);
		Assert.True(Play.Find("Wires/Hand").activeSelf);
		Engine.Wait(3f);
		Assert.False(Play.Find("Wires/Hand").activeSelf);

		for (int wire = 1; wire <= 9; wire++) {
			Connect(wire, wire);
			Assert.False(Play.Find("Wires/Wire" + wire).activeSelf);
			Assert.True(Play.Find("Wires/FullWire" + wire).activeSelf);
			// Only the ninth match marks the mini game as won, with miniGamePlayed set to 2.
			Assert.Equal(wire == 9 ? 2 : 0, GameManager.instance.miniGamePlayed);
		}
		Engine.Wait(1f);
		Assert.Equal(Play.Find("Wires/GreatPosition").transform.position, Play.Find("Wires/GreatJob").transform.position);
		Assert.Equal(1, Play.Count("sound: greatJob"));
		Assert.True(Play.Find("Wires/TransparentBackground").activeSelf);

		Assert.True(Play.Tap("Wires/GreatJob/Replay"));
		Assert.False(Play.Find("Wires/GreatJob/Next").GetComponent<Button>().enabled);
		Engine.Wait(1f);
		Assert.Equal(2, Play.Count("screen: Wires"));
		Assert.True(Play.Tap("Wires/GreatJob/Next"));
		Engine.Wait(1f);
		Assert.Equal(GameScene.WORLDTOUR, Play.Top());
	}

	[Fact]
	public void AWrongSocketMatchesNothing()
	{
		StartGame();
		SoundManager.instance.electricitySound.Play();
		Connect(4, 5);
		Play.Drag("Wires/Wire4/End", 0f, 200, 400, 600, 400);

		Assert.Equal(new Vector3(200, 400, 0), Play.Find("Wires/Wire4/End").transform.position);
		// After both drops colliderNumber is back at -1 and the end is back at its start, (200,
		// 400).
		Assert.Equal(-1, GameManager.instance.colliderNumber);
		Assert.False(Play.Find("Wires/FullWire4").activeSelf);
		Assert.False(Play.Find("Wires/FullWire5").activeSelf);
		Assert.True(Play.Find("Wires/Wire5").activeSelf);
		Play.Open(GameScene.WORLDTOUR);
		// The electricity sound is started at the top of the fact so this assert shows that
		// leaving for the world tour stops it.
		Assert.False(SoundManager.instance.electricitySound.isPlaying);
	}

	[Fact]
	public void FiveMatchesLightBatteryPointsZeroOneAndThree()
	{
		StartGame();
		foreach (int wire in new[] { 9, 2, 7, 4, 5 }) {
			Connect(wire, wire);
		}
		Transform battery = Play.Find("Wires/Battery").transform;
		// Five matches light battery children 0, 1 and 3 only, with child 3's own child on and the
		// percentage hidden.
		Assert.Equal(new[] { true, true, false, true, false, false, false, false, false },
			Enumerable.Range(0, 9).Select(i => battery.GetChild(i).gameObject.activeSelf));
		Assert.False(Play.Find("Wires/Percentage").activeSelf);
		Assert.True(battery.GetChild(3).GetChild(0).gameObject.activeSelf);
	}
}
