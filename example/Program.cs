// The start program: starts scene logo, reads commands from standard input, one a line, and after
// each prints the screen as text. See README.md for the commands.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class StartProgram {
	// CharParent's own glyph table, read back rather than copied.
	static readonly string glyphs = (string)typeof(CharParent).GetField("_decode", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	// The sprites that come and go with the pad, the battle, the inn's night and the staff roll's icons.
	static readonly string[] shown = { "GamePad", "Battle_Fade", "Battle_Enemy", "Battle_Effect", "Battle_Damage", "Sleep_Fade", "Icon" };

	public static void Main(string[] args) {
		// "--touch" anywhere among the arguments turns on touch support before the logo scene is
		// built, and the first screen is printed before any command is read.
		Console.Write(Setup(args.Contains("--touch")));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Run(line));
		}
	}

	public static string Setup(bool touch) {
		Engine.Reset();
		Engine.touchSupported = touch;
		Scenes.Register();
		Engine.Load("logo");
		return Screen();
	}

	public static string Run(string command) {
		// The line is split at most once, so "type" keeps the spaces in its text; a blank line
		// gives no words and prints nothing.
		string[] w = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return "";
		}
		string arg = w.Length > 1 ? w[1] : "";
		// The rest is split again for commands that take a name and a frame count; e.g. "key down
		// 12" gives a = {"down", "12"}.
		string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
			case "wait":
				// int.Parse throws on a missing or non-numeric count.
				Engine.Run(int.Parse(arg));
				break;
			case "key":
				Engine.keys.Add(a[0]);
				// The key is held for the given frames (1 by default), and then one more frame
				// runs with it released so the game sees it let go; "key space" runs 2 frames in
				// all.
				Engine.Run(a.Length > 1 ? int.Parse(a[1]) : 1);
				Engine.keys.Remove(a[0]);
				Engine.Run(1);
				break;
			case "click":
				// Without a name the click lands at (240,160), the centre of the camera's 480x320
				// screen.
				Engine.mousePosition = a.Length > 0 ? At(a[0]) : new Vector3(240, 160, 0);
				// mouseDown stays true for exactly one frame, which GetMouseButtonDown reads as a
				// single press.
				Engine.mouseDown = true;
				Engine.Run(1);
				Engine.mouseDown = false;
				break;
			case "touch":
				Engine.touches.Add(At(a[0]));
				Engine.Run(a.Length > 1 ? int.Parse(a[1]) : 1);
				// Clear drops every touch, not just this one, before the release frame.
				Engine.touches.Clear();
				Engine.Run(1);
				break;
			case "type":
				// Writes into the first active object named Text and runs no frame; with no such
				// object, Find gives null and this throws.
				GameObject.Find("Text").GetComponent<Text>().text = arg;
				break;
			default:
				return "unknown command: " + command + "\n";
		}
		return Screen();
	}

	static Vector3 At(string name) {
		// E.g. Pad_Up at world (-1.9,-0.8) with the camera at the origin gives screen (50,80).
		return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
	}

	public static string Screen() {
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("== scene " + Engine.scene + ", frame " + Engine.frame);
		GameObject fade = GameObject.Find("Fade");
		// Alpha 1.00 is a fully covered screen, 0.00 a clear one.
		sb.AppendLine("fade " + fade.GetComponent<SpriteRenderer>().color.a.ToString("0.00"));
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy)) {
			Text text = go.GetComponent<Text>();
			if (text != null && text.text != "") {
				// Each text is prefixed with its parent's name so that the windows' texts can be
				// told apart, and each further line is indented four spaces.
				sb.AppendLine((go.transform.parent == null ? "" : go.transform.parent.gameObject.name + "/") + go.name + ": " + text.text.Replace("\n", "\n    "));
			}
			if (go.GetComponent<CharParent>() != null && go.transform.childCount > 0) {
				// Each child sprite becomes one glyph, in child order, so the line reads as the
				// label's text.
				sb.AppendLine(go.name + ": " + string.Concat(go.transform.Cast<Transform>().Select(c => Glyph(c.GetComponent<SpriteRenderer>().sprite))));
			}
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.enabled && shown.Contains(go.name)) {
				sb.AppendLine("shown " + go.name + (sr.sprite == null ? "" : " " + sr.sprite.name));
			}
		}
		// The map is drawn only in the game scene once its background chips have been made.
		if (Engine.scene == "game" && GameObject.Find("BGParent_Main").transform.childCount > 0) {
			Field(sb);
		}
		GameObject sound = GameObject.Find("SoundManager");
		if (sound != null) {
			AudioSource bgm = sound.GetComponent<SoundManager>().bgmSource;
			sb.AppendLine("bgm " + (bgm.isPlaying ? bgm.clip.name + " " + bgm.volume.ToString("0.00") : "stopped"));
		}
		if (Engine.sounds.Count > 0) {
			sb.AppendLine("se " + string.Join(" ", Engine.sounds));
			// Sounds and opened addresses are cleared once printed, so each screen lists only what
			// happened since the screen before.
			Engine.sounds.Clear();
		}
		foreach (string url in Engine.urls) {
			sb.AppendLine("opened " + url);
		}
		Engine.urls.Clear();
		return sb.ToString();
	}

	static char Glyph(Sprite sprite) {
		int idx;
		// Skips the first five characters of the sprite's name and parses the rest as an index
		// into glyphs; a null sprite, a non-number or an index past the end prints '?'.
		return sprite != null && int.TryParse(sprite.name.Substring(5), out idx) && idx < glyphs.Length ? glyphs[idx] : '?';
	}

	static int Row(float y) {
		// Tiles are 24 pixels, and rows are counted from the top while y grows upward: for a map
		// 30 rows high, y 0 to 23 is row 29 and y 24 is row 28.
		return Game_StageInit.fldh - 1 - Mathf.FloorToInt(y / 24);
	}

	// The area, the hero's tile, the objects in view and the chips drawn around the hero (@).
	static void Field(StringBuilder sb) {
		int col = Mathf.FloorToInt(Game_MyCtrl.myx / 24);
		int row = Row(Game_MyCtrl.myy);
		sb.AppendLine("area " + Game_WarpJudge.area + " tile (" + col + "," + row + ")");
		sb.Append("objects");
		foreach (Transform t in GameObject.Find("ObjectParent").transform) {
			Vector3 p = t.position;
			// Positions are in world units, so times 100 gives pixels and adding the scroll gives
			// map pixels; each object prints as number(column,row).
			sb.Append(" " + t.GetComponent<Game_ObjectCtrl>().GetNum() + "(" + Mathf.FloorToInt((p.x * 100 + Game_FieldScrl.scrx) / 24) + "," + Row(p.y * 100 + Game_FieldScrl.scry) + ")");
		}
		sb.AppendLine();
		// In a chip's name, part 1 is its row from the bottom and part 2 its column; the key
		// becomes (column, row from the top) and the value the last character of its sprite name,
		// or '?' with no sprite.
		var chips = GameObject.Find("BGParent_Main").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.Select(t => (name: t.gameObject.name.Split('_'), sprite: t.GetComponent<SpriteRenderer>().sprite))
			.ToDictionary(c => (int.Parse(c.name[2]), Game_StageInit.fldh - 1 - int.Parse(c.name[1])), c => c.sprite == null ? '?' : c.sprite.name.Last());
		if (chips.Count == 0) {
			return;
		}
		// Prints the bounding box of the active chips from top to bottom; a cell with no chip is a
		// space, and the hero's tile shows @ in place of its chip.
		for (int r = chips.Keys.Min(k => k.Item2); r <= chips.Keys.Max(k => k.Item2); r++) {
			sb.Append("  ");
			for (int c = chips.Keys.Min(k => k.Item1); c <= chips.Keys.Max(k => k.Item1); c++) {
				sb.Append(c == col && r == row ? '@' : chips.TryGetValue((c, r), out char ch) ? ch : ' ');
			}
			sb.AppendLine();
		}
	}
}
