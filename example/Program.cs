// The start: does Unity's part and no more. It builds the menu scene, runs the frames, takes the player's actions
// from standard input, one a line, and after each prints what the screen shows:
//   tap <button> [n]   taps the button of that name (the n-th where several show); a full-screen button in front
//                      (the black background) hides the buttons behind it
//   drag <dx>          a finger drags dx pixels across the screen (a swipe: negative to the left)
//   page <message>     the web view's page sends a message (a link)
//   wait <frames>      lets frames pass
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	private const int SETTLE_FRAMES = 30;

	public static void Main() {
		Scene.Build();
		Run(SETTLE_FRAMES);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ');
			if (words[0].Length == 0 || words[0].StartsWith("#")) {
				continue;
			}
			Console.WriteLine();
			Console.WriteLine("> " + line.Trim());
			switch (words[0]) {
			case "tap":
				Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
				break;
			case "drag":
				Drag(float.Parse(words[1]));
				break;
			case "page":
				foreach (WebViewObject webView in Shown<WebViewObject>().Take(1)) {
					webView.CallFromJS(line.Trim().Substring(5));
				}
				break;
			case "wait":
				Run(int.Parse(words[1]));
				break;
			default:
				Console.WriteLine("no such action: " + words[0]);
				continue;
			}
			Run(SETTLE_FRAMES);
			Print();
		}
		PlayerPrefs.Save();
	}

	public static void Run(int frames) {
		for (int i = 0; i < frames; i++) {
			PlayerLoop.RunFrame();
		}
	}

	public static bool Tap(string name, int n = 1) {
		float front = Shown<UIButton>().Where(b => b.width >= Screen.width).Select(b => b.transform.position.z).DefaultIfEmpty(float.MaxValue).Min();
		List<UIButton> buttons = Shown<UIButton>().Where(b => b.name == name && b.transform.position.z <= front).OrderBy(b => b.transform.position.z).ToList();
		if (buttons.Count < n) {
			Console.WriteLine(name + " is not on the screen");
			return false;
		}
		buttons[n - 1].Tap();
		return true;
	}

	public static void Drag(float dx) {
		const int STEPS = 10;
		Vector2 position = new Vector2(400, 240);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = position });
		PlayerLoop.RunFrame();
		for (int i = 0; i < STEPS; i++) {
			position.x += dx / STEPS;
			Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = position, deltaPosition = new Vector2(dx / STEPS, 0) });
			PlayerLoop.RunFrame();
		}
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = position });
		PlayerLoop.RunFrame();
		Input.SetTouches();
	}

	public static IEnumerable<T> Shown<T>() {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	private static void Print() {
		foreach (Transform root in Shown<Transform>().Where(t => t.parent == null && (t.childCount > 0 || t.GetComponent<UIButton>() != null || t.GetComponent<WebViewObject>() != null))) {
			Print(root, 0);
		}
		Console.WriteLine("coins {0}  boosters {1}  drops {2}  music {3}  tutorial {4}",
			GameData.GetCoin(), GameData.GetBoost(), GameData.GetDrop(), SoundPool.GetCurrentBGMID(), GameData.GetTutorialStatus());
	}

	private static void Print(Transform transform, int depth) {
		string shows = string.Empty;
		SpriteText text = transform.GetComponent<SpriteText>();
		if (text != null && text.Text.Length > 0) {
			shows += " \"" + text.Text.Replace("\n", " ") + "\"";
		}
		Renderer renderer = transform.GetComponent<Renderer>();
		if (renderer != null && renderer.material.mainTexture != null) {
			shows += " <" + renderer.material.mainTexture.name + ">";
		}
		if (transform.GetComponent<EL_FlickRotation>() != null) {
			shows += " turned " + transform.localEulerAngles.y + "°";
		}
		WebViewObject webView = transform.GetComponent<WebViewObject>();
		if (webView != null) {
			shows += " " + webView.url;
		}
		string name = transform.GetComponent<UIButton>() != null ? "[" + transform.name + "]" : transform.name;
		Console.WriteLine(new string(' ', depth * 2) + name + shows);
		foreach (Transform child in transform) {
			if (child.gameObject.active) {
				Print(child, depth + 1);
			}
		}
	}
}
