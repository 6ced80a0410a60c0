/*
 * Runs one of the game's text windows. Its role is picked by wiid, and each role's menu is built
 * in ShowWindow and driven by key presses in Update. ShowWindow fills wicho and the Text slots
 * that Start found, and resets wicsr. Update acts only while the window is shown and
 * Game_WarpJudge.activew equals wiid, so only one window at a time takes input. A selection opens
 * or hides other windows through bgWJ.wiWC and writes shared static state on Game_WarpJudge,
 * Game_MyCtrl and Game_BattleMain. Game_WarpJudge.gamef decides between field behaviour (0) and
 * battle behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_WindowCtrl : MonoBehaviour {
	/// <summary>
	/// Picks the window's role: 0 status summary, 1 command menu, 2 status detail, 3 techniques, 4
	/// items, 5 message/shop/inn/save. The code always opens wiWC[n] together with setting activew
	/// to n, so the wiWC index and wiid are expected to match.
	/// </summary>
	public int      wiid;
	/// <summary>
	/// Set by every ShowWindow call and read by GetShowF; while false, Update ignores all input.
	/// </summary>
	private bool    wisf;
	/// <summary>
	/// Holds the num passed to ShowWindow; for wiid 5 it selects message (0), shop (1), inn (2) or
	/// save (3) handling in Update.
	/// </summary>
	private int     win;
	/// <summary>
	/// Index into wicho that is marked with the arrow; reset to 0 on every show and kept in range
	/// by wrapping modulo wicho.Length.
	/// </summary>
	private int     wicsr;
	/// <summary>
	/// In every menu here, the final entry is the back or end choice, and Update detects it as
	/// wicho.Length - 1.
	/// </summary>
	private string[]      wicho;
	/// <summary>
	/// Two slots: only wiid 5 uses both (Text_0 for the message, Text_1 for the choice line); other
	/// windows use slot 0 only.
	/// </summary>
	private Text[]        textTX = new Text[2];

	private Game_BattleMain bfBM;
	private Game_WarpJudge  bgWJ;
	private SoundManager    soundM;
	
	/// <summary>
	/// Row 0 holds gloves and row 1 holds vests; the column is the grade stored in
	/// Game_MyCtrl.mywpn[row], where 0 means none and 1-6 run from E to S.
	/// </summary>
	public static string[,] b_wname = new string[,]
	{
		{ "なし", "Ｅ級グローブ", "Ｄ級グローブ", "Ｃ級グローブ", "Ｂ級グローブ", "Ａ級グローブ", "Ｓ級グローブ" },
		{ "なし", "Ｅ級ベスト",   "Ｄ級ベスト",   "Ｃ級ベスト",   "Ｂ級ベスト",   "Ａ級ベスト",   "Ｓ級ベスト"   },
	};
	/// <summary>
	/// Indexed by the item ids kept in Game_WarpJudge.iteml; id 0 gives "---", which the item menu
	/// treats as an empty slot, and the shop stores id 1 when selling recovery.
	/// </summary>
	public static string[] b_iname = new string[]
	{
		"---", "回復剤", "天使除け", "ＺＩＰ箱",
	};

	/// <summary>
	/// Indexed by b_sid values: 0 is recovery, 1-5 are gloves E-A and 6-10 are vests E-A, so a
	/// vest's grade is its id minus 5.
	/// </summary>
	public static string[] b_sname = new string[]
	{
		"回復剤",
		"Ｅ級グローブ", "Ｄ級グローブ", "Ｃ級グローブ", "Ｂ級グローブ", "Ａ級グローブ",
		"Ｅ級ベスト",   "Ｄ級ベスト",   "Ｃ級ベスト",   "Ｂ級ベスト",   "Ａ級ベスト",
	};
	/// <summary>
	/// Row is Game_WarpJudge.area - 9, so only areas 9-12 have a shop row; the five columns list
	/// that shop's goods. Example: area 10 gives {0,2,3,7,8}, which is recovery, D glove, C glove,
	/// D vest and C vest.
	/// </summary>
	public static int[,] b_sid = new int[,]
	{
		{  0,  1,  2,  6,  7 },
		{  0,  2,  3,  7,  8 },
		{  0,  3,  4,  8,  9 },
		{  0,  4,  5,  9, 10 },
	};
	/// <summary>
	/// Same rows as b_sid: columns 0-4 are the prices of those goods and column 5 is the inn price,
	/// for example 20 in area 11.
	/// </summary>
	public static int[,] b_scost = new int[,]
	{
		{  20,  100,  200,  100,  200,   5 },
		{  30,  200,  500,  200,  500,  10 },
		{  50,  500, 1000,  500, 1000,  20 },
		{  80, 1000, 2500, 1000, 2500,  35 },
	};
	/// <summary>
	/// Trade-in value of the equipment being replaced: index grade-1 for gloves and grade+4 for
	/// vests. Example: an old C glove (grade 3) gives index 2, which pays 250.
	/// </summary>
	public static int[] b_sprofit = new int[]
	{
		75, 150, 250, 500, 1250,
		75, 150, 250, 500, 1250,
	};

	/// <summary>
	/// Paired by index with b_mcost, and that index is also wicsr in the technique menu.
	/// </summary>
	public static string[] b_mname = new string[]
	{
		"斬空砲", "気集双腕", "烈光脚", "瞬間移動", "降燕拳",
	};
	/// <summary>
	/// Subtracted from Game_MyCtrl.mymagic when a technique is chosen.
	/// </summary>
	public static int[] b_mcost = new int[]
	{
		2, 5, 7, 10, 14,
	};

	/// <summary>
	/// Window 5 has children Text_0 and Text_1, while the others have a single child "Text". If any
	/// named object is missing, the chained GetComponent throws NullReferenceException.
	/// </summary>
	void Start(){
		if(wiid == 5){
			for(int i=0; i<2; i++){
				textTX[i] = transform.Find("Text_" + i.ToString()).GetComponent<Text>();
			}
		} else {
			textTX[0] = transform.Find("Text").GetComponent<Text>();
		}
		bfBM = GameObject.Find("Battle_Fade").GetComponent<Game_BattleMain>();
		bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Update(){
		string    wstr = string.Empty;

		// This gate stops hidden or covered windows from reacting to the same key press as the
		// active one.
		if(wisf && Game_WarpJudge.activew == wiid){
			if(wiid == 1 || wiid == 3 || wiid == 4){
				if(Game_GetButton.btn[1, 0]){
					//-----< Key (Up) Down >-----//
					wicsr = (wicsr + (wicho.Length - 1)) % wicho.Length;
					wstr = string.Empty;
					// Redraws the whole list: an arrow before the selected entry, a full-width
					// space before the others and a newline between entries, the same layout
					// ShowWindow draws.
					for(int i=0; i<wicho.Length; i++){
						if(wicsr == i){
							wstr += "⇒";
						} else {
							wstr += "　";
						}
						wstr += wicho[i];
						if(i < wicho.Length - 1){
							wstr += "\n";
						}
					}
					textTX[0].text = wstr;
				} else if(Game_GetButton.btn[1, 1]){
					//-----< Key (Down) Down >-----//
					wicsr = (wicsr + 1) % wicho.Length;
					wstr = string.Empty;
					for(int i=0; i<wicho.Length; i++){
						if(wicsr == i){
							wstr += "⇒";
						} else {
							wstr += "　";
						}
						wstr += wicho[i];
						if(i < wicho.Length - 1){
							wstr += "\n";
						}
					}
					textTX[0].text = wstr;
				} else if(Game_GetButton.btn[1, 4]){
					//-----< Key (Select) Down >-----//
					switch(wiid){
						case  1:  //-----< Battle Command Window >-----//
							soundM.sePlay(0, 0.75f);
							// In battle, the choice is handed to Game_BattleMain through battlea:
							// 0 for the first entry, 1 for the last, wicsr+2 (2-6) for techniques
							// and wicsr+7 (7-16) for items.
							switch(wicsr){
								case  0:  //-- Status --//
									if(Game_WarpJudge.gamef == 0){
										bgWJ.wiWC[2].ShowWindow(true, 0);
										Game_WarpJudge.activew = 2;
									} else {
										Game_BattleMain.battlea = 0;
									}
									break;
								case  1:  //-- Magic --//
									bgWJ.wiWC[3].ShowWindow(true, 0);
									Game_WarpJudge.activew = 3;
									break;
								case  2:  //-- Item --//
									bgWJ.wiWC[4].ShowWindow(true, 0);
									Game_WarpJudge.activew = 4;
									break;
								case  3:  //-- End --//
									if(Game_WarpJudge.gamef == 0){
										// Hiding windows 0-5 closes the whole field menu.
										for(int i=0; i<6; i++){
											bgWJ.wiWC[i].ShowWindow(false, 0);
										}
									} else {
										Game_BattleMain.battlea = 1;
									}
									break;
							}
							break;
						case  3:  //-----< Magic Command Window >-----//
							soundM.sePlay(0, 0.75f);
							if(Game_WarpJudge.gamef == 0){
								if(wicsr == wicho.Length - 1){  //-- End --//
									for(int i=0; i<6; i++){
										bgWJ.wiWC[i].ShowWindow(false, 0);
									}
								} else {
									// Hides windows 1-4 but not 0 or 5, before either a message
									// opens in window 5 or window 0 is reshown.
									for(int i=1; i<5; i++){
										bgWJ.wiWC[i].ShowWindow(false, 0);
									}
									// "---" marks a technique that ShowWindow locked because the
									// level is too low.
									if(wicho[wicsr] == "---"){
										bgWJ.wiWC[5].SetText("技を覚えていない！");
										bgWJ.wiWC[5].ShowWindow(true, 0);
										Game_WarpJudge.activew = 5;
									} else {
										// Example: mymagic 6 with wicsr 1 (cost 5) leaves 1; wicsr
										// 2 (cost 7) is refused with a message.
										if(Game_MyCtrl.mymagic >= b_mcost[wicsr]){
											Game_MyCtrl.mymagic -= b_mcost[wicsr];
											bgWJ.wiWC[0].ShowWindow(true, 0);
											// In the field the choice is passed through
											// Game_WarpJudge.fielda: techniques give 0-4 and items
											// give wicsr+5, which is 5-14.
											Game_WarpJudge.fielda = wicsr;
										} else {
											bgWJ.wiWC[5].SetText("技力が足りない！");
											bgWJ.wiWC[5].ShowWindow(true, 0);
											Game_WarpJudge.activew = 5;
										}
									}
								}
							} else {
								if(wicsr == wicho.Length - 1){  //-- End --//
									// In battle, "back" returns to the command window and makes it
									// the active one.
									bgWJ.wiWC[1].ShowWindow(true, 0);
									bgWJ.wiWC[3].ShowWindow(false, 0);
									Game_WarpJudge.activew = 1;
								} else {
									if(wicho[wicsr] == "---"){
										bgWJ.wiWC[5].SetText("技を覚えていない！");
									} else {
										if(Game_MyCtrl.mymagic >= b_mcost[wicsr]){
											Game_MyCtrl.mymagic -= b_mcost[wicsr];
											bgWJ.wiWC[0].ShowWindow(true, 0);
											Game_BattleMain.battlea = wicsr + 2;
										} else {
											bgWJ.wiWC[5].SetText("技力が足りない！");
										}
									}
								}
							}
							break;
						case  4:  //-----< Item Command Window >-----//
							soundM.sePlay(0, 0.75f);
							if(Game_WarpJudge.gamef == 0){
								if(wicsr == wicho.Length - 1){  //-- End --//
									for(int i=0; i<6; i++){
										bgWJ.wiWC[i].ShowWindow(false, 0);
									}
								} else {
									for(int i=1; i<5; i++){
										bgWJ.wiWC[i].ShowWindow(false, 0);
									}
									if(wicho[wicsr] == "---"){
										bgWJ.wiWC[5].SetText("道具を持っていない！");
										bgWJ.wiWC[5].ShowWindow(true, 0);
										Game_WarpJudge.activew = 5;
									} else {
										// The offset of 5 keeps item values apart from technique
										// values 0-4.
										Game_WarpJudge.fielda = wicsr + 5;
									}
								}
							} else {
								if(wicsr == wicho.Length - 1){  //-- End --//
									bgWJ.wiWC[1].ShowWindow(true, 0);
									bgWJ.wiWC[4].ShowWindow(false, 0);
									Game_WarpJudge.activew = 1;
								} else {
									if(wicho[wicsr] == "---"){
										bgWJ.wiWC[5].SetText("道具を持っていない！");
									} else {
										Game_BattleMain.battlea = wicsr + 7;
									}
								}
							}
							break;
					}
				}
			} else if(wiid == 2){
				//-----< Status Window >-----//
				if(Game_GetButton.btn[1, 4]){
					soundM.sePlay(0, 0.75f);
					for(int i=0; i<6; i++){
						bgWJ.wiWC[i].ShowWindow(false, 0);
					}
				}
			} else if(wiid == 5){
				// win is the num of the last ShowWindow call, so every reshow with num 0 puts this
				// window back into plain message mode.
				switch(win){
					case  0:
						//-----< Message >-----//
						if(Game_GetButton.btn[1, 4]){
							//-----< Key (Select) Down >-----//
							if(textTX[0].text == "まいどあり！ しっかり休んでいってくれ！"){
								//-------------------< Inn >-------------------//
								soundM.bgmPlay(13, 0.5f);
								// The displayed text acts as state. The inn's paid message, on
								// select, starts the sleep scene; the sleep message, on the next
								// select, refills life and magic to their maxima and restores the
								// stage BGM. These literals must match exactly the ones set in the
								// inn branch.
								GameObject.Find("Sleep_Fade").GetComponent<SpriteRenderer>().enabled = true;
								bgWJ.wiWC[5].SetText("みなさん、おやしみなさい…、ZZZ…。");
								bgWJ.wiWC[5].ShowWindow(true, 0);
							} else if(textTX[0].text == "みなさん、おやしみなさい…、ZZZ…。"){
								Game_MyCtrl.mylife = Game_MyCtrl.mylifem;
								Game_MyCtrl.mymagic = Game_MyCtrl.mymagicm;
								bgWJ.wiWC[0].ShowWindow(true, 0);
								soundM.bgmPlay(Game_StageInit.bgm, 0.5f);
								GameObject.Find("Sleep_Fade").GetComponent<SpriteRenderer>().enabled = false;
								bgWJ.wiWC[5].SetText("おはよう！ 気をつけて行ってらっしゃい！");
								bgWJ.wiWC[5].ShowWindow(true, 0);
							} else if(textTX[0].text == "我輩がねらーにやられるとは…。\n\nとてノをZIPボックスに封印した。"){
								// After this particular message, gamef becomes 2 and a fade-out is
								// requested.
								Game_WarpJudge.gamef = 2;
								FadeChange.isFadeOut = true;
							} else if(textTX[0].text.Substring(textTX[0].text.Length - 1, 1) == "　"){
								//-------------< Boss Battle >-------------//
								switch(Game_WarpJudge.area){
									// A message ending in a full-width space starts a boss battle
									// picked by area; in areas other than 3, 6, 7 and 8 nothing
									// happens.
									case 3:
										bfBM.StartBattle(24);
										break;
									case 6:
										bfBM.StartBattle(25);
										break;
									case 7:
										bfBM.StartBattle(26);
										break;
									case 8:
										bfBM.StartBattle(27);
										break;
								}
							} else {
								// Any other message closes all windows.
								for(int i=0; i<6; i++){
									bgWJ.wiWC[i].ShowWindow(false, 0);
								}
							}
						}
						break;
					case  1:
						//-----< Shop >-----//
						if(Game_GetButton.btn[1, 2]){
							//-----< Key (Left) Down >-----//
							wicsr = (wicsr + (wicho.Length - 1)) % wicho.Length;
							// The shop shows only the selected entry, on one line in Text_1; left
							// and right cycle through it.
							textTX[1].text = "　" + wicho[wicsr];
						} else if(Game_GetButton.btn[1, 3]){
							//-----< Key (Right) Down >-----//
							wicsr = (wicsr + 1) % wicho.Length;
							textTX[1].text = "　" + wicho[wicsr];
						} else if(Game_GetButton.btn[1, 4]){
							//-----< Key (Select) Down >-----//
							soundM.sePlay(0, 0.75f);
							if(wicsr == wicho.Length - 1){
								for(int i=0; i<6; i++){
									bgWJ.wiWC[i].ShowWindow(false, 0);
								}
							} else {
								wstr = string.Empty;
								// The price check comes before the type dispatch: b_sid below 1 is
								// recovery, below 6 is a glove, otherwise a vest. It compares the
								// full price, with no trade-in credit.
								if(Game_WarpJudge.coin >= b_scost[Game_WarpJudge.area - 9, wicsr]){
									if(b_sid[Game_WarpJudge.area - 9, wicsr] < 1){
										//----------< Recover >----------//
										int i;
										// Looks for the first empty (0) slot of the ten and stores
										// id 1. When none is free, i ends at 10 and nothing is
										// charged.
										for(i=0; i<10; i++){
											if(Game_WarpJudge.iteml[i] == 0){
												Game_WarpJudge.iteml[i] = 1;
												break;
											}
										}
										if(i == 10){
											wstr = "欲張りだ！ 回復剤はもう持てないよ。";
										} else {
											Game_WarpJudge.coin -= b_scost[Game_WarpJudge.area - 9, wicsr];
											bgWJ.wiWC[0].ShowWindow(true, 0);
											wstr = "まいどあり！";
										}
									} else if(b_sid[Game_WarpJudge.area - 9, wicsr] < 6){
										//----------< Glove >----------//
										if(Game_MyCtrl.mywpn[0] >= b_sid[Game_WarpJudge.area - 9, wicsr]){
											//-- Have --//
											wstr = "もっといいグローブがあるじゃないか。";
										} else {
											//-- Not Have --//
											wstr = string.Empty;
											// A glove is bought only when its grade is higher than
											// the current one. The old glove is credited at
											// b_sprofit[grade-1], then the full price is taken.
											// Example: holding D (2) and buying C at area 10 adds
											// 150 and then takes 500.
											if(Game_MyCtrl.mywpn[0] > 0){
												Game_WarpJudge.coin += b_sprofit[Game_MyCtrl.mywpn[0] - 1];
												wstr = "今まで持っていたグローブは\n"
													 + b_sprofit[Game_MyCtrl.mywpn[0] - 1] + "ワラルで引き取らせてもらうね。\n";
											}
											Game_MyCtrl.mywpn[0] = b_sid[Game_WarpJudge.area - 9, wicsr];
											Game_WarpJudge.coin -= b_scost[Game_WarpJudge.area - 9, wicsr];
											wstr += "まいどあり！";
											bgWJ.wiWC[0].ShowWindow(true, 0);
										}
									} else {
										//----------< Vest >-----------//
										if(Game_MyCtrl.mywpn[1] >= b_sid[Game_WarpJudge.area - 9, wicsr] - 5){
											//-- Have --//
											wstr = "もっといいベストがあるじゃないか。";
										} else {
											//-- Not Have --//
											wstr = string.Empty;
											// A vest's grade is its b_sid value minus 5. Example:
											// holding an E vest (1) gives trade-in index 5, worth
											// 75; buying id 8 sets grade 3.
											if(Game_MyCtrl.mywpn[1] > 0){
												Game_WarpJudge.coin += b_sprofit[Game_MyCtrl.mywpn[1] + 4];
												wstr = "今まで持っていたベストは\n"
													 + b_sprofit[Game_MyCtrl.mywpn[1] + 4] + "ワラルで引き取らせてもらうね。\n";
											}
											Game_MyCtrl.mywpn[1] = b_sid[Game_WarpJudge.area - 9, wicsr] - 5;
											Game_WarpJudge.coin -= b_scost[Game_WarpJudge.area - 9, wicsr];
											wstr += "まいどあり！";
											bgWJ.wiWC[0].ShowWindow(true, 0);
										}
									}
								} else {
									wstr = "お金が足りないよ。";
								}
								// ShowWindow with num 0 switches this window from shop to message
								// mode, so the next select goes through the message branch.
								bgWJ.wiWC[5].SetText(wstr);
								bgWJ.wiWC[5].ShowWindow(true, 0);
							}
						}
						break;
					case  2:
					case  3:
						//-----< Room >-----//
						if(Game_GetButton.btn[1, 2]){
							//-----< Key (Left) Down >-----//
							wicsr = (wicsr + (wicho.Length - 1)) % wicho.Length;
							wstr = string.Empty;
							for(int i=0; i<wicho.Length; i++){
								if(wicsr == i){
									wstr += "⇒";
								} else {
									wstr += "　";
								}
								wstr += wicho[i];
								if(i < wicho.Length - 1){
									wstr += "　";
								}
							}
							textTX[1].text = wstr;
						} else if(Game_GetButton.btn[1, 3]){
							//-----< Key (Right) Down >-----//
							wicsr = (wicsr + 1) % wicho.Length;
							wstr = string.Empty;
							for(int i=0; i<wicho.Length; i++){
								if(wicsr == i){
									wstr += "⇒";
								} else {
									wstr += "　";
								}
								wstr += wicho[i];
								if(i < wicho.Length - 1){
									wstr += "　";
								}
							}
							textTX[1].text = wstr;
						} else if(Game_GetButton.btn[1, 4]){
							//-----< Key (Select) Down >-----//
							soundM.sePlay(0, 0.75f);
							if(wicsr == wicho.Length - 1){
								for(int i=0; i<6; i++){
									bgWJ.wiWC[i].ShowWindow(false, 0);
								}
							} else {
								// The inn charges b_scost column 5 for the current area. Its
								// thank-you message is what the message branch later recognises to
								// start the sleep.
								if(win == 2){
									//------------------< Inn >------------------//
									if(Game_WarpJudge.coin >= b_scost[Game_WarpJudge.area - 9, 5]){
										Game_WarpJudge.coin -= b_scost[Game_WarpJudge.area - 9, 5];
										bgWJ.wiWC[0].ShowWindow(true, 0);
										wstr = "まいどあり！ しっかり休んでいってくれ！";
									} else {
										wstr = "お金が足りないよ。";
									}
								} else {
									//-----------------< Room >------------------//
									PlayerPrefs.SetInt(   "ContData_Level",     Game_MyCtrl.mylevel);
									// Saves stats, equipment, name, coin, ten item slots, ten
									// item-box flags and three boss flags (as 0/1), the bridge
									// flag and the warp position under ContData_ keys; whatever
									// loads them must use the same keys.
									PlayerPrefs.SetInt(   "ContData_LifeM",     Game_MyCtrl.mylifem);
									PlayerPrefs.SetInt(   "ContData_Life",      Game_MyCtrl.mylife);
									PlayerPrefs.SetInt(   "ContData_MagicM",    Game_MyCtrl.mymagicm);
									PlayerPrefs.SetInt(   "ContData_Magic",     Game_MyCtrl.mymagic);
									PlayerPrefs.SetInt(   "ContData_Attack",    Game_MyCtrl.myatkp);
									PlayerPrefs.SetInt(   "ContData_Defence",   Game_MyCtrl.mydfnp);
									PlayerPrefs.SetInt(   "ContData_Exp",       Game_MyCtrl.myexp);
									PlayerPrefs.SetInt(   "ContData_ExpN",      Game_MyCtrl.myexpn);
									for(int i=0; i<2; i++){
										PlayerPrefs.SetInt("ContData_Weapon_" + i.ToString(), Game_MyCtrl.mywpn[i]);
									}
									PlayerPrefs.SetString("ContData_PlayerName", Game_WarpJudge.pname);
									PlayerPrefs.SetInt(   "ContData_Coin",       Game_WarpJudge.coin);
									for(int i=0; i<10; i++){
										PlayerPrefs.SetInt(   "ContData_ItemList_" + i.ToString(), Game_WarpJudge.iteml[i]);
									}
									for(int i=0; i<10; i++){
										if(Game_WarpJudge.itemf[i]){
											PlayerPrefs.SetInt("ContData_ItemBoxF_" + i.ToString(), 1);
										} else {
											PlayerPrefs.SetInt("ContData_ItemBoxF_" + i.ToString(), 0);
										}
									}
									for(int i=0; i<3; i++){
										if(Game_WarpJudge.bossf[i]){
											PlayerPrefs.SetInt("ContData_BossF_" + i.ToString(), 1);
										} else {
											PlayerPrefs.SetInt("ContData_BossF_" + i.ToString(), 0);
										}
									}
									if(Game_WarpJudge.bridgef){
										PlayerPrefs.SetInt("ContData_BridgeF", 1);
									} else {
										PlayerPrefs.SetInt("ContData_BridgeF", 0);
									}
									// warpp[0], [1] and [2] are stored as the area and the X and Y
									// position.
									PlayerPrefs.SetInt("ContData_Area", Game_WarpJudge.warpp[0]);
									PlayerPrefs.SetInt("ContData_PosX", Game_WarpJudge.warpp[1]);
									PlayerPrefs.SetInt("ContData_PosY", Game_WarpJudge.warpp[2]);
									// Flushes the PlayerPrefs values to storage right away.
									PlayerPrefs.Save();
									wstr = "確かに保存致しました！";
								}
								bgWJ.wiWC[5].SetText(wstr);
								bgWJ.wiWC[5].ShowWindow(true, 0);
							}
						}
						break;
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the object and records the flag in wisf. When showing, it stores num in win,
	/// resets wicsr and builds the content for wiid. Cases 0, 2 and 5 write their text and return;
	/// cases 1, 3 and 4 fall through to the shared vertical list drawn at the end. It relies on
	/// textTX having been filled by Start.
	/// </summary>
	public void ShowWindow(bool showf, int num = 0){
		string    wstr = string.Empty;

		gameObject.SetActive(showf);

		wisf  = showf;
		if(showf){
			win   = num;
			wicsr = 0;
			switch(wiid){
				case  0:
					//-----< Status >-----//
					wicho = new string[]{ };
					// Each value is clamped for display; the level is shown plus one, so mylevel 0
					// shows 1 and the clamp limits it to 1-100.
					textTX[0].text = Game_WarpJudge.pname
								   + "\nレベル："
								   + (Mathf.Min(Mathf.Max(0, Game_MyCtrl.mylevel), 99) + 1)
								   + "\n体力："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.mylife), 999)
								   + "\n技力："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.mymagic), 999)
								   + "\n金："
								   + Mathf.Min(Mathf.Max(0, Game_WarpJudge.coin), 99999);
					return;
				case  1:
					//-----< Battle Command >-----//
					if(Game_WarpJudge.gamef == 0){
						// Field and battle labels differ, but Update handles the same four
						// positions in both modes.
						wicho = new string[]{ "状態", "特殊技", "道具", "戻る" };
					} else {
						wicho = new string[]{ "攻撃", "特殊技", "道具", "退避" };
					}
					break;
				case  2:
					//-----< Status Detail >-----//
					wicho = new string[]{ };
					textTX[0].text = "体力上限："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.mylifem), 999)
								   + "\n技力上限："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.mymagicm), 999)
								   + "\n攻撃力："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.myatkp), 999)
								   + "\n防御力："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.mydfnp), 999)
								   + "\n経験値："
								   + Mathf.Min(Mathf.Max(0, Game_MyCtrl.myexp), 99999)
								   + "\n装備"
								   + "\n　" + b_wname[0, Game_MyCtrl.mywpn[0]]
								   + "\n　" + b_wname[1, Game_MyCtrl.mywpn[1]];
					return;
				case  3:
					//-----< Magic Command >-----//
					wicho = new string[]{
						b_mname[0] + "　 - " + b_mcost[0].ToString("D2"),
						b_mname[1] + " - "   + b_mcost[1].ToString("D2"),
						b_mname[2] + "　 - " + b_mcost[2].ToString("D2"),
						b_mname[3] + " - "   + b_mcost[3].ToString("D2"),
						b_mname[4] + "　 - " + b_mcost[4].ToString("D2"),
						"戻る"
					};
					// Techniques unlock at mylevel 2, 4, 7, 10 and 14. A locked entry becomes
					// "---", which hides its cost and makes Update refuse it.
					if(Game_MyCtrl.mylevel < 2){
						wicho[0] = "---";
					}
					if(Game_MyCtrl.mylevel < 4){
						wicho[1] = "---";
					}
					if(Game_MyCtrl.mylevel < 7){
						wicho[2] = "---";
					}
					if(Game_MyCtrl.mylevel < 10){
						wicho[3] = "---";
					}
					if(Game_MyCtrl.mylevel < 14){
						wicho[4] = "---";
					}
					break;
				case  4:
					//-----< Item Command >-----//
					wicho = new string[]{
						b_iname[Game_WarpJudge.iteml[0]], 
						b_iname[Game_WarpJudge.iteml[1]], 
						b_iname[Game_WarpJudge.iteml[2]], 
						b_iname[Game_WarpJudge.iteml[3]], 
						b_iname[Game_WarpJudge.iteml[4]], 
						b_iname[Game_WarpJudge.iteml[5]], 
						b_iname[Game_WarpJudge.iteml[6]], 
						b_iname[Game_WarpJudge.iteml[7]], 
						b_iname[Game_WarpJudge.iteml[8]], 
						b_iname[Game_WarpJudge.iteml[9]], 
						"戻る"
					};
					break;
				case  5:
					//-----< Message + Shop  + Room + Save >-----//
					switch(num){
						case 0:
							//-------------< Field Message >-------------//
							wicho          = new string[]{ };
							textTX[1].text = string.Empty;
							break;
						case 1:
							//---------------------< Shop >---------------------//
							wicho = new string[]{
								b_sname[b_sid[Game_WarpJudge.area - 9, 0]] + " - " + b_scost[Game_WarpJudge.area - 9, 0] + "ワラル",
								b_sname[b_sid[Game_WarpJudge.area - 9, 1]] + " - " + b_scost[Game_WarpJudge.area - 9, 1] + "ワラル",
								b_sname[b_sid[Game_WarpJudge.area - 9, 2]] + " - " + b_scost[Game_WarpJudge.area - 9, 2] + "ワラル",
								b_sname[b_sid[Game_WarpJudge.area - 9, 3]] + " - " + b_scost[Game_WarpJudge.area - 9, 3] + "ワラル",
								b_sname[b_sid[Game_WarpJudge.area - 9, 4]] + " - " + b_scost[Game_WarpJudge.area - 9, 4] + "ワラル",
								"戻る"
							};
							textTX[1].text = "　" + wicho[wicsr];
							break;
						case 2:
						case 3:
							//---------------< Inn + Save >---------------//
							if(num == 2){
								// The second choice is the last entry, so selecting it closes all
								// windows instead of acting.
								wicho = new string[]{ "泊まる", "泊まらない" };
							} else {
								wicho = new string[]{ "保存する", "保存しない" };
							}
							wstr = string.Empty;
							for(int i=0; i<wicho.Length; i++){
								if(wicsr == i){
									wstr += "⇒";
								} else {
									wstr += "　";
								}
								wstr += wicho[i];
								if(i < wicho.Length - 1){
									wstr += "　";
								}
							}
							textTX[1].text = wstr;
							break;
					}
					return;
			}

			// Shared drawing for the command, technique and item menus, the same layout Update
			// redraws.
			wstr = string.Empty;
			for(int i=0; i<wicho.Length; i++){
				if(wicsr == i){
					wstr += "⇒";
				} else {
					wstr += "　";
				}
				wstr += wicho[i];
				if(i < wicho.Length - 1){
					wstr += "\n";
				}
			}
			textTX[0].text = wstr;
		}
	}

	/// <summary>
	/// Only window 5 takes message text; every other window ignores the call.
	/// </summary>
	public void SetText(string text){
		//-----< Message Only >-----//
		if(wiid != 5){
			return;
		}
		textTX[0].text = text;
	}

	public bool GetShowF(){
		return wisf;
	}
}
