/*
 * Test driver that builds the scene on its own save file, sends taps and drags through Program,
 * and then lets the program run before any assertion. The attribute keeps xunit from running tests
 * in parallel, since all tests share this static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host example's scene on a save of its own and plays it as the example does.
static class Play {
	/// <summary>
	/// Captures everything written to the console since the last Start.
	/// </summary>
	public static StringWriter Output;

	public static void Start(bool online = true, string save = null) {
		// A fresh temporary file unless a save is given, so passing the same path to a second
		// Start reloads the earlier data.
		PlayerPrefs.FilePath = save ?? Path.GetTempFileName();
		AndroidSide.Online = online;
		Output = new StringWriter();
		Console.SetOut(Output);
		Scene.Build();
		Program.Run(30);
	}

	public static void Tap(string name, int n = 1) {
		// Fails the test when Program.Tap reports the named button could not be tapped.
		Assert.True(Program.Tap(name, n), name + " is not on the screen");
		Program.Run(30);
	}

	public static void Drag(float dx) {
		Program.Drag(dx);
		Program.Run(30);
	}

	public static bool IsOpen(string menu) {
		return GUIManager.GetMenu(menu).gameObject.active;
	}

	public static T Menu<T>(string menu) {
		return GUIManager.GetMenu(menu).GetComponent<T>();
	}

	public static string Text(string menu, string path) {
		return GUIManager.GetMenu(menu).transform.Find(path).GetComponent<SpriteText>().Text;
	}

	public static void FinishTutorial() {
		GameData.SetTutorialStatus(GameData.TUTORIAL_FINISHED);
	}
}
