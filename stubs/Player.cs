// Stand-in for the host that runs the game on the device (the Unity player and the touch screen): loads
// MainMenu, then reads one command a line from standard input until its end or Application.Quit. Each
// command runs at least one frame of the stand-in engine; log lines print as they happen.
//   click NAME   a touch on that button (OnMouseDown, OnMouseUpAsButton)
//   tap [X Y]    a touch on the table, by default the screen's middle
//   back         the back key (KeyCode.Escape)
//   hit NAME     the weapon enters that collider's trigger (OnTriggerEnter on Weapon), if it is enabled
//   pause        the app goes to the background (OnApplicationPause)
//   wait SECONDS · load SCENE · pref KEY N · online · offline · show
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		Engine.LoadLevelNow("MainMenu");
		Engine.Frame(null);
		string line;
		while (!Application.s_hasQuit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Run(string p_command)
	{
		string[] words = p_command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words.Length == 0 ? string.Empty : words[0])
		{
			case "click":
				GameObject button = GameObject.Find(argument);
				Engine.Frame(() => Touch(button));
				break;
			case "tap":
				string[] point = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				float x = point.Length == 2 ? Number(point[0]) : Screen.width / 2.0F;
				float y = point.Length == 2 ? Number(point[1]) : Screen.height / 2.0F;
				Engine.Frame(() => Input.Touch(x, y));
				break;
			case "back":
				Engine.Frame(() => Input.PressKey(KeyCode.Escape));
				break;
			case "hit":
				GameObject target = GameObject.Find(argument);
				Engine.Frame(() => Hit(target));
				break;
			case "pause":
				Engine.Frame(() => Broadcast("OnApplicationPause", true));
				break;
			case "wait":
				int frames = Math.Max(1, (int)Math.Round(Number(argument) / Time.deltaTime));
				for (int frame = 0; frame < frames && !Application.s_hasQuit; frame++) Engine.Frame(null);
				break;
			case "load":
				Application.LoadLevel(argument);
				Engine.Frame(null);
				break;
			case "pref":
				string[] pref = argument.Split(' ');
				PlayerPrefs.SetInt(pref[0], (int)Number(pref[pref.Length - 1]));
				Engine.Frame(null);
				break;
			case "online":
			case "offline":
				NetworkHTTPInterface.isConnectedToServer = words[0] == "online";
				Engine.Frame(null);
				break;
			case "show":
				Show();
				Engine.Frame(null);
				break;
			default:
				Debug.Log("Unknown command: " + p_command);
				break;
		}
		// as on the device, a newly loaded scene draws its first frame before the player can touch it
		while (Engine.s_loadedFrame == Time.frameCount && !Application.s_hasQuit) Engine.Frame(null);
	}

	private static void Touch(GameObject p_button)
	{
		if (p_button == null) return;
		p_button.SendMessage("OnMouseDown");
		p_button.SendMessage("OnMouseUpAsButton");
	}

	private static void Hit(GameObject p_target)
	{
		GameObject weapon = GameObject.Find("Weapon");
		if (p_target != null && weapon != null && p_target.collider != null && p_target.collider.enabled)
		{
			weapon.SendMessage("OnTriggerEnter", p_target.collider);
		}
	}

	private static void Broadcast(string p_message, object p_value)
	{
		foreach (GameObject go in Engine.s_objects.ToArray()) go.SendMessage(p_message, p_value);
	}

	private static float Number(string p_text)
	{
		return float.Parse(p_text, CultureInfo.InvariantCulture);
	}

	// the scene, the shown objects with the texture each shows, each enabled label's value, each text, the prefs
	private static void Show()
	{
		List<string> shown = new List<string>();
		Debug.Log("Scene: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.s_objects)
		{
			if (go.renderer != null && go.renderer.enabled)
			{
				Texture texture = go.renderer.material.mainTexture;
				shown.Add(go.name + (texture == null ? string.Empty : " [" + texture.name + "]"));
			}
		}
		Debug.Log("Shown: " + string.Join(", ", shown));
		foreach (UILabel label in Engine.Live<UILabel>())
		{
			if (label.enabled && label.Value.Length > 0)
			{
				Debug.Log("Label " + label.transform.parent.name + "/" + label.name + ": " + label.Value.Replace("\n", "\\n"));
			}
		}
		foreach (TextMesh text in Engine.Live<TextMesh>())
		{
			Debug.Log("Text " + text.name + ": " + text.text);
		}
		List<string> prefs = new List<string>();
		foreach (KeyValuePair<string, object> pref in PlayerPrefs.s_prefs) prefs.Add(pref.Key + "=" + pref.Value);
		Debug.Log("Prefs: " + string.Join(", ", prefs));
	}
}
