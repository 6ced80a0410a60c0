using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's and the scripts' state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the start program's commands, with its saved values in a file of its own.
public class Play {
	public string screen;
	bool touch;

	public Play(bool touch = false, string prefs = null) {
		Engine.prefsPath = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		this.touch = touch;
		Restart();
	}

	public void Restart() {
		FadeChange.isFadeIn = FadeChange.isFadeOut = false;
		screen = StartProgram.Setup(touch);
	}

	public string Do(params string[] commands) {
		foreach (string c in commands) {
			screen = StartProgram.Run(c);
		}
		return screen;
	}

	public void NewGame(string name = "ABC") {
		Do("wait 241", "click Button_NewGame", "wait 46", "type " + name, "click Button_Start", "wait 46", "click", "wait 47");
	}

	// Restarts and enters scene game through CONTINUE on the title, from a save at that area and tile.
	public void Continue(int area, int col, int row, params (string key, int value)[] values) {
		Restart();
		PlayerPrefs.SetInt("ContData_Level", 0);
		PlayerPrefs.SetString("ContData_PlayerName", "ABC");
		PlayerPrefs.SetInt("ContData_Area", area);
		PlayerPrefs.SetInt("ContData_PosX", col);
		PlayerPrefs.SetInt("ContData_PosY", row);
		foreach ((string key, int value) in values) {
			PlayerPrefs.SetInt("ContData_" + key, value);
		}
		PlayerPrefs.Save();
		Do("wait 241", "click Button_Continue", "wait 46", "wait 40");
	}

	// Presses space until the battle is over, the command window's first choice being attack; returns all it showed.
	public string Fight() {
		string shown = "";
		for (int i = 0; i < 100 && Game_WarpJudge.gamef == 1; i++) {
			shown += Do("key space") + Do("wait 40");
		}
		return shown;
	}

	// Walks left and right until a random battle opens.
	public void Encounter() {
		for (int i = 0; i < 200 && Game_WarpJudge.gamef == 0; i++) {
			Step(i % 2 == 0 ? "left" : "right");
		}
		Do("wait 40");
	}

	public string Step(string dir) {
		return Do("key " + dir + " 12");
	}
}
