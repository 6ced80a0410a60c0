/*
 * Checks the scenes before the field: logo timing, the title buttons, the privacy link, name
 * checks and new-game values, the return from name entry, the opening and the sound test. Each
 * Play gets its own new prefs file, so no save exists unless a test writes one.
 */
using System;
using UnityEngine;
using Xunit;

// The logo, title, privacy link, name entry, opening and sound test.
public class StartTests {
	[Fact]
	public void LogoFadesInFadesOutAtFrame200AndLoadsTheTitleAt240() {
		Play p = new Play();
		// The logo fade is 0 at frame 199 and 1 at frame 239, and the title loads at frame 240.
		Assert.Contains("fade 0.00", p.Do("wait 199"));
		Assert.Contains("fade 1.00", p.Do("wait 40"));
		Assert.Contains("== scene logo", p.screen);
		Assert.Contains("== scene title", p.Do("wait 1"));
	}

	[Fact]
	public void TitleShowsContinueOnlyOnceASaveExists() {
		Play p = new Play();
		string s = p.Do("wait 241");
		Assert.Contains("CharParent_ButtonNewGameNC: NEW GAME", s);
		Assert.Contains("CharParent_ButtonSTestNC: SOUND TEST", s);
		Assert.Contains("Copyright: (C) BRINOBEX 2019-" + DateTime.Now.Year + "\n", s);
		Assert.DoesNotContain("CONTINUE", s);
		// With no save, clicking where Continue would be stays on the title.
		Assert.Contains("== scene title", p.Do("click Button_Continue", "wait 50"));

		// Setting ContData_Level alone is enough for a new Play on the same file to show CONTINUE.
		PlayerPrefs.SetInt("ContData_Level", 0);
		PlayerPrefs.Save();
		Assert.Contains("CharParent_ButtonContinueNC: CONTINUE", new Play(prefs: Engine.prefsPath).Do("wait 241"));
	}

	[Fact]
	public void PrivacyLinkOpensItsAddressOnlyWhenItIsClicked() {
		Play p = new Play();
		Assert.DoesNotContain("opened", p.Do("wait 241", "click"));
		Assert.Contains("opened https://www.game-studio.example/unity/privacy", p.Do("click PrivacyLink"));
	}

	[Fact]
	public void NameEntryRefusesEmptyAndLongNamesAndStartsANewGame() {
		Play p = new Play();
		p.Do("wait 241", "click Button_NewGame", "wait 46");
		Assert.Contains("CharParent_NEntryNC: NAME ENTRY", p.Do("wait 1"));
		// An empty name and a seven-letter name both play se_3 and stay in name entry; six letters
		// is accepted.
		Assert.Contains("se se_3", p.Do("type", "click Button_Start"));
		Assert.Contains("se se_3", p.Do("type ABCDEFG", "click Button_Start"));
		Assert.Contains("== scene entry", p.Do("wait 50"));

		// Coin and warpp are set to other values first, to show that a new game resets them to 50
		// and {0,1,1}.
		Game_WarpJudge.coin = 7;
		Game_WarpJudge.warpp = new[] { 5, 5, 5 };
		p.Do("type ABCDEF", "click Button_Start");
		Assert.Contains("se se_1", p.screen);
		Assert.Contains("== scene opening", p.Do("wait 46"));
		Assert.Equal("ABCDEF", Game_WarpJudge.pname);
		Assert.Equal(50, Game_WarpJudge.coin);
		Assert.Equal(new[] { 0, 1, 1 }, Game_WarpJudge.warpp);
		Assert.Equal(10, Game_MyCtrl.mylife);
		Assert.Equal(10, Game_MyCtrl.myexpn);
	}

	[Fact]
	public void NameEntryBackReturnsToTheTitle() {
		Play p = new Play();
		p.Do("wait 241", "click Button_NewGame", "wait 46", "wait 1", "click Button_OK");
		Assert.Contains("se se_2", p.screen);
		Assert.Contains("== scene title", p.Do("wait 46"));
	}

	[Fact]
	public void OpeningClickLoadsTheFieldAtArea0Tile1x1() {
		Play p = new Play();
		p.NewGame();
		Assert.Contains("== scene game", p.screen);
		Assert.Contains("area 0 tile (1,1)", p.screen);
		Assert.Contains("bgm bgm_0", p.screen);
	}

	[Fact]
	public void SoundTestStepsAndPlaysBothWaysAndGoesBack() {
		Play p = new Play();
		p.Do("wait 241", "click Button_STest", "wait 46");
		Assert.Contains("CharParent_BGMTrack: 00", p.Do("wait 1"));
		Assert.Contains("CharParent_SETrack: 00", p.screen);
		// The BGM track wraps from 00 back to 15, which plays bgm_14. Track 00 stops the music,
		// and 01 plays bgm_0.
		Assert.Contains("CharParent_BGMTrack: 15", p.Do("click Button_BPrev"));
		Assert.Contains("bgm bgm_14 0.50", p.Do("click Button_BPlay"));
		Assert.Contains("CharParent_BGMTrack: 00", p.Do("click Button_BNext"));
		Assert.Contains("bgm stopped", p.Do("click Button_BPlay"));
		Assert.Contains("bgm bgm_0 0.50", p.Do("click Button_BNext", "click Button_BPlay"));
		// The SE track wraps from 00 back to 09, and each number plays the clip of the same
		// number.
		Assert.Contains("CharParent_SETrack: 09", p.Do("click Button_SPrev"));
		Assert.Contains("se se_9", p.Do("click Button_SPlay"));
		Assert.Contains("se se_0", p.Do("click Button_SNext", "click Button_SPlay"));
		Assert.Contains("se se_2", p.Do("click Button_OK"));
		// Leaving takes 54 frames, and the title then has no music playing.
		Assert.Contains("== scene stest", p.Do("wait 54"));
		Assert.Contains("== scene title", p.Do("wait 1"));
		Assert.Contains("bgm stopped", p.screen);
	}
}
