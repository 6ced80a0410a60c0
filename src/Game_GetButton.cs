/*
 * Builds a five-button state table each frame, from touches tested against layer-masked colliders
 * on touch devices or from the keyboard axes otherwise. It then derives, for each button, whether
 * it is held, newly pressed this frame or released this frame. The result lives in the static btn
 * array for other scripts to read, for example btn[1,4] as the confirm press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_GetButton : MonoBehaviour {
	///ボタン状態管理 btn[c,b] c=0:押してる c=1:押した瞬間 c=2:押してない b0:Up b1:Down b2:Left b3:Right b4:Menu
	public static bool[,] btn = new bool[3, 5];
	//ゲームシーンでの決定ボタンは、戦闘中又はウィンドウ出し
	//スマホのみ
	private bool[] itsbtnf = new bool[5]; //スマホボタン状態管理
	private bool[] itsbtno = new bool[5]; //スマホボタン前フレえ
	private bool itsf; //スマホ状態取得
	private int itc;
	private float itx;
	private float ity;

	public LayerMask[] ckLM; //Inspectorセットのレイヤーマスク用

	//カーソルタップ用仮登録値
	private Vector2 tp;
	private Collider2D col;

	private SoundManager soundM;
	void Start ()
	{
		itsf = Input.touchSupported;
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	void Update ()
	{
		int i;
		//スマホの場合
		if (itsf){
			// Each touch is turned into a world point and tested against all five masks, so ckLM
			// needs five entries and one touch can set several buttons.
			for (i = 0; i < 5; i++){
				itsbtnf[i] = false;
			}
			itc = Input.touchCount;
			for (i = 0; i < itc; i++){
				itx = Input.touches[i].position.x;
				ity = Input.touches[i].position.y;
				tp = Camera.main.ScreenToWorldPoint(new Vector3(itx, ity, 0));
				col = Physics2D.OverlapPoint(tp, ckLM[0]);
				if (col != null){
					itsbtnf[0] = true;
				}
				col = Physics2D.OverlapPoint(tp, ckLM[1]);
				if (col != null){
					itsbtnf[1] = true;
				}
				col = Physics2D.OverlapPoint(tp, ckLM[2]);
				if (col != null){
					itsbtnf[2] = true;
				}
				col = Physics2D.OverlapPoint(tp, ckLM[3]);
				if (col != null){
					itsbtnf[3] = true;
				}
				col = Physics2D.OverlapPoint(tp, ckLM[4]);
				if (col != null){
					itsbtnf[4] = true;
				}
			}
		//PCの場合
		}else{
			itsbtnf[0] = Input.GetAxisRaw("Arrow_Y") > 0;
			itsbtnf[1] = Input.GetAxisRaw("Arrow_Y") < 0;
			itsbtnf[2] = Input.GetAxisRaw("Arrow_X") < 0;
			itsbtnf[3] = Input.GetAxisRaw("Arrow_X") > 0;
			itsbtnf[4] = Input.GetButton("Menu");
		}
		// Compared with last frame's state, btn[1,i] is true only on the first held frame and
		// btn[2,i] only on the first released frame.
		for (i = 0; i < 5; i++){
			if (itsbtnf[i]){
				btn[0, i] = true;
				btn[1, i] = ( !itsbtno[i] );
				btn[2, i] = false;
				itsbtno[i] = true;
			}else{
				btn[0, i] = false;
				btn[1, i] = false;
				btn[2, i] = itsbtno[i];
				itsbtno[i] = false;
			}
		}
	}
}
