/*
 * Each test enters scene game through Play.Continue, which saves an area, a tile and any extra
 * values and then loads them from the title. It then sends keys and waits, and checks the text
 * screen and the static fields of Game_MyCtrl and Game_WarpJudge. Because those fields are static,
 * a test can set them between commands to shape the next case, such as emptying a bag slot or
 * cutting the money. Step holds a direction for 12 frames, which moves the hero one tile.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Scene game: walking, warps, encounters, the menu, chests, talk, shops, inn and save.
public class FieldTests {
	[Fact]
	public void HeroWalksATileAtATimeAndObjectsComeAndGo() {
		Play p = new Play();
		p.Continue(9, 17, 23);
		Assert.Contains("area 9 tile (17,23)", p.screen);
		// Objects are listed as a number followed by their tile; only those near the hero are
		// listed.
		Assert.Contains(" 6(17,24)", p.screen);
		Assert.Contains("  11111111@11\n", p.screen);
		Assert.Contains("area 9 tile (18,23)", p.Step("right"));
		Assert.Contains("area 9 tile (19,23)", p.Step("right"));
		// The third step right leaves the hero at column 19, so column 20 cannot be entered.
		Assert.Contains("area 9 tile (19,23)", p.Step("right"));
		Assert.DoesNotContain(" 45(17,10)", p.screen);
		for (int i = 0; i < 9; i++) {
			p.Step("up");
		}
		// Nine steps up from row 23 reach row 14. Here object 45 at row 10 appears and object 6 at
		// row 24 is gone.
		Assert.Contains("area 9 tile (19,14)", p.screen);
		Assert.Contains(" 45(17,10)", p.screen);
		Assert.DoesNotContain(" 6(17,24)", p.screen);
	}

	[Fact]
	public void WaterBlocksTheHero() {
		Play p = new Play();
		p.Continue(0, 10, 13);
		Assert.Contains("area 0 tile (10,13)", p.Step("down"));
		// The hero is the @ in the map row, and the tile under it is a 7, the tile that stops the
		// step down.
		Assert.Contains("  00000000@00000000\n  00000000777700000\n", p.screen);
	}

	[Fact]
	public void WarpsLoadTheTargetAreaAndChangeTheMusic() {
		Play p = new Play();
		// Tile (27,2) in area 0 warps up to area 9 at (17,23), and stepping down from there warps
		// back.
		p.Continue(0, 27, 2);
		Assert.Contains("bgm bgm_0", p.screen);
		p.Step("up");
		Assert.Contains("area 9 tile (17,23)", p.screen);
		Assert.Contains("bgm bgm_2", p.screen);
		p.Step("down");
		Assert.Contains("area 0 tile (27,2)", p.screen);
		Assert.Contains("bgm bgm_0", p.screen);
	}

	[Fact]
	public void RandomBattlesComeInAreas0To7OnlyFromTheAreasGroup() {
		// The fixed seed makes the battle count reproducible. The huge stats let Fight end each
		// battle with space presses alone.
		Random.InitState(1);
		Play p = new Play();
		p.Continue(0, 20, 20, ("Attack", 999), ("LifeM", 999), ("Life", 999));
		int battles = 0;
		for (int i = 0; i < 100; i++) {
			p.Step(i % 2 == 0 ? "left" : "right");
			if (Game_WarpJudge.gamef == 1) {
				battles++;
				Assert.InRange(Game_BattleMain.enn, 6, 8);
				p.Fight();
			}
		}
		Assert.InRange(battles, 2, 12);
		// Area 9 gives no battle in 100 steps, so gamef must stay 0.
		p.Continue(9, 17, 23);
		for (int i = 0; i < 100; i++) {
			p.Step(i % 2 == 0 ? "left" : "right");
			Assert.Equal(0, Game_WarpJudge.gamef);
		}
	}

	[Fact]
	public void MenuShowsStatusAndLocksUnlearntMoves() {
		Play p = new Play();
		p.Continue(9, 5, 5);
		Assert.Contains("Window_FieldS/Text: ⇒状態", p.Do("key space"));
		Assert.Contains("Window_Status/Text: 体力上限：10", p.Do("key space"));
		Assert.DoesNotContain("Window_", p.Do("key space"));
		// At level 0 no move is learnt, so the move list shows only --- and picking it gives the
		// refusal message.
		Assert.Contains("Window_MagicList/Text: ⇒---", p.Do("key space", "key down", "key space"));
		Assert.Contains("技を覚えていない！", p.Do("key space"));
		Assert.DoesNotContain("Window_", p.Do("key space"));
		Assert.DoesNotContain("Window_", p.Do("key space", "key up", "key space"));
	}

	[Fact]
	public void FieldMovesHealCostOrAreRefunded() {
		Play p = new Play();
		// Level 4 gives two moves. The second costs more than the 4 power held.
		p.Continue(9, 5, 5, ("Level", 4), ("LifeM", 80), ("Life", 1), ("MagicM", 9), ("Magic", 4));
		Assert.Contains("技力が足りない！", p.Do("key space", "key down", "key space", "key down", "key space"));
		Game_MyCtrl.mymagic = 9;
		// With power at 9, the second move heals 30 to 45 from life 1 and costs 5, leaving 4.
		p.Do("key space", "key space", "key down", "key space", "key down", "key space");
		Assert.Contains("気集双腕を使った！", p.screen);
		Assert.InRange(Game_MyCtrl.mylife, 31, 46);
		Assert.Equal(4, Game_MyCtrl.mymagic);
		// The first move does nothing here, and its cost is given back, so power stays at 4.
		p.Do("key space", "key space", "key down", "key space", "key space");
		Assert.Contains("しかし何もおこらない！", p.screen);
		Assert.Equal(4, Game_MyCtrl.mymagic);
	}

	[Fact]
	public void FieldItemsHealOnceSprayDoesNothingBoxOnlyAtTheGap() {
		Play p = new Play();
		// Bag values are item numbers: 1 heals, 2 is the spray and 3 is the box.
		p.Continue(9, 5, 5, ("LifeM", 80), ("Life", 1), ("ItemList_0", 1), ("ItemList_1", 2), ("ItemList_2", 3));
		Assert.Contains("Window_ItemList/Text: ⇒回復剤\n    　天使除け\n    　ＺＩＰ箱\n    　---", p.Do("key space", "key down", "key down", "key space"));
		Assert.Contains("回復剤を使った！\n    体力を、", p.Do("key space"));
		// Using the heal empties its slot and adds 20 to 30 life to the 1 left.
		Assert.Equal(0, Game_WarpJudge.iteml[0]);
		Assert.InRange(Game_MyCtrl.mylife, 21, 31);
		Assert.Contains("天使除けを使った！\n    しかし何もおこらない！", p.Do("key space", "key space", "key down", "key down", "key space", "key down", "key space"));
		Assert.Contains("ＺＩＰ箱を使った！\n    しかし何もおこらない！", p.Do("key space", "key space", "key down", "key down", "key space", "key down", "key down", "key space"));
		// The box away from area 4's gap leaves the bridge flag unset.
		Assert.False(Game_WarpJudge.bridgef);
	}

	[Fact]
	public void BoxBuildsTheBridgeAtArea4AndItStays() {
		// The seed keeps the walk reproducible in area 4, where random battles can start.
		Random.InitState(3);
		Play p = new Play();
		p.Continue(4, 34, 6, ("ItemList_0", 3));
		// The tile right of the hero is a 7 until the box turns it into a 6. The hero can then
		// walk two tiles to (36,6).
		Assert.Contains("  00000000@7000\n", p.screen);
		p.Do("key space", "key down", "key down", "key space", "key space");
		Assert.Contains("橋が繋がったよ！", p.screen);
		Assert.Contains("  00000000@6000\n", p.screen);
		p.Do("key space");
		Assert.Contains("area 4 tile (36,6)", p.Do("key right 12", "key right 12"));
		// A save with BridgeF 1 shows the 6 straight away, so the bridge is kept.
		p.Continue(4, 34, 6, ("BridgeF", 1));
		Assert.Contains("  00000000@6000\n", p.screen);
	}

	[Fact]
	public void ChestsGiveTheirThingOnceAndRefuseAFullBag() {
		Play p = new Play();
		// All ten bag slots are full, so the chest refuses and its flag itemf[7] stays false.
		p.Continue(0, 4, 1, ("ItemList_0", 1), ("ItemList_1", 1), ("ItemList_2", 1), ("ItemList_3", 1), ("ItemList_4", 1),
			("ItemList_5", 1), ("ItemList_6", 1), ("ItemList_7", 1), ("ItemList_8", 1), ("ItemList_9", 1));
		Assert.Contains("回復剤を見つけたが\n    持ちきれない。", p.Do("key right"));
		Assert.False(Game_WarpJudge.itemf[7]);
		// With slot 4 emptied, the heal goes into that slot.
		Game_WarpJudge.iteml[4] = 0;
		Assert.Contains("回復剤をゲット！", p.Do("key space", "key right"));
		Assert.Equal(1, Game_WarpJudge.iteml[4]);
		// A third try opens no talk window, and the chest now shows sprite Chr_16.
		Assert.DoesNotContain("Window_Talk", p.Do("key space", "key right"));
		Assert.Equal("Chr_16", GameObject.Find("ObjectParent").transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
		p.Continue(1, 1, 2, ("Coin", 5));
		// The area 1 chest adds 100 to the 5 held, giving 105.
		Assert.Contains("100ワラルをゲット！", p.Do("key up"));
		Assert.Equal(105, Game_WarpJudge.coin);
	}

	[Fact]
	public void PeopleSayTheAreasLine() {
		Play p = new Play();
		p.Continue(9, 1, 11, ("Exp", 3), ("ExpN", 10));
		// The line shows ExpN minus Exp: 10 - 3 = 7.
		Assert.Contains("Window_Talk/Text_0: キミが次のレベルになるには、\n    あと7の経験が要るよ。", p.Do("key up"));
		p.Continue(1, 3, 5);
		Assert.Contains("Window_Talk/Text_0: 東部はならず者の巣窟だ。", p.Do("key up"));
	}

	[Fact]
	public void ShopSellsWithTradeInAndRefusesLesserGoodsFullBagAndTooLittleMoney() {
		Play p = new Play();
		// Weapon_0 of 1 is the first glove. Buying the 200 glove takes back the old one for 75, so
		// 1000 - 200 + 75 = 875.
		p.Continue(9, 3, 4, ("Coin", 1000), ("Weapon_0", 1));
		Assert.Contains("Window_Talk/Text_1: 　回復剤 - 20ワラル", p.Do("key up"));
		Assert.Contains("Window_Talk/Text_1: 　Ｄ級グローブ - 200ワラル", p.Do("key right", "key right"));
		Assert.Contains("今まで持っていたグローブは\n    75ワラルで引き取らせてもらうね。\n    まいどあり！", p.Do("key space"));
		Assert.Equal(875, Game_WarpJudge.coin);
		Assert.Equal(2, Game_MyCtrl.mywpn[0]);
		// A glove worse than the one held is refused, and no money moves.
		Assert.Contains("もっといいグローブがあるじゃないか。", p.Do("key space", "key up", "key right", "key space"));
		Assert.Equal(875, Game_WarpJudge.coin);
		Assert.Contains("Ｅ級ベスト - 100ワラル", p.Do("key space", "key up", "key left", "key left", "key left"));
		Assert.Contains("まいどあり！", p.Do("key space"));
		Assert.Equal(1, Game_MyCtrl.mywpn[1]);
		// A full bag and then 10 coins against the 20 heal each bring their refusal, and the coins
		// stay at 10.
		Game_WarpJudge.iteml = Enumerable.Repeat(1, 10).ToArray();
		Assert.Contains("欲張りだ！", p.Do("key space", "key up", "key space"));
		Game_WarpJudge.coin = 10;
		Assert.Contains("お金が足りないよ。", p.Do("key space", "key up", "key space"));
		Assert.Equal(10, Game_WarpJudge.coin);
	}

	[Fact]
	public void InnTakesItsFeeAndRestoresLifeAndPowerOvernight() {
		Play p = new Play();
		// The 10 fee leaves 12 - 10 = 2. The night fade plays bgm_13. Morning fills life to 30 and
		// power to 9, and the music returns to bgm_2.
		p.Continue(10, 6, 3, ("Coin", 12), ("LifeM", 30), ("Life", 1), ("MagicM", 9), ("Magic", 0));
		Assert.Contains("一泊10ワラル", p.Do("key up"));
		Assert.Contains("まいどあり！ しっかり休んでいってくれ！", p.Do("key space"));
		Assert.Equal(2, Game_WarpJudge.coin);
		string night = p.Do("key space");
		Assert.Contains("おやしみなさい", night);
		Assert.Contains("shown Sleep_Fade", night);
		Assert.Contains("bgm bgm_13", night);
		string morning = p.Do("key space");
		Assert.Contains("おはよう！", morning);
		Assert.DoesNotContain("Sleep_Fade", morning);
		Assert.Contains("bgm bgm_2", morning);
		Assert.Equal(30, Game_MyCtrl.mylife);
		Assert.Equal(9, Game_MyCtrl.mymagic);
		// Two coins are now below the fee, so the next stay is refused.
		Assert.Contains("お金が足りないよ。", p.Do("key space", "key up", "key space"));
	}

	[Fact]
	public void SaveThenContinueAfterARestartBringsEveryValueBack() {
		Play p = new Play();
		// The tile above (11,4) is the save point. Up then space saves the values set below.
		p.Continue(9, 11, 4);
		Game_MyCtrl.mylevel = 3;
		Game_MyCtrl.mylife = 21;
		Game_MyCtrl.mywpn[1] = 4;
		Game_WarpJudge.pname = "ギコ";
		Game_WarpJudge.coin = 321;
		Game_WarpJudge.iteml[9] = 3;
		Game_WarpJudge.itemf[5] = true;
		Game_WarpJudge.bossf[2] = true;
		Game_WarpJudge.bridgef = true;
		Assert.Contains("確かに保存致しました！", p.Do("key up", "key space"));

		// These two are cleared after saving, so only the load can set them true again.
		Game_WarpJudge.bridgef = false;
		Game_WarpJudge.itemf[5] = false;
		// Restart keeps Engine.prefsPath, so the title finds the save just written.
		p.Restart();
		p.Do("wait 241", "click Button_Continue", "wait 46");
		Assert.Contains("area 9 tile (11,4)", p.Do("wait 1"));
		Assert.Equal(3, Game_MyCtrl.mylevel);
		Assert.Equal(21, Game_MyCtrl.mylife);
		Assert.Equal(4, Game_MyCtrl.mywpn[1]);
		Assert.Equal("ギコ", Game_WarpJudge.pname);
		Assert.Equal(321, Game_WarpJudge.coin);
		Assert.Equal(3, Game_WarpJudge.iteml[9]);
		Assert.True(Game_WarpJudge.itemf[5]);
		Assert.True(Game_WarpJudge.bossf[2]);
		Assert.True(Game_WarpJudge.bridgef);
	}
}
