/*
 * Turns text lines into engine actions: Run splits each line into words, Command acts on the first
 * word, and Show prints an object and its children, one line each. Run points the engine log at
 * the same writer, so logged messages and command replies share one stream in order. Queued
 * touches and keys reach Input only at the next frame command.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: reads the player's input, one command a line, and prints what the player would see.
/// </summary>
public static class Program {

	static void Main () {
		Run(Console.In, Console.Out);
	}

	public static void Run (TextReader input, TextWriter output) {
		EngineLoop.Out = output;
		string line;
		while ((line = input.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// A missing word throws IndexOutOfRangeException, a bad number FormatException and an
			// unknown touch phase ArgumentException; each prints one line and reading goes on,
			// while errors inside scripts are already logged by EngineLoop.Call.
			try {
				Command(w, output);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				output.WriteLine("cannot read: " + line);
			}
		}
	}

	static void Command (string[] w, TextWriter output) {
		switch (w[0]) {
		case "load":
			if (!Scenes.Load(w[1])) output.WriteLine("no scene " + w[1]);
			return;
		case "prefs":
			// With a value it stores that int; without one it prints the key and the stored value,
			// 0 if never set.
			if (w.Length > 2) PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
			else output.WriteLine(w[1] + " " + PlayerPrefs.GetInt(w[1]));
			return;
		case "touch":
			Touch touch = new Touch();
			touch.position = new Vector2(Number(w[1]), Number(w[2]));
			touch.phase = Enum.Parse<TouchPhase>(w[3]);
			if (w.Length > 5) touch.deltaPosition = new Vector2(Number(w[4]), Number(w[5]));
			EngineLoop.AddTouch(touch);
			return;
		case "key":
			EngineLoop.AddKey(w[1]);
			return;
		case "frame":
			int n = w.Length > 1 ? int.Parse(w[1]) : 1;
			for (int i = 0; i < n; i++) EngineLoop.Frame();
			return;
		case "send":
		case "active":
		case "show":
			GameObject go = EngineLoop.Find(w[1]);
			if (go == null) {
				output.WriteLine("no object " + w[1]);
			} else if (w[0] == "send") {
				int arg;
				// No fourth word sends null, an integer word a boxed int and any other word a
				// string, so "send giftbars SetBarResult 0" passes the int 0.
				go.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out arg) ? arg : w[3]);
			} else if (w[0] == "active") {
				go.SetActive(w[2] == "1");
			} else {
				Show(go.transform, string.Empty, output);
			}
			return;
		}
		output.WriteLine("unknown command " + w[0]);
	}

	static float Number (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string Numbers (params float[] v) {
		return string.Join(",", Array.ConvertAll(v, f => f.ToString("0.###", CultureInfo.InvariantCulture)));
	}

	static void Show (Transform t, string indent, TextWriter output) {
		string line = indent + t.name + (t.gameObject.activeSelf ? " shown" : " hidden");
		RectTransform rect = t as RectTransform;
		// UI objects print two anchored coordinates, others three local ones; the tests parse
		// these numbers.
		if (rect != null) line += " pos " + Numbers(rect.anchoredPosition.x, rect.anchoredPosition.y);
		else line += " pos " + Numbers(t.localPosition.x, t.localPosition.y, t.localPosition.z);
		Vector3 a = t.localEulerAngles;
		if (a.x != 0 || a.y != 0 || a.z != 0) line += " angles " + Numbers(a.x, a.y, a.z);
		foreach (Component c in t.gameObject.components) {
			if (c is Text) line += " text \"" + ((Text)c).text + "\"";
			else if (c is Image) line += " sprite " + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name);
			if (c is Image || c is Button || c is Animator) line += " " + c.GetType().Name + (((Behaviour)c).enabled ? " on" : " off");
		}
		output.WriteLine(line);
		foreach (Transform child in t) Show(child, indent + "  ", output);
	}
}
