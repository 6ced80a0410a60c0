// The engine's part of the game: builds in code the scenes, prefabs and input settings that Unity's
// scene files and Input Manager would hold (those are not written here).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Objects sit on layer 8 and the five pad buttons on layers 9 to 13, one each, so a layer mask
	/// can pick out a single pad.
	/// </summary>
	const int objectLayer = 8;
	const int padLayer = 9;

	public static void Register() {
		// Each axis lists its negative key first, so GetAxisRaw gives -1 for left or down, +1 for
		// right or up, and 0 for both or neither.
		Engine.axes["Arrow_X"] = new[] { "left", "right" };
		Engine.axes["Arrow_Y"] = new[] { "down", "up" };
		Engine.buttons["Menu"] = "space";

		GameObject chip = Make("BGChip");
		chip.AddComponent<SpriteRenderer>();
		chip.AddComponent<BGChip>();
		// RegisterPrefab takes the object out of the scene; Instantiate copies its public fields,
		// so the sprite arrays set here carry over into every copy.
		Engine.RegisterPrefab("Prefabs/BGChip", chip);
		GameObject font = Make("CharChip");
		font.AddComponent<SpriteRenderer>();
		font.AddComponent<CharChip>();
		Engine.RegisterPrefab("Prefabs/CharChip", font);
		GameObject ob = Make("Object");
		ob.layer = objectLayer;
		ob.AddComponent<SpriteRenderer>();
		ob.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		// Blank gives 17 sprites named Chr_0 to Chr_16.
		ob.AddComponent<Game_ObjectCtrl>().Chr = Blank("Chr", 17);
		Engine.RegisterPrefab("Prefabs/Object", ob);

		// Each builder runs inside Engine.Load once the old objects are gone; its behaviours get
		// Awake after it returns and Start on the first frame.
		Engine.RegisterScene("logo", () => {
			// false keeps the logo scene from making a SoundManager.
			Common(false);
			Make("RogoTimer").AddComponent<RogoTimer>();
		});
		Engine.RegisterScene("title", () => {
			Common(true);
			Label("CharParent_ButtonNewGameNC", -0.3f, -0.3f);
			Label("CharParent_ButtonContinueNC", -0.3f, -0.6f);
			Label("CharParent_ButtonSTestNC", -0.3f, -0.9f);
			Make("Copyright", 0, -1.45f).AddComponent<Text>();
			// Each button sits at its label's height, so a click at the button's position lands in
			// its 0.5 by 0.25 collider.
			Button("Button_NewGame", 0, -0.3f);
			Button("Button_Continue", 0, -0.6f);
			Button("Button_STest", 0, -0.9f);
			Button("PrivacyLink", 1.9f, -1.45f).AddComponent<Title_PrivacyLink>();
			Make("Title_ButtonCtrl").AddComponent<Title_ButtonCtrl>();
		});
		Engine.RegisterScene("entry", () => {
			Common(true);
			Label("CharParent_NEntryNC", -0.4f, 1.2f);
			Label("CharParent_ButtonOKNC", -1.0f, -1.0f);
			Label("CharParent_ButtonStartNC", 0.8f, -1.0f);
			// The object named Text is the one the start program's type command writes into.
			Make("Text").AddComponent<Text>();
			Button("Button_Start", 1.0f, -1.0f);
			Button("Button_OK", -0.8f, -1.0f);
			Make("Entry_ButtonCtrl").AddComponent<Entry_ButtonCtrl>();
		});
		Engine.RegisterScene("opening", () => {
			Common(true);
			Make("Opening_ButtonCtrl").AddComponent<Opening_ButtonCtrl>();
		});
		Engine.RegisterScene("game", () => {
			Common(true);
			// Five masks in pad order: 1 << 9 = 512 for Pad_Up up to 1 << 13 = 8192 for Pad_Menu.
			Make("Game_GetButton").AddComponent<Game_GetButton>().ckLM = Enumerable.Range(padLayer, 5).Select(l => (LayerMask)(1 << l)).ToArray();
			GameObject pad = Make("GamePad", -1.9f, -1.1f);
			pad.AddComponent<SpriteRenderer>();
			pad.AddComponent<GPadErase>();
			pad.AddComponent<GPadHide>();
			string[] pads = { "Pad_Up", "Pad_Down", "Pad_Left", "Pad_Right", "Pad_Menu" };
			float[,] at = { { -1.9f, -0.8f }, { -1.9f, -1.4f }, { -2.2f, -1.1f }, { -1.6f, -1.1f }, { 2.0f, -1.3f } };
			for (int i = 0; i < 5; i++) {
				GameObject b = Make(pads[i], at[i, 0], at[i, 1]);
				// Pad i gets layer 9 + i, so ckLM[i] matches only that pad.
				b.layer = padLayer + i;
				b.AddComponent<BoxCollider2D>().size = new Vector2(0.28f, 0.28f);
				// Setting the parent keeps each pad where it was made, and hiding GamePad hides
				// all five through activeInHierarchy.
				b.transform.parent = pad.transform;
			}
			string[] windows = { "Window_Name", "Window_FieldS", "Window_Status", "Window_MagicList", "Window_ItemList", "Window_Talk" };
			for (int i = 0; i < 6; i++) {
				GameObject w = Make(windows[i]);
				// wiid is the window's index in this list, 0 for Window_Name up to 5 for
				// Window_Talk; only Window_Talk gets two text lines.
				w.AddComponent<Game_WindowCtrl>().wiid = i;
				foreach (string t in i == 5 ? new[] { "Text_0", "Text_1" } : new[] { "Text" }) {
					Make(t).AddComponent<Text>().transform.parent = w.transform;
				}
			}
			Make("BG_Back").AddComponent<SpriteRenderer>();
			Make("ObjectParent").AddComponent<Game_ObjectBorn>();
			GameObject my = Make("My");
			my.AddComponent<SpriteRenderer>();
			Game_MyCtrl myCtrl = my.AddComponent<Game_MyCtrl>();
			myCtrl.Chr = Blank("Chr", 4);
			// 1 << 8 = 256, the object layer's mask.
			myCtrl.obLM = 1 << objectLayer;
			GameObject battle = Make("Battle_Fade");
			// The battle sprites start disabled; the start program lists them only while enabled.
			battle.AddComponent<SpriteRenderer>().enabled = false;
			battle.AddComponent<Game_BattleMain>().Chr = Blank("Chr", 28);
			foreach (string name in new[] { "Battle_Enemy", "Battle_Effect", "Battle_Damage", "Sleep_Fade" }) {
				Make(name).AddComponent<SpriteRenderer>().enabled = false;
			}
			// The start program checks this object's children to decide whether to draw the map.
			GameObject main = Make("BGParent_Main");
			main.AddComponent<BGParent>();
			main.AddComponent<Game_StageInit>();
			main.AddComponent<Game_WarpJudge>();
			main.AddComponent<Game_FieldScrl>();
		});
		Engine.RegisterScene("staffr", () => {
			Common(true);
			foreach (string name in new[] { "Icon", "My", "backg" }) {
				Make(name).AddComponent<SpriteRenderer>();
			}
			Make("StaffRText").AddComponent<Text>();
			StaffR_FieldScrl roll = Make("StaffR_FieldScrl").AddComponent<StaffR_FieldScrl>();
			// 29 sprites icChr_0 to icChr_28 and 5 sprites myChr_0 to myChr_4.
			roll.icChr = Blank("icChr", 29);
			roll.myChr = Blank("myChr", 5);
		});
		Engine.RegisterScene("stest", () => {
			Common(true);
			Label("CharParent_STestNC", -0.6f, 1.3f);
			Label("CharParent_BGMNC", -1.5f, 0.5f);
			Label("CharParent_SENC", -1.5f, -0.3f);
			Label("CharParent_ButtonBGMPlayNC", 1.2f, 0.5f);
			Label("CharParent_ButtonSEPlayNC", 1.2f, -0.3f);
			Label("CharParent_ButtonOKNC", -0.2f, -1.2f);
			Label("CharParent_BGMTrack", 0, 0.5f);
			Label("CharParent_SETrack", 0, -0.3f);
			// Only this scene's Button_OK also gets a SpriteRenderer.
			Button("Button_OK", 0, -1.2f).AddComponent<SpriteRenderer>();
			Button("Button_BNext", 0.6f, 0.5f);
			Button("Button_BPrev", -0.6f, 0.5f);
			Button("Button_BPlay", 1.4f, 0.5f);
			Button("Button_SNext", 0.6f, -0.3f);
			Button("Button_SPrev", -0.6f, -0.3f);
			Button("Button_SPlay", 1.4f, -0.3f);
			Make("STest_ButtonCtrl").AddComponent<STest_ButtonCtrl>();
		});
	}

	static GameObject Make(string name, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static Sprite[] Blank(string array, int count) {
		// E.g. Blank("Chr", 3) gives sprites named Chr_0, Chr_1 and Chr_2.
		return Enumerable.Range(0, count).Select(i => new Sprite { name = array + "_" + i }).ToArray();
	}

	static void Label(string name, float x, float y) {
		Make(name, x, y).AddComponent<CharParent>();
	}

	static GameObject Button(string name, float x, float y) {
		GameObject go = Make(name, x, y);
		go.tag = name;
		// 0.5 by 0.25 units is 50 by 25 screen pixels at the camera's 100 pixels a unit.
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.25f);
		return go;
	}

	// Every scene has the camera and the fade; all but the logo make a sound manager when none was kept.
	static void Common(bool sound) {
		// The camera sits at the origin, so world (0,0) is screen (240,160).
		Make("Main Camera").AddComponent<Camera>();
		GameObject fade = Make("Fade");
		fade.AddComponent<SpriteRenderer>();
		fade.AddComponent<FadeChange>();
		// A SoundManager left from the previous scene, which Load did not remove, is found here
		// and reused, keeping its sources and tracks.
		if (sound && GameObject.Find("SoundManager") == null) {
			GameObject go = Make("SoundManager");
			SoundManager sm = go.AddComponent<SoundManager>();
			// Both sources are AudioSources on one object, and GetComponent would give only the
			// first, so each is assigned by reference.
			sm.bgmSource = go.AddComponent<AudioSource>();
			sm.seSource = go.AddComponent<AudioSource>();
			// 15 clips bgm_0 to bgm_14 and 10 clips se_0 to se_9.
			sm.bgmtrack = Enumerable.Range(0, 15).Select(i => new AudioClip { name = "bgm_" + i }).ToArray();
			sm.setrack = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "se_" + i }).ToArray();
		}
	}
}
