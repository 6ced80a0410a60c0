/*
 * Runs the ending as a frame timeline counted by srt, which Update advances once per frame until
 * endf is set. Three epilogue lines come first. Then, just after frame 2400, the background fades
 * in, the music fades out and the player sprite freezes. At 2520 the credit track starts and the
 * staff roll begins. After the closing message, a click plays a sound and starts a 46-frame
 * countdown that fades out and loads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffR_FieldScrl : MonoBehaviour {
	/// <summary>
	/// -1 until the closing click, then 0, which switches Update into the countdown.
	/// </summary>
	int pbn;
	int pbc;

	SpriteRenderer icSR, mySR, bgSR;
	// スタッフロール用
	public Sprite[] icChr;
	public Sprite[] myChr;
	/// <summary>
	/// Index of the epilogue line, and after frame 2400 of the staff entry, that is on screen or
	/// shown next.
	/// </summary>
	int srn;
	int srt;
	// スタッフロール終了
	bool endf;

	// プレイヤーアニメ用
	int myanit;

	// スタッフロール担当
	Text srTX;
	// 音源
	SoundManager soundM;



	// エピローグ
	string[] b_epilogue={
		"とてノが封印されたことでならず者達は\n凶暴さを失い、ヒミナミ島に帰って行った。",
		"００１９５１によってＺＩＰボックスは\n洞窟の奥で永遠に封印された。",
		"こうしてならず者の脅威も無くなり、\n島は再び平和を取り戻したのである。"
	};
	// スタッフ
	string[] b_staff={
		"NELER QUEST\nCast",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Jisaku Jien",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Taru-A",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 >>1-San",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Kumar",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Jinsei Owata",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Nyut",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Niraimu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Kawaisosu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Neeno",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Wakattemasu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Bananaman",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Daddy Cool",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000    \u3000 Detteiu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Miyakomura Toson",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Hageshiku Ninja",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Chahan Tsukuruyo",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Minus Kun",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Zonu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Nirabug",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000Sugiura Romanesque",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Gyasya",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Dokuo",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Youkanman",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Tengu",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Monafar",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000Sunao Cool",
		"\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000 Kikkomaso",
		"\u3000\u3000\u3000\u3000\u3000 Pterosaur King Toteno",
		"Staff",
		"Planner\nralvedor",
		"Main Programmer\nralvedor",
		"Graphic Designer\nralvedor",
		"Stage Editor\nralvedor",
		"Sound Editor\n(C) Ken Aoki ,(C) On-Jin ,(C) PANICPUMPKIN",
		"Special Thanks\n5-Channel ,MapArranger"
	};

	// Use this for initialization
	void Start () {

		icSR = GameObject.Find("Icon").GetComponent<SpriteRenderer>();
		mySR = GameObject.Find("My").GetComponent<SpriteRenderer>();
		bgSR = GameObject.Find("backg").GetComponent<SpriteRenderer>();
		srTX=GameObject.Find("StaffRText").GetComponent<Text>();
		soundM=GameObject.Find("SoundManager").GetComponent<SoundManager>();

		soundM.bgmPlay(1, 0.5f);
		pbn=-1;
		pbc=46;
		srn=0;
		srt=0;
		endf=false;
		myanit=0;
		FadeChange.isFadeIn=true;

	}

	// Update is called once per frame
	void Update () {

		// プレイヤーアニメ（仮）
		if(srt<2400){
			// myanit cycles 0 to 63, so each of the four walk frames lasts 16 Updates.
			myanit=(myanit+1)%64;
			if(myanit<16){
				mySR.sprite=myChr[0];
			}else if(myanit<32){
				mySR.sprite=myChr[1];
			}else if(myanit<48){
				mySR.sprite=myChr[2];
			}else{
				mySR.sprite=myChr[3];
			}
		}else{
			mySR.sprite=myChr[4];
		}

		// 背景非表示
		if(2400<srt && srt<=2485){
			// Alpha rises by 3/255 per frame, from 3/255 at 2401 to exactly 1.0 at 2485.
			bgSR.color=new Color(1.0f, 1.0f, 1.0f, ((srt-2400)/255.0f)*3.0f);
		}

		// 音量変更
		if(2400<srt && srt<=2480){
			// Volume falls linearly from 0.5 to 0 at 2480, for example 0.25 at 2440.
			soundM.bgmVolC(0.5f-(float)(srt-2400)/160);
		}
		// クレジット曲再生
		if(srt==2520){
			soundM.bgmPlay(14, 0.5f);
			srTX.color=new Color(0.0f, 0.0f, 0.0f);
		}
		if (endf) {
			if(pbn==-1){
				if(Input.GetMouseButtonDown(0)){
					soundM.sePlay(2, 0.75f);
					pbn=0;
				}
			}else{
				// pbc starts at 46, so the first frame after the click reaches 45 and starts the
				// fade-out, and the scene changes 46 frames after the click.
				pbc--;
				if(pbc==45){
					FadeChange.isFadeOut=true;
				}else if(pbc<=0){
					// SoundManager is kept across the load so the title scene can find it by name.
					DontDestroyOnLoad(GameObject.Find ("SoundManager"));
					Application.LoadLevel("title");
				}
			}
		} else {
			srt++;
			if(srt<2400){
				// エピローグ　開始4秒後、1枚分表示
				if (srt == (srn*12 + 4) * 60) {
					srTX.text=b_epilogue[srn];
					// 消し　10秒表示、以下略
				} else if (srt == (srn*12 + 14) * 60) {
					srTX.text=string.Empty;
					srn++;
				}
			}else if(srt<2520){
				if(srt==2400){
					srn=0;
				}
			}else if(srt<19800){
				// スタッフロール　開始2秒後、1枚分表示
				if(srt==(srn*8 + 36+6)*60){
					// アイコン更新（1以上かつ29未満）
					if(1<=srn && srn<29){
						// Only cast entries 1 to 28 get an icon; icChr[0] is put back whenever an
						// entry clears.
						icSR.sprite=icChr[srn];
					}
					// Entries show at (srn*8+42)*60 and clear 360 frames later: entry 0 shows at
					// 2520 with the credit track, and the last, index 35, shows at 19320 and
					// clears at 19680, so the next match at 19800 falls outside this branch.
					srTX.text=b_staff[srn];
				// 消し　6秒表示、以下略
				}else if(srt == (srn*8 + 36+12) * 60){
					icSR.sprite=icChr[0];
					srTX.text=string.Empty;
					srn++;
				}
			}else if(srt >= 19950){
				// srt keeps advancing past 19800; the gap to 19950 holds the blank screen before
				// the closing message.
				endf=true;
				srTX.text="Thanks For Playing!! \nPresented by BRINOBEX";
			}
		}
	}
}
