/*
 * Runs a turn-based battle as a frame-by-frame state machine held in static fields, and acts only
 * while Game_WarpJudge.gamef is 1. StartBattle loads enemy row enn, sets its HP and resets the
 * counters. Update then steps battlef through five phases: 0 opens the panel, 1 resolves one
 * action, 2 plays its animation and waits for the Menu press, 3 shows the outcome and any
 * level-ups, and 4 closes the panel and hands control back to the field. battlet alternates player
 * and enemy turns, and every message goes to window wiWC[5].
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_BattleMain : MonoBehaviour {

	//戦闘行動管理
	public static int battlef = 0;	//0/1/2/3/4
	/// <summary>
	/// 0 is the player's turn and 1 is the enemy's; phase 2 flips it when the player confirms a
	/// result.
	/// </summary>
	public static int battlet = 0;	//t=0/1
	/// <summary>
	/// -1 means no choice yet; 0 is attack, 1 is flee, 2..6 are magic slots (b_mname index
	/// battlea-2) and 7 and up are item slots (iteml index battlea-7).
	/// </summary>
	public static int battlea = 0;	//a=0/1-n
	/// <summary>
	/// Also 0 when the player fled or escaped, and -1 while the battle is still running; phase 3
	/// branches on this value.
	/// </summary>
	public static int battlee = 0; //e=1:勝利後 e=2:敗北(ゲームオーバー)
	/// <summary>
	/// Counts down in phase 2: starting at 31 plays the hit effect and then the flash, while 0 goes
	/// straight to waiting for input.
	/// </summary>
	public static int battlec = 0; //演出フレーム

	//キャラバトル管理
	public static int enn = 0; //nは敵キャラ番号
	public static int enlife = 0; //敵キャラHP
	/// <summary>
	/// Set true only for row 24 by StartBattle; while it is set, the attack does no damage, and
	/// item 2 clears it.
	/// </summary>
	public static bool enshr = false; //敵の輪(ダメージ無効)

	//バトルパラメータ(番号N,[0HP][1攻撃力][2防御][3攻撃魔力][4経験値][5通貨])
	public static int[,] b_status = new int[,]
	{
		//第1ステージ
		{5,6,1,2,1,2}, {7,6,2,2,1,4}, {9,6,2,2,2,6}, {13,9,3,4,3,8},
		{16,10,3,7,4,10}, {19,11,4,5,5,15},
		{24,18,4,9,6,30}, //ボス
		//第2ステージ
		{28,19,5,7,7,25}, {32,20,5,9,8,50}, {28,16,6,7,7,40},
		{32,17,7,9,8,60}, {36,18,8,9,8,70},
		{42,25,9,10,10,80}, //ボス
		//第3ステージ
		{46,26,10,9,12,90}, {50,28,11,10,14,100}, {57,35,13,11,16,80},
		{63,37,15,13,18,120}, {69,39,17,15,20,200},
		{79,45,20,11,22,150}, {85,47,23,13,24,200}, {91,50,26,15,26,180},
		{100,57,29,20,28,250}, {108,60,31,14,30,300},
		{116,63,34,11,32,300}, //ボス
		//第4ステージ
		{90,28,11,12,60,120},
		{150,45,20,17,80,200},
		{225,60,31,21,150,500},
		//第5ステージ
		{300,80,40,23,300,1000}
	};
	//(番号N,[0名前Name][1魔法名Magic])
	public static string[,] b_name = new string[,]
	{
		//第1ステージ
		{"ジサクジエン","スピンアタック"},{"たるA","臭い頭"},
		{">>1さん","帯電髪"},{"クマー","鮭の切り身"},
		{"人生オワタ","6WAY弾"},{"ニュッ","棍棒"},
		{"ニライム","ニラウィップ"}, //ボス
		//第2ステージ
		{"カワイソス","一粒の涙"},{"ネーノ","拡散爆弾"},
		{"わかってます","賢者の眼光"},{"バナナ男","激寒ギャグ"},
		{"ダディクール","タンヤオ"},
		{"でっていう","長い舌"}, //ボス
		//第3ステージ
		{"都村トソン","直進ミサイル"},{"+激しく忍者+","+激しく苦内+"},
		{"つくるよ","炒飯の粒"},{"まいなすくん","追尾ミサイル"},
		{"ぞぬ","遠吠え"},
		{"ニラ虫","ホイールアタック"},{"ロマネスク","降燕拳"},
		{"ぎゃしゃ","虐札大鎌"},{"ドクオ","ヤバイ画像"},
		{"ようかんマン","羊羹プレス"},
		{"天狗","高い鼻"}, //ボス
		//第4ステージ
		{"モナファー","コピペ光弾"},
		{"素直クール","武将の大太刀"},
		{"キッコーマソ","キッコーパンチ"},
		//第5ステージ
		{"翼竜王とてノ","飛翔炎撃波"}
	};
	//	バトルグラバ値
	public Sprite[] Chr;

	private SpriteRenderer faSR;
	private SpriteRenderer enSR;
	private Transform efTR;
	private SpriteRenderer efSR;
	private SpriteRenderer daSR;
	private Game_ObjectBorn obpOB;
	private Game_WarpJudge bgWJ;
	private SoundManager soundM;
	/// <summary>
	/// Looks up the panel parts by scene object name, so those objects must exist before any battle
	/// starts, or Update dereferences null.
	/// </summary>
	void Start ()
	{
		faSR = this.GetComponent<SpriteRenderer>();
		enSR = GameObject.Find("Battle_Enemy").GetComponent<SpriteRenderer>();
		efTR = GameObject.Find("Battle_Effect").transform;
		efSR = GameObject.Find("Battle_Effect").GetComponent<SpriteRenderer>();
		daSR = GameObject.Find("Battle_Damage").GetComponent<SpriteRenderer>();
		obpOB = GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>();
		bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Update ()
	{
		int i;
		int numd = 0;
		string strs = string.Empty;
		// Outside gamef 1 nothing below runs; StartBattle sets it, phase 4 sets it back to 0 and a
		// defeat sets it to 2.
		if (Game_WarpJudge.gamef == 1){
			/**
			0 戦闘開始前
			*/
			if (battlef == 0){
				// StartBattle leaves the height at 0, so growing by 0.03 per frame reaches the
				// 0.96 threshold after about 32 frames.
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y + 0.03f, this.transform.localScale.z);
				if (this.transform.localScale.y >= 0.96f){
					if (enn < 24){
						soundM.bgmPlay(9, 0.5f);
					}else{
						soundM.bgmPlay(10, 0.5f);
					}
					bgWJ.wiWC[5].SetText(b_name[enn, 0] + "が現れた！");
					bgWJ.wiWC[0].ShowWindow(true);
					if (battlet == 0){
						bgWJ.wiWC[1].ShowWindow(true);
						Game_WarpJudge.activew = 1;
					}
					bgWJ.wiWC[5].ShowWindow(true);
					enSR.enabled = true;
					battlef = 1;
					// Phase 1 does nothing until battlea leaves -1, so the battle waits here for a
					// choice.
					battlea = -1;
					battlee = -1;
				}
			}
			/**
			1 戦闘行動選択
			*/
			else if (battlef == 1){
				//自分のターン
				if (battlet == 0){
					// Once a choice exists, windows 1 to 4 are closed before the action resolves.
					if (battlea != -1){
						for (i = 1; i < 5; i++){
							bgWJ.wiWC[i].ShowWindow(false);
						}
						Game_WarpJudge.activew = -1;
					}
					//アタック
					if (battlea == 0){
						soundM.sePlay(4, 0.75f);
						strs = Game_WarpJudge.pname + "の攻撃！";
						// No damage while row 24 still has its ring, or against row 27 unless
						// weapon slot 0 holds 6.
						if ((enn == 24 && enshr) || (enn == 27 && Game_MyCtrl.mywpn[0] != 6)){
							strs = strs + "\n" + b_name[enn, 0] + "にダメージが入らない！";
						}else{
							// Weapon 6 adds a flat 20, and any other weapon adds three times its
							// value. For example, weapon 2 gives 6; with myatkp 10 scaled to about
							// 10 and row 0's defence of 1, the hit is 6+10-1 = 15, and the result
							// is never below 1.
							if (Game_MyCtrl.mywpn[0] == 6){
								numd = 20;
							}else{
								numd = Game_MyCtrl.mywpn[0] * 3;
							}
							numd = Mathf.Max(1, numd + Mathf.RoundToInt(Game_MyCtrl.myatkp * Random.Range(0.9f, 1.1f)) - b_status[enn, 2]);
							enlife -= numd;
							strs = strs + "\n" + b_name[enn, 0] + "に、" + numd + "ダメージ！";
						}
						bgWJ.wiWC[5].SetText(strs);
						battlef = 2;
						battlec = 31;
					//にげる
					}else if (battlea == 1){
						soundM.sePlay(7, 0.75f);
						// Fleeing fails 20% of the time; battlec stays 0, so phase 2 skips the
						// animation and the next confirm hands the turn to the enemy.
						if (Random.value < 0.2f){
							strs = b_name[enn, 0] + "が追ってきて、捕まった！";
							battlef = 2;
						}else{
							soundM.bgmStop();
							strs = Game_WarpJudge.pname + "は逃げ出した！";
							enSR.enabled = false;
							battlef = 3;
							battlee = 0;
						}
						bgWJ.wiWC[5].SetText(strs);
					//魔法
					}else if (2 <= battlea && battlea < 7){
						// Integer Random.Range excludes its upper bound, so case 0 deals 8..18
						// damage, case 2 deals 25..40 and case 4 deals 50..75; case 1 heals
						// 30..45, capped at mylifem.
						strs = Game_WarpJudge.pname + "は、" + Game_WindowCtrl.b_mname[(battlea - 2)] + "を使った！";
						switch (battlea - 2){
						case 0:
							soundM.sePlay(5, 0.75f);
							numd = Random.Range(8, 19);
							enlife -= numd;
							strs = strs + "\n" + b_name[enn, 0] + "に、" + numd + "ダメージ！";
							battlec = 31;
							break;
						case 1:
							soundM.sePlay(6, 0.75f);
							numd = Random.Range(30, 46);
							Game_MyCtrl.mylife = Mathf.Min(Game_MyCtrl.mylife + numd, Game_MyCtrl.mylifem);
							bgWJ.wiWC[0].ShowWindow(true);
							strs = strs + "\n体力を、" + numd + "回復させた！";
							battlec = 0;
							break;
						case 2:
							soundM.sePlay(5, 0.75f);
							numd = Random.Range(25, 41);
							enlife -= numd;
							strs = strs + "\n" + b_name[enn, 0] + "に、" + numd + "ダメージ！";
							battlec = 31;
							break;
						case 3:
							soundM.sePlay(6, 0.75f);
							strs = strs + "\n" + b_name[enn, 0] + "から難なく逃れた！";
							enSR.enabled = false;
							battlec = 0;
							break;
						case 4:
							soundM.sePlay(5, 0.75f);
							numd = Random.Range(50, 76);
							enlife -= numd;
							strs = strs + "\n" + b_name[enn, 0] + "に、" + numd + "ダメージ！";
							battlec = 31;
							break;
						}
						bgWJ.wiWC[5].SetText(strs);
						// Slot 3 (battlea 5) is the escape spell, so it ends the battle like a
						// successful flee instead of passing the turn.
						if (battlea == 5){
							battlef = 3;
							battlee = 0;
						}else{
							battlef = 2;
						}
					//アイテム
					}else if (7 <= battlea){
						// iteml holds item ids: id 1 heals 20..30 and is zeroed here, id 2 only
						// breaks row 24's ring, and id 3 has no effect.
						strs = Game_WarpJudge.pname + "は、" + Game_WindowCtrl.b_iname[Game_WarpJudge.iteml[(battlea - 7)]] + "を使った！";
						switch (Game_WarpJudge.iteml[(battlea - 7)]){
						//回復
						case 1:
							soundM.sePlay(6, 0.75f);
							numd = Random.Range(20, 31);
							Game_MyCtrl.mylife = Mathf.Min(Game_MyCtrl.mylife + numd, Game_MyCtrl.mylifem);
							bgWJ.wiWC[0].ShowWindow(true);
							strs = strs + "\n体力を、" + numd + "回復させた！";
							Game_WarpJudge.iteml[(battlea - 7)] = 0; //アイテムを消す
							battlec = 0;
							break;
						//破輪
						case 2:
							if ( (enn == 24 && enshr) ) {
								soundM.sePlay(5, 0.75f);
								enshr = false;
								strs = strs + "\n" + b_name[enn, 0] + "の輪の輝きが消えた！";
								battlec = 31;
							}else{
								soundM.sePlay(6, 0.75f);
								strs += "\nしかし何もおこらない！";
								battlec = 0;
							}
							break;
						//珍札
						case 3:
							soundM.sePlay(6, 0.75f);
							strs += "\nしかし何もおこらない！";
							battlec = 0;
							break;
						}
						bgWJ.wiWC[5].SetText(strs);
						battlef = 2;
					}
				/**
				 1.1 敵のターン
				 */
				}else{
					// The enemy casts 25% of the time; spell damage is magic power times 0.9..1.1,
					// at least 1, with no defence subtracted.
					if (Random.value < 0.25f){
						soundM.sePlay(9, 0.75f);
						strs = b_name[enn, 0] + "は、" + b_name[enn, 1] + "を使った！";
						// Against row 27 without armour 6 the spell deals current life plus
						// 10..30, which always leaves mylife at -10 or lower.
						if (enn == 27 && Game_MyCtrl.mywpn[1] != 6){
							numd = Game_MyCtrl.mylife + Random.Range(10, 31);
						}else{
							numd = Mathf.Max(1, Mathf.RoundToInt(b_status[enn, 3] * Random.Range(0.9f, 1.1f)));
						}
						Game_MyCtrl.mylife -= numd;
						bgWJ.wiWC[0].ShowWindow(true);
						strs = strs + "\n" + Game_WarpJudge.pname + "に、" + numd + "ダメージ！";
						battlea = 1;
						battlec = 31;
					}else{
						soundM.sePlay(8, 0.75f);
						strs = b_name[enn, 0] + "の攻撃！";
						// Armour lowers the hit by 3 per point of its value, or by 20 for value 6,
						// and then mydfnp is subtracted. For example, armour 1, enemy attack 6 and
						// mydfnp 2 give -3+6-2 = 1.
						if (Game_MyCtrl.mywpn[1] == 6){
							numd = -20;
						}else{
							numd = Game_MyCtrl.mywpn[1] * -3;
						}
						numd = Mathf.Max(1, numd + Mathf.RoundToInt(b_status[enn, 1] * Random.Range(0.9f, 1.1f)) - Game_MyCtrl.mydfnp);
						Game_MyCtrl.mylife -= numd;
						bgWJ.wiWC[0].ShowWindow(true);
						strs = strs + "\n" + Game_WarpJudge.pname + "に、" + numd + "ダメージ！";
						battlea = 0;
						battlec = 31;
					}
					bgWJ.wiWC[5].SetText(strs);
					battlef = 2;
				}
			}
			/**
			2 戦闘行動結果
			*/
			else if (battlef == 2){
				//演出
				if (battlec > 0){
					// Decrementing first means a start of 31 is seen as 30 on the first frame, and
					// that frame sets up the effect.
					battlec--;
				}
				// Frames 30..21 scale the effect by 0.008 per frame: the player's hit shrinks it
				// from 0.08 to 0 and the enemy's hit grows it from 0 to 0.08; it is hidden at 21.
				if (battlec > 20){
					if (battlec == 30){
						if (battlet == 0){
							efTR.localScale = new Vector3(0.08f, 0.08f, 1.0f);
						}else{
							efTR.localScale = new Vector3(0.0f, 0.0f, 1.0f);
						}
						efSR.enabled = true;
					}else if (battlec == 21){
						efSR.enabled = false;
					}
					if (battlet == 0){
						efTR.localScale = new Vector3(efTR.localScale.x - 0.008f, efTR.localScale.y - 0.008f, efTR.localScale.z);
					}else{
						efTR.localScale = new Vector3(efTR.localScale.x + 0.008f, efTR.localScale.y + 0.008f, efTR.localScale.z);
					}
				}else if (battlec > 0){
					// Frames 20..1 blink: values 20, 16, 12, 8 and 4 dim the enemy or show the
					// damage overlay, and 18, 14, 10, 6 and 2 undo it.
					if ((battlec - 1) % 4 == 3){
						if (battlet == 0){
							enSR.color = new Color(0.5f, 0.5f, 0.5f);
						}else{
							daSR.enabled = true;
						}
					}else if ((battlec - 1) % 4 == 1){
						if (battlet == 0){
							enSR.color = new Color(1.0f, 1.0f, 1.0f);
						}else{
							daSR.enabled = false;
						}
					}
				}else if (Game_GetButton.btn[1, 4]){
					// The turn flips before the checks; a win grants exp and coin at once, and
					// level-ups wait for phase 3.
					battlet = (battlet + 1) % 2;
					if (enlife <= 0){
						soundM.bgmPlay(11, 0.5f);
						strs = b_name[enn, 0] + "を倒した！";
						Game_MyCtrl.myexp += b_status[enn, 4];
						Game_WarpJudge.coin += b_status[enn, 5];
						bgWJ.wiWC[0].ShowWindow(true);
						strs = strs + " " + Game_WarpJudge.pname + "は、\n" + b_status[enn, 4] + "の経験と" + b_status[enn, 5] + "ワラルを手に入れた！";
						bgWJ.wiWC[5].SetText(strs);
						enSR.enabled = false;
						battlef = 3;
						battlee = 1;
					}else if (Game_MyCtrl.mylife <= 0){
						soundM.bgmStop();
						bgWJ.wiWC[5].SetText(Game_WarpJudge.pname + "は、氏んでしまった…。\n　--- GAME OVER ---");
						battlef = 3;
						battlee = 2;
					}else{
						// After the flip, 0 means the player moves next, so the command window
						// reopens.
						if (battlet == 0){
							bgWJ.wiWC[1].ShowWindow(true);
							Game_WarpJudge.activew = 1;
						}
						battlef = 1;
						battlea = -1;
						battlee = -1;
					}
				}
			/**
			3 戦闘終了
			*/
			}else if (battlef == 3){
				// On a win, each press while myexp >= myexpn applies one level and stays in phase
				// 3, so several level-ups take several presses; the first press below the
				// threshold moves on to phase 4.
				if (Game_GetButton.btn[1, 4]){
					switch (battlee){
					case 0:
						battlef = 4;
						break;
					case 1:
						//レベルアップ
						if (Game_MyCtrl.myexp >= Game_MyCtrl.myexpn){
							soundM.bgmPlay(12, 0.5f);
							Game_MyCtrl.mylevel++;
							// Integer ranges give +7..11 life, +4..7 magic, and +2..4 to both
							// attack and defence; life and magic are refilled.
							Game_MyCtrl.mylifem += Random.Range(7, 12);
							Game_MyCtrl.mylife = Game_MyCtrl.mylifem;
							Game_MyCtrl.mymagicm += Random.Range(4, 8);
							Game_MyCtrl.mymagic = Game_MyCtrl.mymagicm;
							Game_MyCtrl.myatkp += Random.Range(2, 5);
							Game_MyCtrl.mydfnp += Random.Range(2, 5);
							// myexp is never reduced, so the threshold rises cumulatively;
							// reaching mylevel 1 adds 20 and mylevel 2 adds 30.
							Game_MyCtrl.myexpn += ((Game_MyCtrl.mylevel + 1) * 10);
							bgWJ.wiWC[0].ShowWindow(true);
							// mylevel counts from zero, so the shown level is one higher.
							strs = Game_WarpJudge.pname + "は、レベル" + (Game_MyCtrl.mylevel + 1) + "になった！";
							// Checked after the increment, so for example reaching mylevel 2
							// (shown as level 3) teaches the first technique.
							switch (Game_MyCtrl.mylevel){
							case 2:
								strs += "\n特殊技「斬空砲」を習得した！";
								break;
							case 4:
								strs += "\n特殊技「気集双腕」を習得した！";
								break;
							case 7:
								strs += "\n特殊技「烈光脚」を習得した！";
								break;
							case 10:
								strs += "\n特殊技「瞬間移動」を習得した！";
								break;
							case 14:
								strs += "\n特殊技「降燕拳」を習得した！";
								break;
							}
							bgWJ.wiWC[5].SetText(strs);
						}else{
							battlef = 4;
						}
						break;
					case 2:
						// Setting gamef to 2 stops this machine on the next frame.
						Game_WarpJudge.gamef = 2;
						FadeChange.isFadeOut = true;
						break;
					}
				}
			/**
			4 戦闘終了後
			*/
			}else if (battlef == 4){
				// The panel shrinks by 0.03 per frame until its height reaches 0.
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y - 0.03f, this.transform.localScale.z);
				// Window 0 is open on entry, so all six windows and the sprites are hidden on the
				// first frame; after that the check fails.
				if (bgWJ.wiWC[0].GetShowF()){
					for (i = 0; i < 6; i++){
						bgWJ.wiWC[i].ShowWindow(false);
					}
					enSR.enabled = false;
					efSR.enabled = false;
					daSR.enabled = false;
				}
				//終了
				if (this.transform.localScale.y <= 0.0f){
					// After beating row 27 the stage BGM is not restarted.
					if (battlee != 1 || enn < 27){
						soundM.bgmPlay(Game_StageInit.bgm, 0.5f);
					}
					faSR.enabled = false;
					Game_WarpJudge.gamef = 0;
					//ボス撃破時
					if (battlee == 1 && enn >= 24){
						// Rows 24..26 set bossf[0..2]; every boss row at 24 or above also clears
						// boss objects and starts the post-battle talk.
						if (24 <= enn && enn < 27){
							Game_WarpJudge.bossf[(enn - 24)] = true;
						}
						obpOB.DieBossObjects();
						bgWJ.NormalTalk(Game_WarpJudge.area, 10); //撃破後会話呼び出し
					}
				}
			}
		}
	}

	/// <summary>
	/// num must be a valid row (0..27) in b_status, b_name and Chr, since all three are indexed by
	/// it.
	/// </summary>
	public void StartBattle(int num){
		Game_WarpJudge.gamef = 1;
		battlef = 0;
		battlet = 0;
		battlea = 0;
		battlee = 0;
		battlec = 0;
		enn = num;
		// Columns used: HP seeds enlife, attack drives the enemy's normal hit, defence offsets the
		// player's attack, magic drives the spell, and exp and coin are paid out on a win.
		enlife = b_status[num, 0];
		if (enn == 24){
			enshr = true;
		}else{
			enshr = false;
		}
		// Width 4 and height 0, so phase 0 grows the panel only vertically.
		this.transform.localScale = new Vector3(4.0f, 0.0f, 1.0f);
		faSR.enabled = true;
		enSR.sprite = Chr[enn];
		soundM.bgmPlay(8, 0.5f);
	}
}
