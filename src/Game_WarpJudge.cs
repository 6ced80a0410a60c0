/*
 * Runs the field (overworld) scene of a menu-driven RPG and holds game state in static fields that
 * other scripts read and write: mode (gamef), a pending menu choice (fielda), the open window
 * (activew), items, coins and flags. Start hides all six windows, resets these fields and builds
 * the map from warpp. While walking, each Update opens the menu and turns any fielda value other
 * than -1 into a spell or item effect shown in the talk window. ItemTalk, NormalTalk and ShopTalk
 * fill and open that window. With gamef at 2, once the fade-out ends, the next scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_WarpJudge : MonoBehaviour {
	
	/// <summary>
	/// gamef selects the Update branch (0 walking, 1 after battle, 2 ending); fielda is -1 when no
	/// menu choice is pending; activew is -1 when no window is open, 1 for the menu, 5 for talk.
	/// </summary>
	public static int gamef,fielda,activew;
	public static string pname;
	public static int area,coin;
	/// <summary>
	/// iteml holds item ids per slot, where 0 means empty; warpp holds the area and the two further
	/// values passed to MapInit in Start.
	/// </summary>
	public static int[] iteml = new int[10],
	warpp = new int[3];
	/// <summary>
	/// itemf marks pickups already collected, one entry per ItemTalk num; bridgef records that the
	/// bridge has been built.
	/// </summary>
	public static bool[] itemf = new bool[10], bossf = new bool[3];
	public static bool bridgef;

	private BGParent mainBGP;
	private SoundManager soundM;
	/// <summary>
	/// Filled by name in Start in the order Name, FieldS, Status, MagicList, ItemList, Talk; the
	/// other methods use these fixed indexes.
	/// </summary>
	public Game_WindowCtrl[] wiWC = new Game_WindowCtrl[6];

	// Use this for initialization
	void Start () {
		//Window初期化
		wiWC[0] = GameObject.Find ("Window_Name").GetComponent<Game_WindowCtrl>();
		wiWC[1] = GameObject.Find ("Window_FieldS").GetComponent<Game_WindowCtrl>();
		wiWC[2] = GameObject.Find ("Window_Status").GetComponent<Game_WindowCtrl>();
		wiWC[3] = GameObject.Find ("Window_MagicList").GetComponent<Game_WindowCtrl>();
		wiWC[4] = GameObject.Find ("Window_ItemList").GetComponent<Game_WindowCtrl>();
		wiWC[5] = GameObject.Find ("Window_Talk").GetComponent<Game_WindowCtrl>();
		
		mainBGP = GameObject.Find ("BGParent_Main").GetComponent<BGParent>();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
		
		// All six references must be found first, since this loop calls into each one.
		for(int i=0; i<6; i++) {
			wiWC[i].ShowWindow(false);
		}
		gamef = 0;
		fielda = -1;
		activew = -1;
		// Reset before MapInit, which the map setup reads.
		Game_StageInit.obgm = -1;
		area = warpp[0];
		GameObject.Find ("BGParent_Main").GetComponent<Game_StageInit>().
			MapInit(area, warpp[1], warpp[2]);
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update () {
		// dam is the random heal amount shown in the message.
		int dam = 0;
		string text = string.Empty;
		
		//歩いている時
		if(gamef == 0) {
			//メニュー開始
			if (activew == -1 && Game_MyCtrl.mywalkc <= 0 &&
			    Game_GetButton.btn[1, 4] == true) {
				// Only opens when no window is up, the player is not mid-step (mywalkc <= 0) and
				// the menu button is pressed.
				wiWC[0].ShowWindow(true);
				wiWC[1].ShowWindow(true);
				activew = 1;
			}
			
			//メニュー終了
			if (wiWC[0].GetShowF() == false) {
				// Checked every frame, so closing the name window also closes the menu state.
				activew = -1;
			}
			
			//アイテム使用
			if (fielda != -1) {
				
				//魔法の時
				if (0 <= fielda && fielda < 5) {
					soundM.sePlay(6, 0.75f);
					text = pname + "は、"+
						Game_WindowCtrl.b_mname[fielda] + "を使った！";
					
					switch (fielda) {
					case 1: //マディ
						//回復量ランダム30-45
						dam = Random.Range(30, 46);
						Game_MyCtrl.mylife = Mathf.Min(
							Game_MyCtrl.mylife + dam, Game_MyCtrl.mylifem);
						wiWC[0].ShowWindow(true);
						text += "\n体力を、"+ dam + "回復させた！";
						break;
					default:
						text += "\nしかし何もおこらない！";
						// Spells with no field effect add their cost back to mymagic.
						Game_MyCtrl.mymagic += Game_WindowCtrl.b_mcost[fielda];
						wiWC[0].ShowWindow(true);
						break;
					}
					wiWC[5].SetText(text);
					
					//アイテムの時
				} else if (5 <= fielda) {
					
					soundM.sePlay(6, 0.75f);
					text = pname + "は、"+
						Game_WindowCtrl.b_iname[iteml[fielda-5]] + "を使った！";
					
					// Switches on the item id stored in the slot, not on the slot number; for
					// example, fielda 7 reads iteml[2].
					switch (iteml[fielda-5]) {
					case 1: //回復剤
						//回復量ランダム20-30
						dam = Random.Range(20, 31);
						Game_MyCtrl.mylife = Mathf.Min(
							Game_MyCtrl.mylife + dam, Game_MyCtrl.mylifem);
						wiWC[0].ShowWindow(true);
						text += "\n体力を、"+ dam + "回復させた！";
						// Only the healing item empties its slot.
						iteml[fielda-5] = 0;
						break;
					case 2: //天使除けスプレー
						text += "\nしかし何もおこらない！";
						break;
					case 3: //ZIPボックス
						// Converts pixels to tiles by dividing by 24, so it only works with the
						// player on tile (34, 21) in area 4 before the bridge exists.
						if (!bridgef && area == 4 &&
						    Mathf.FloorToInt(Game_MyCtrl.myx/24) == 34 &&
						    Mathf.FloorToInt(Game_MyCtrl.myy/24) == 21) {
							bridgef = true;
							text += "\n橋が繋がったよ！ やったね"+pname +"！";
							
							// Tiles are stored row-major as y * fldw + x; the tile data, the hit
							// data and the drawn chip are all changed so the map and the screen
							// agree.
							Game_StageInit.fld[21*Game_StageInit.fldw+35] = 6;
							Game_StageInit.fldhit[21*Game_StageInit.fldw+35] = 0;
							mainBGP.SetChip(35, 21, 6, 1, 1, 1);
							
							Game_StageInit.fld[20*Game_StageInit.fldw+35] = 7;
							Game_StageInit.fldhit[20*Game_StageInit.fldw+35] = 1;
							mainBGP.SetChip(35, 20, 7, 1, 1, 1);
						} else {
							text += "\nしかし何もおこらない！";
						}
						break;
					default:
						break;
					}
					
					wiWC[5].SetText(text);
					
				}
				
				wiWC[5].ShowWindow(true);
				activew = 5;
				// Cleared after handling so the effect runs once per choice.
				fielda = -1;
			}

			//戦闘後
		} else if(gamef == 1){
			
			//エンディング
		} else if(gamef == 2 && FadeChange.isFadeOut == false){
			
			//リソース節約でBGM_FIXする応急処置
			DontDestroyOnLoad(GameObject.Find ("SoundManager"));
			
			// Zero or less life goes back to the title scene; any other ending shows the staff
			// roll.
			if(Game_MyCtrl.mylife <= 0){
				Application.LoadLevel("title");
			} else {
				Application.LoadLevel("staffr");
			}
		} //ゲーム終了後
		
	}
	
	/// <summary>
	/// num must be 0 to 9 because itemf has 10 entries; any num from 7 to 9 gives the healing item.
	/// </summary>
	public void ItemTalk(int num){
		int i;
		string text = string.Empty;
		
		// A pickup that is already collected shows nothing at all.
		if(itemf[num] == true){
			return ;
		}
		
		switch(num){
		case 0: //天使除けスプレー
			for(i=0; i<10; i++){
				if(iteml[i] == 0){
					iteml[i] = 2;
					break;
				}
			}
			// i reaches 10 only when no slot held 0; then itemf stays false, so the pickup can be
			// tried again later.
			if(i == 10){
				text = "天使除けスプレーを見つけたが\n持ちきれない。";
			}else{
				itemf[num] = true;
				text = "天使除けスプレーをゲット！";
			}
			break;
		case 1: //モナワラル100
			coin += 100;
			itemf[num] = true;
			text = "100ワラルをゲット！";
			break;
		case 2: //モナワラル200
			coin += 200;
			itemf[num] = true;
			text = "200ワラルをゲット！";
			break;
		case 3: //ZIPボックス
			for(i=0; i<10; i++){
				if(iteml[i] == 0){
					iteml[i] = 3;
					break;
				}
			}
			if(i == 10){
				text = "ZIPボックスを見つけたが\n持ちきれない。";
			}else{
				itemf[num] = true;
				text = "ZIPボックスをゲット！";
			}
			break;
		case 4: //Ｓ級ベスト
			// Equipment goes straight into the weapon slots (1 vest, 0 glove) instead of the
			// inventory.
			Game_MyCtrl.mywpn[1] = 6;
			itemf[num] = true;
			text = "Ｓ級ベストをゲット！";
			break;
		case 5: //Ｓ級グローブ
			Game_MyCtrl.mywpn[0] = 6;
			itemf[num] = true;
			text = "Ｓ級グローブをゲット！";
			break;
		case 6: //モナワラル500
			coin += 500;
			itemf[num] = true;
			text = "500ワラルをゲット！";
			break;
		default: //回復剤
			for(i=0; i<10; i++){
				if(iteml[i] == 0){
					iteml[i] = 1;
					break;
				}
			}
			if(i == 10){
				text = "回復剤を見つけたが\n持ちきれない。";
			}else{
				itemf[num] = true;
				text = "回復剤をゲット！";
			}
			break;
		}
		
		// Every outcome, including a full inventory, plays the sound and opens the talk window.
		soundM.sePlay(0, 0.75f);
		wiWC[5].SetText(text);
		wiWC[0].ShowWindow(true);
		wiWC[5].ShowWindow(true);
		activew = 5;
		
	}
	
	/// <summary>
	/// Pairs of area and num with no line leave the text empty; the window still opens.
	/// </summary>
	public void NormalTalk(int area, int num){
		string text = string.Empty;
		
		switch(area){
		case 1://東部
			text = "東部はならず者の巣窟だ。";
			break;
		case 3://ヒミナミ島
			switch(num){
			case 0:
				text = "…。";
				break;
				
			case 9://ザコ戦1
				text = "フヒヒヒッ！ ここは通さんぞ！　";
				break;
				
			case 10://ザコ戦1
				text = "こんな奴に負けるなんて…。\nクヤシー！ 覚えてろよ！\n\n"+
					"モナファーは石に姿を変えた。";
				break;
			}
			break;
		case 5:	//北の滝
			switch(num){
			case 0:
				text = "途切れた橋を甦らせるには、\nZIPボックスを空高くうｐするといい…。";
				break;
			}
			break;
		case 6://魔川欽也
			switch(num){
			case 9://ザコ戦2
				text = "よくここまで来たな。\nオレ様は武道女王「素直クール」…。"+
					" 勝負だ！　";
				break;
				
			case 10://ザコ戦2
				text = "見事だ、"+ pname +"よ…。\nいずれまたオレと戦おう…。\n\n"+
					"素直クールは煙に姿を変えた。";
				break;
			}
			break;
		case 7://恵海
			switch(num){
			case 9://ザコ戦3
				text = "都のねらーごときが…。 " +
					"このキッコーマソが\n返り討ちにしてくれるぞ！　";
				break;
				
			case 10://ザコ戦3
				text = "クッ、オレ達の野望もここまでか…。" +
					"\n\nキッコーマソは醤油入れに姿を変えた。";
				break;
			}
			break;
		case 8://みん速
			switch(num){
			case 9://ザコ戦4
				text = "我が名は翼竜王とてノ…。\nねらーは全て、氏すべし！　";
				break;
				
			case 10://ザコ戦4
				text = "我輩がねらーにやられるとは…。" +
					"\n\nとてノをZIPボックスに封印した。";
				break;
			}
			break;
		case 9://メルク
			switch(num){
			case 0:
				// Shows experience still needed, myexpn minus myexp; for example 120 - 95 gives
				// 25.
				text = "キミが次のレベルになるには、\nあと"+
					(Game_MyCtrl.myexpn-Game_MyCtrl.myexp)+ "の経験が要るよ。";
				break;
			case 1:
				text = "ここは島の都、メルクだ。\nおっ、"+pname+"じゃないか。";
				break;
			case 2:
				text = "会うのは久しぶりだな、"+pname+"。";
				break;
			case 3:
				text = "北の洞窟には、天使除けスプレーが隠されてる。";
				break;
			case 4:
				text = "最近ならず者が多くて、退治するのが忙しいよ。";
				break;
			case 5:
				text = "調査に向かった友人は無事だろうか…。";
				break;
			case 6:
				text = "装備店で買った装備は、勝手に装備されるよ。";
				break;
			case 7:
				text = "体力が減ったら、宿屋に行って回復するといいぞ。";
				break;
			case 8:
				text = "ゲームをやめる時は、記録屋に行くといいぞ。";
				break;
			}
			break;
		case 10://スート
			switch(num){
			case 0:
				text = "スート村へよくぞ来られた。";
				break;
			case 1:
				text = "東の山のトンネルには、恐ろしい奴が住んでいる。";
				break;
			case 2:
				text = "天使除けスプレーは、戦闘の一手目で使ってみろ。";
				break;
			case 3:
				text = "島の西部は豊かな土地よ。";
				break;
			case 4:
				text = "西の祠にはZIPボックスがあるぞ。";
				break;
			case 5:
				text = "南に行くと港町があるわ。";
				break;
			}
			break;
		case 11://シロヤツ
			switch(num){
			case 0:
				text = "シロヤツ町にようこそ。";
				break;
			case 1:
				text = "翼竜王とてノ？ そんなのおとぎ話だよ。";
				break;
			case 2:
				text = "天使モナファーにはスプレーを使うんですって！";
				break;
			case 3:
				text = "翼竜王とてノ？\n前に現れたのは二千年も昔って聞きましたよ。";
				break;
			case 4:
				text = "近くに山のトンネルの入り口がある。";
				break;
			case 5:
				text = "ZIPボックスは悪い心を\n封印できると言われている。";
				break;
			case 6:
				text = "古代文明では、とてノの必殺技に耐えられる\nベストが作られていたそうだ。";
				break;
			case 7:
				text = "大変だ！\n伝説の翼竜王とてノが目覚めやがったぜ！";
				break;
			}
			break;
		case 12://ジュクウ
			switch(num){
			case 0:
				text = "ジュクウ町へようこそ！";
				break;
			case 1:
				text = "古代文明のグローブがなければ、\nとてノを傷つけられないぞ。";
				break;
			case 2:
				text = "ヒミナミ島への橋は途中で消えているよ！";
				break;
			case 3:
				text = "湖を回って北に行くと洞窟がある。";
				break;
			case 4:
				text = "東の海にあるのは、ならず者の"+
					"ヒミナミ島。\nレベルを上げてから入るといい！";
				break;
			case 5:
				text = "闇の武道女王「素直クール」が、\n北の洞窟を守っているそうです。";
				break;
			case 6:
				text = "ユイスウ遺跡は南の半島にあるそうな。";
				break;
			case 7:
				text = "ユイスウ遺跡には古代のベストが隠されている。";
				break;
			}
			break;
		}
		
		soundM.sePlay(0, 0.75f);
		wiWC[5].SetText(text);
		wiWC[0].ShowWindow(true);
		wiWC[5].ShowWindow(true);
		activew = 5;
	}
	
	public void ShopTalk(int area, int num){
		// text[0] is the confirm-key label put into the prompt, and text[1] is the message.
		string[] text = new string[2];
		
		if (Input.touchSupported) {
			text[0] = "MENU";
		} else if(!Input.touchSupported){
			text[0] = "スペースキー";
		}
		
		switch(num){
		case 0: //装備
			text[1] = "装備店にようこそ！ 何か買ってかない？\n(左右で選択、" + text[0] +
				"で決定)";
			break;
		case 1: //宿屋
			text[1] = "宿屋にようこそ！\n一泊"+
				Game_WindowCtrl.b_scost[area-9, 5]+
				"ワラルだよ、泊まっていくかい？\n(左右で選択、"+ text[0] +"で決定)";
			break;
		case 2: //記録屋
			text[1] = "記録屋にようこそ！ 途中経過の保存をしますか？\n(左右で選択、" +
				text[0] + "で決定)";
			break;
		}
		soundM.sePlay(0, 0.75f);
		wiWC[5].SetText(text[1]);
		wiWC[0].ShowWindow(true);
		// Passes num + 1 along with the show flag, which the other talk methods do not.
		wiWC[5].ShowWindow(true, num+1);
		activew = 5;
	}

}
