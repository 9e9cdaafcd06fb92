// The host: plays the Unity player's part. It registers the game's start, loads MainMenu, steps
// frames of simulated time and reads one command a line from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The command loop that stands in for the Unity player. Each command runs its effect and then
/// steps simulated frames through Engine.step.
/// </summary>
public static class Host
{
	/// <summary>
	/// The object that the last successful "press" went down on. "release" tells UICamera whether
	/// its target is this same object, then clears it either way, so a release on another object
	/// does not count as a click.
	/// </summary>
	static GameObject held;

	public static void Main()
	{
		Debug.output = Console.Out;
		GameStart.register();
		Application.LoadLevel("MainMenu");
		// Six seconds of simulated frames pass before the first command is read, so the scene's
		// Start calls and timed Invokes can run first.
		wait(6);
		string line;
		// The loop stops when the game sets Engine.quit, when input ends, or when run returns
		// false on "quit".
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!run(line)) break;
		}
		if (Engine.quit) Console.WriteLine("(the game quit)");
		PlayerPrefs.Save();
	}

	static void frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.step(); }
	/// <summary>
	/// Seconds are rounded to whole frames, with at least one. For example, with a frame length of
	/// 0.02 s, "wait 0.5" runs 25 frames and "wait 0" still runs 1. frames stops early if the game
	/// quits.
	/// </summary>
	static void wait(float seconds) { frames(Math.Max(1, (int)Math.Round(seconds / Time.frameLength))); }

	static bool run(string line)
	{
		// The line splits into at most three parts, and the third keeps its inner spaces. For
		// example, "type Name hello world" gives verb "type", arg "Name" and rest "hello world".
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string verb = words[0], arg = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
		float number;
		// The number comes from rest if there is one, else from arg, and is read with the
		// invariant culture so "." is the decimal point. "wait 2.5" gives 2.5. A failed parse
		// leaves 0.
		float.TryParse(rest.Length > 0 ? rest : arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		GameObject target;
		switch (verb)
		{
			case "tap":
				// The release only happens if the press reported that it took, and both happen
				// before the single frame step.
				if ((target = find(arg)) != null && UICamera.press(target)) UICamera.release(target, true);
				frames(1);
				break;
			case "press":
				if ((target = find(arg)) != null && UICamera.press(target)) held = target;
				frames(1);
				break;
			case "release":
				if ((target = find(arg)) != null) UICamera.release(target, target == held);
				held = null;
				frames(1);
				break;
			case "drag":
				if ((target = find(arg)) != null) UICamera.drag(target, new Vector2(number, 0));
				// A moved touch with the same horizontal delta exists for exactly one frame, so
				// code that polls Input.touches sees the drag too.
				Input.touches.Add(new Touch { position = UICamera.currentTouch.pos, deltaPosition = new Vector2(number, 0), phase = TouchPhase.Moved });
				frames(1);
				Input.touches.Clear();
				break;
			case "key":
				// A frame passes with the key down and another with it up, so both the down and
				// the up edges are seen.
				Input.SetKey(key(arg), true);
				frames(1);
				Input.SetKey(key(arg), false);
				frames(1);
				break;
			case "hold": Input.SetKey(key(arg), true); frames(1); break;
			case "up": Input.SetKey(key(arg), false); frames(1); break;
			case "tilt": Input.acceleration = new Vector3(number, 0, 0); frames(1); break;
			case "type":
				if ((target = find(arg)) != null && target.GetComponent<UIInput>() != null) target.GetComponent<UIInput>().value = rest;
				frames(1);
				break;
			case "wait": wait(number); break;
			case "leave": Engine.focus(false); frames(1); break;
			case "return": Engine.focus(true); frames(1); break;
			case "screen": screen(); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + verb); break;
		}
		return true;
	}

	/// <summary>
	/// Key names are matched without regard to case. An unknown name makes Enum.Parse throw.
	/// </summary>
	static KeyCode key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	static IEnumerable<Transform> active()
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy);
	}
	/// <summary>
	/// Names from the root down, joined by "/", for example "UI Root/UIPlay/joyStick".
	/// </summary>
	static string path(Transform t) { return t.parent == null ? t.name : path(t.parent) + "/" + t.name; }

	/// <summary>The active object whose path ends with the name's parts; one that takes touches wins a tie.</summary>
	static GameObject find(string name)
	{
		// A name matches a whole path or its last segments after a "/". "Button" and
		// "Panel/Button" both match "Root/Panel/Button", but "tton" does not.
		GameObject[] all = active().Where(t => path(t) == name || path(t).EndsWith("/" + name)).Select(t => t.gameObject).ToArray();
		GameObject[] touchable = all.Where(g => g.GetComponent<UIButton>() != null || g.GetComponent<UIEventListener>() != null || g.GetComponent<UIInput>() != null).ToArray();
		// The touchable filter applies only when at least one candidate is touchable. Otherwise
		// every match stays in the running.
		if (touchable.Length > 0) all = touchable;
		if (all.Length == 1) return all[0];
		// With no match or several, a message is printed and null returned, so the command only
		// steps its frame.
		Console.WriteLine(all.Length == 0 ? "not found: " + name : "ambiguous: " + name + " (" + string.Join(", ", all.Select(g => path(g.transform))) + ")");
		return null;
	}

	static void screen()
	{
		// Each active object prints a line for every kind of state it has: button state, visible
		// label text with newlines flattened, input value, playing audio, and the show platform's
		// heading in whole degrees.
		foreach (Transform t in active())
		{
			UILabel label = t.GetComponent<UILabel>();
			UIButton button = t.GetComponent<UIButton>();
			UIInput input = t.GetComponent<UIInput>();
			if (button != null) Console.WriteLine(path(t) + " [" + (button.isEnabled ? "enabled" : "disabled") + "]");
			else if (t.GetComponent<UIEventListener>() != null) Console.WriteLine(path(t) + " [enabled]");
			if (label != null && label.enabled) Console.WriteLine(path(t) + " \"" + label.text.Replace("\n", " ") + "\"");
			if (input != null) Console.WriteLine(path(t) + " input \"" + input.value + "\"");
			if (t.GetComponent<AudioSource>() != null && t.GetComponent<AudioSource>().isPlaying) Console.WriteLine(path(t) + " (playing)");
			if (t.GetComponent<MotoShowPlatform>() != null) Console.WriteLine(path(t) + " heading " + t.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture));
		}
	}
}
