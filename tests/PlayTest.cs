using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// the stand-in engine is one world
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh and plays it through the player's own commands.
public abstract class PlayTest
{
	protected PlayTest()
	{
		// Every test starts from an empty world and empty prefs, offline, with the invariant
		// culture, so no state leaks between tests.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		NetworkHTTPInterface.isConnectedToServer = false;
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
	}

	// runs the commands and gives back what the game printed meanwhile
	protected static string Play(params string[] p_commands)
	{
		return CaptureOf(() =>
		{
			foreach (string command in p_commands) Player.Run(command);
		});
	}

	protected static string CaptureOf(Action p_action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			p_action();
		}
		finally
		{
			// The console is put back even when a command throws; otherwise later tests would
			// write into a dead buffer.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static string Open(string p_scene)
	{
		// A short wait lets the scene's first frames run before any assertion.
		return Play("load " + p_scene, "wait 0.1");
	}

	// a game, entered from the main menu, whose hand has finished its init animation
	protected static void StartGame()
	{
		Open("MainMenu");
		Play("load ZombieScene", "wait 3");
	}

	// a collider of the hand that is shown
	protected static string OfHand(string p_finger)
	{
		// With a male hand, "Index" gives "MIndexCollider", and with a female hand it gives
		// "FIndexCollider".
		return (CoreScript.isMaleHand ? "M" : "F") + p_finger + "Collider";
	}

	protected static string Stab(int p_times, string p_finger = "Index")
	{
		string output = string.Empty;
		// Each stab is a tap followed by a hit on the finger, and the output of all stabs is
		// joined.
		for (int idx = 0; idx < p_times; idx++) output += Play("tap", "hit " + OfHand(p_finger));
		return output;
	}

	protected static string GameOverAfter(int p_stabs)
	{
		Stab(p_stabs);
		return Play("tap", "hit SphereCollider1", "hit SphereCollider7", "wait 2");
	}

	protected static GameObject Get(string p_name)
	{
		return GameObject.Find(p_name);
	}

	protected static bool Shown(string p_name)
	{
		return Get(p_name).renderer.enabled;
	}

	protected static Texture TextureOf(string p_name)
	{
		return Get(p_name).renderer.material.mainTexture;
	}

	protected static string Label(string p_path)
	{
		return Game.GetUIManager().controls[p_path].Value;
	}

	protected static string Text(string p_name)
	{
		return Get(p_name).GetComponent<TextMesh>().text;
	}

	protected static float ArmAngle()
	{
		return Get("Weapon Arm").transform.localEulerAngles.y;
	}
}
