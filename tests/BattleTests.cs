/*
 * Plays the game through Play, which sends the start program's commands and keeps the last screen
 * text, and checks both the printed lines and the game's static fields after battles, boss fights,
 * the ending and pad input. Each test seeds Random so the damage, flee and enemy rolls repeat from
 * run to run. Continue loads a save at an area and tile, plus named saved values; its first three
 * numbers match the printed "area N tile (x,y)". Encounter starts a battle, Do runs commands and
 * returns the screen they print, and Fight plays turns until the battle ends.
 */
using UnityEngine;
using Xunit;

// Battles, bosses, the ending with the staff roll, and the touch pad.
public class BattleTests {
	// After the player's action: the effect, the enemy's turn and its effect, then the command window again.
	const string enemyTurn = "wait 40|key space|wait 40|key space";

	/// <summary>
	/// Returns only the screen printed after the player's own keys; the enemy's side is then played
	/// out, so the next call starts again at the command window.
	/// </summary>
	static string Turn(Play p, params string[] keys) {
		string shown = p.Do(keys);
		p.Do(enemyTurn.Split('|'));
		return shown;
	}

	[Fact]
	public void AttackDoesFormulaDamageAndAWinGivesExperienceMoneyAndALevel() {
		Random.InitState(2);
		Play p = new Play();
		// Exp 9 against ExpN 10 means any win crosses the threshold, which is what makes the
		// level-up message appear.
		p.Continue(0, 20, 20, ("Level", 1), ("Attack", 20), ("Exp", 9), ("ExpN", 10), ("LifeM", 99), ("Life", 99), ("Coin", 0));
		p.Encounter();
		int enn = Game_BattleMain.enn;
		Assert.Contains(Game_BattleMain.b_name[enn, 0] + "が現れた！", p.screen);
		Assert.Contains("bgm bgm_9", p.screen);
		int life = Game_BattleMain.enlife;
		p.Do("key space");
		int damage = life - Game_BattleMain.enlife;
		Assert.Contains("に、" + damage + "ダメージ！", p.screen);
		// With Attack 20 the hit lands between 18 and 22 minus the enemy's b_status column 2; e.g.
		// a column 2 of 5 allows 13 to 17.
		Assert.InRange(damage, 18 - Game_BattleMain.b_status[enn, 2], 22 - Game_BattleMain.b_status[enn, 2]);
		string shown = p.Fight();
		Assert.Contains("を倒した！", shown);
		Assert.Contains("bgm bgm_11", shown);
		Assert.Contains("ABCは、レベル3になった！\n    特殊技「斬空砲」を習得した！", shown);
		// A win adds the enemy's b_status column 4 to experience and column 5 to coins, which
		// started at 9 and 0.
		Assert.Equal(9 + Game_BattleMain.b_status[enn, 4], Game_MyCtrl.myexp);
		Assert.Equal(Game_BattleMain.b_status[enn, 5], Game_WarpJudge.coin);
		Assert.Equal(2, Game_MyCtrl.mylevel);
		Assert.Equal(40, Game_MyCtrl.myexpn);
		Assert.InRange(Game_MyCtrl.mylifem, 106, 110);
		Assert.Contains("bgm bgm_0", p.screen);
	}

	[Fact]
	public void MovesSpendPowerHurtHealAndTeleportEndsTheBattle() {
		Random.InitState(4);
		Play p = new Play();
		p.Continue(0, 20, 20, ("Level", 10), ("MagicM", 99), ("Magic", 99), ("LifeM", 999), ("Life", 900), ("ItemList_0", 1));
		p.Encounter();
		int life = Game_BattleMain.enlife;
		Turn(p, "key down", "key space", "key space");
		// Magic is traced through the moves: 99 to 97 costs 2 for the first, 97 to 92 costs 5 for
		// the healing move, 92 to 82 costs 10 for the teleport.
		Assert.Equal(97, Game_MyCtrl.mymagic);
		Assert.InRange(life - Game_BattleMain.enlife, 8, 18);
		Assert.Contains("気集双腕を使った！\n    体力を、", Turn(p, "key down", "key space", "key down", "key space"));
		Assert.Equal(92, Game_MyCtrl.mymagic);
		Assert.Contains("回復剤を使った！", Turn(p, "key down", "key down", "key space", "key space"));
		// The single item in slot 0 is used up, so its count drops from 1 to 0.
		Assert.Equal(0, Game_WarpJudge.iteml[0]);
		Assert.Contains("から難なく逃れた！", p.Do("key down", "key space", "key down", "key down", "key down", "key space"));
		Assert.Equal(82, Game_MyCtrl.mymagic);
		p.Do("key space", "wait 40");
		// gamef 0 after the teleport's message and fade shows the game is back out of battle.
		Assert.Equal(0, Game_WarpJudge.gamef);
	}

	[Fact]
	public void FleeIsCaughtAboutOneTimeInFive() {
		Random.InitState(6);
		Play p = new Play();
		p.Continue(0, 20, 20, ("LifeM", 9999), ("Life", 9999));
		int caught = 0;
		// If each flee is caught one time in five and each catch adds another try, the expected
		// count c solves c = (30 + c) / 5, about 7.5; the range 2 to 15 leaves room for chance.
		for (int i = 0; i < 30; i++) {
			p.Encounter();
			string shown = p.Do("key up", "key space");
			while (shown.Contains("捕まった！")) {
				caught++;
				p.Do(enemyTurn.Split('|'));
				shown = p.Do("key up", "key space");
			}
			Assert.Contains("逃げ出した！", shown);
			p.Do("key space", "wait 40");
		}
		Assert.InRange(caught, 2, 15);
	}

	[Fact]
	public void DefeatShowsGameOverAndReturnsToTheTitle() {
		Random.InitState(2);
		Play p = new Play();
		// One life point, Attack 1 and Defence 0 make the fight end in the player's defeat, never
		// a win.
		p.Continue(0, 20, 20, ("LifeM", 1), ("Life", 1), ("Attack", 1), ("Defence", 0));
		p.Encounter();
		Assert.Contains("ABCは、氏んでしまった…。\n    　--- GAME OVER ---", p.Fight());
		Assert.Contains("== scene title", p.Do("wait 40"));
	}

	[Fact]
	public void Boss24TakesNoDamageUntilTheSprayAndStaysGoneOnceWon() {
		Random.InitState(5);
		Play p = new Play();
		// Two of item 0 are held; the fourth menu path below uses one on the boss to lift its
		// shield.
		p.Continue(3, 10, 14, ("Attack", 200), ("LifeM", 999), ("Life", 999), ("ItemList_0", 2));
		Assert.Contains("フヒヒヒッ！ ここは通さんぞ！", p.Do("key down"));
		Assert.Contains("bgm bgm_8", p.Do("key space"));
		Assert.Contains("モナファーが現れた！", p.Do("wait 40"));
		Assert.Contains("bgm bgm_10", p.screen);
		Assert.Contains("モナファーにダメージが入らない！", Turn(p, "key space"));
		Assert.Contains("モナファーの輪の輝きが消えた！", Turn(p, "key down", "key down", "key space", "key space"));
		Assert.Contains("モナファーを倒した！", p.Fight());
		Assert.Contains("モナファーは石に姿を変えた。", p.screen);
		Assert.True(Game_WarpJudge.bossf[0]);
		// " 46(" is object number 46 in the objects line; it must not come back after the boss is
		// won, nor after reloading with BossF_0 set.
		Assert.DoesNotContain(" 46(", p.Do("wait 64"));
		Assert.Contains("area 3 tile (10,16)", p.Do("key space", "key down 12", "key down 12"));
		p.Continue(3, 10, 14, ("BossF_0", 1));
		Assert.DoesNotContain(" 46(", p.screen);
	}

	[Fact]
	public void Boss27NeedsTheGradeSixGloveAndItsMagicKillsWithoutTheVest() {
		Random.InitState(7);
		Play p = new Play();
		p.Continue(8, 4, 6, ("Attack", 999), ("LifeM", 9999), ("Life", 9999), ("Weapon_0", 5), ("Weapon_1", 5));
		Assert.Contains("bgm bgm_10", p.Do("key up", "key space", "wait 40"));
		Assert.Equal(27, Game_BattleMain.enn);
		// Each round attacks once and then reads the enemy's turn; the loop stops when the boss
		// uses its magic, which must leave the player at zero life or less.
		for (int i = 0; i < 30; i++) {
			Assert.Contains("翼竜王とてノにダメージが入らない！", p.Do("key space"));
			if (p.Do("wait 40", "key space").Contains("飛翔炎撃波を使った！")) {
				break;
			}
			p.Do("wait 40", "key space");
		}
		Assert.True(Game_MyCtrl.mylife <= 0);
		Assert.Contains("GAME OVER", p.Do("wait 40", "key space"));
	}

	[Fact]
	public void BeatingTheLastBossRollsTheEndingAndAClickReturnsToTheTitle() {
		Random.InitState(8);
		Play p = new Play();
		p.Continue(8, 4, 6, ("Attack", 999), ("LifeM", 9999), ("Life", 9999), ("Weapon_0", 6), ("Weapon_1", 6));
		p.Do("key up", "key space", "wait 40");
		Assert.Contains("翼竜王とてノを倒した！", p.Fight());
		Assert.Contains("とてノをZIPボックスに封印した。", p.screen);
		Assert.Contains("== scene staffr", p.Do("key space", "wait 32"));
		Assert.Contains("StaffRText: とてノが封印されたことでならず者達は", p.Do("wait 300"));
		// The waits follow the staff roll's timing: the story text, then the music fading to 0.00,
		// then the credits with the icons and the next track.
		Assert.Contains("bgm bgm_1 0.00", p.Do("wait 2200"));
		string credits = p.Do("wait 520");
		Assert.Contains("StaffRText: \u3000", credits);
		Assert.Contains("Jisaku Jien", credits);
		Assert.Contains("shown Icon icChr_1", credits);
		Assert.Contains("bgm bgm_14 0.50", credits);
		Assert.Contains("StaffRText: Thanks For Playing!!", p.Do("wait 17000"));
		Assert.Contains("== scene title", p.Do("click", "wait 46"));
	}

	[Fact]
	public void TouchPadShowsOnATouchDeviceAndWalksAndOpensTheMenu() {
		Play p = new Play(touch: true);
		p.Continue(9, 17, 23);
		Assert.Contains("shown GamePad", p.screen);
		// Holding Pad_Up for 12 frames moves the hero one tile up, from row 23 to 22; without
		// touch support the same touch leaves the hero in place.
		Assert.Contains("area 9 tile (17,22)", p.Do("touch Pad_Up 12"));
		Assert.Contains("area 9 tile (16,22)", p.Do("touch Pad_Left 12"));
		Assert.Contains("Window_FieldS/Text: ⇒状態", p.Do("touch Pad_Menu"));
		p = new Play();
		p.Continue(9, 17, 23);
		Assert.DoesNotContain("GamePad", p.screen);
		Assert.Contains("area 9 tile (17,23)", p.Do("touch Pad_Up 12"));
	}
}
