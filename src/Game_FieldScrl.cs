/*
 * Moves the scroll origin (scrx, scry) one unit at a time toward the player's position and spawns
 * stage objects whose 24-unit grid cells enter the view. Update calls BGScr(false) every frame,
 * which spawns along the edge being crossed. BGScr(true) snaps the scroll without edge spawning
 * and then spawns every unspawned object inside the whole view window. Objects come from
 * Game_StageInit.fldob rows (cell x, cell y, type), and setting fldobf marks each one so it is
 * spawned only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_FieldScrl : MonoBehaviour {
	////座標管理
	public static int scrx; //座標X
	public static int scry; //座標Y

	private BGParent mainBGP; //BG座標親オブジェクト
	private Transform backTR; //背景
	private Game_ObjectBorn obpOB;
	void Awake ()
	{
		mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		backTR = GameObject.Find("BG_Back").transform;
		obpOB = GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>();
	}

	//毎フレーム
	void Update ()
	{
		BGScr(false);
	}

	/// <summary>
	/// Loops Y and then X until the player is within half a unit, so a large jump runs many
	/// iterations. It then offsets the main BG by 0.01 per unit and wraps the back layer within one
	/// 24-unit tile: scrx 50 leaves 2 and places it at (-2-240)*0.01 = -2.42, and Floor keeps
	/// negatives in range, so -5 leaves 19.
	/// </summary>
	public void BGScr(bool bornf)
	{
		int i;
		int[] xyp = new int[2];
		//Y方向
		while (true){
			// xyp[0] becomes -1 when the origin rises and +1 when it falls; xyp[1] is then the
			// offset of the row just entering view.
			xyp[0] = 0;
			if (Game_MyCtrl.myy - scry < 0.5f && Game_MyCtrl.myy - scry >= -0.5f){
				break;
			}else if (Game_MyCtrl.myy - scry >= 0.5f){
				xyp[0]--;
				scry++;
			}else if (Game_MyCtrl.myy - scry < -0.5f){
				xyp[0]++;
				scry--;
			}
			//フィールド生成
			if (!bornf){
				if (xyp[0] < 0){
					// The view spans -168..144 vertically and -264..240 horizontally relative to
					// the origin, so rising checks the top edge and falling checks the bottom.
					xyp[1] = 144;
				}else{
					xyp[1] = -168;
				}
				// Spawning is only checked when the origin lands exactly on a cell boundary.
				if (scry % 24 == 0){
					for (i = 0; i < Game_StageInit.fldobc; i++){
						//大武の撃破済ボス出さない
						if (Game_StageInit.fldob[i, 2] == 46){
							if (Game_WarpJudge.area == 3 && Game_WarpJudge.bossf[0]){
								continue;
							}else if (Game_WarpJudge.area == 6 && Game_WarpJudge.bossf[1]){
								continue;
							}else if (Game_WarpJudge.area == 7 && Game_WarpJudge.bossf[2]){
								continue;
							}
						}
						//実際に出現させる
						if (Game_StageInit.fldob[i, 1] * 24 - scry == xyp[1] && -264 <= Game_StageInit.fldob[i, 0] * 24 - scrx && Game_StageInit.fldob[i, 0] * 24 - scrx <= 240 && 0 <= Game_StageInit.fldob[i, 2] && Game_StageInit.fldobf[i] == false){
							// Only non-negative types that are not yet spawned qualify; the spawn
							// point is the cell centre, so cell 5 gives 5*24+12 = 132.
							Game_StageInit.fldobf[i] = true;
							obpOB.ObjectBorn(i, Game_StageInit.fldob[i, 2], Game_StageInit.fldob[i, 0] * 24.0f + 12.0f, Game_StageInit.fldob[i, 1] * 24.0f + 12.0f);
						}
					}
				}
			}
		}
		//X方向
		while (true){
			xyp[0] = 0;
			if (Game_MyCtrl.myx - scrx < 0.5f && Game_MyCtrl.myx - scrx >= -0.5f){
				break;
			}else if (Game_MyCtrl.myx - scrx >= 0.5f){
				xyp[0]--;
				scrx++;
			}else if (Game_MyCtrl.myx - scrx < -0.5f){
				xyp[0]++;
				scrx--;
			}
			//フィールド生成
			if (!bornf){
				if (xyp[0] < 0){
					xyp[1] = 240;
				}else{
					xyp[1] = -264;
				}
				if (scrx % 24 == 0){
					for (i = 0; i < Game_StageInit.fldobc; i++){
						//大武の撃破済ボス出さない
						if (Game_StageInit.fldob[i, 2] == 46){
							if (Game_WarpJudge.area == 3 && Game_WarpJudge.bossf[0]){
								continue;
							}else if (Game_WarpJudge.area == 6 && Game_WarpJudge.bossf[1]){
								continue;
							}else if (Game_WarpJudge.area == 7 && Game_WarpJudge.bossf[2]){
								continue;
							}
						}
						//実際に出現させる
						if (Game_StageInit.fldob[i, 0] * 24 - scrx == xyp[1] && -168 <= Game_StageInit.fldob[i, 1] * 24 - scry && Game_StageInit.fldob[i, 1] * 24 - scry <= 144 && 0 <= Game_StageInit.fldob[i, 2] && Game_StageInit.fldobf[i] == false){
							Game_StageInit.fldobf[i] = true;
							obpOB.ObjectBorn(i, Game_StageInit.fldob[i, 2], Game_StageInit.fldob[i, 0] * 24.0f + 12.0f, Game_StageInit.fldob[i, 1] * 24.0f + 12.0f);
						}
					}
				}
			}
		}
		//オブジェクト生成(移動ではないもの)
		if (bornf){
			// Same filters as the edge passes, but tested against the full view window instead of
			// a single row or column.
			for (i = 0; i < Game_StageInit.fldobc; i++){
				//大武の撃破済ボス出さない
				if (Game_StageInit.fldob[i, 2] == 46){
					if (Game_WarpJudge.area == 3 && Game_WarpJudge.bossf[0]){
						continue;
					}else if (Game_WarpJudge.area == 6 && Game_WarpJudge.bossf[1]){
						continue;
					}else if (Game_WarpJudge.area == 7 && Game_WarpJudge.bossf[2]){
						continue;
					}
				}
				//実際に出現させる
				if (Game_StageInit.fldob[i, 1] * 24 - scry <= 144 && -168 <= Game_StageInit.fldob[i, 1] * 24 - scry && Game_StageInit.fldob[i, 0] * 24 - scrx <= 240 && -264 <= Game_StageInit.fldob[i, 0] * 24 - scrx && 0 <= Game_StageInit.fldob[i, 2] && Game_StageInit.fldobf[i] == false){
					Game_StageInit.fldobf[i] = true;
					obpOB.ObjectBorn(i, Game_StageInit.fldob[i, 2], Game_StageInit.fldob[i, 0] * 24.0f + 12.0f, Game_StageInit.fldob[i, 1] * 24.0f + 12.0f);
				}
			}
		}

		////画面スクロール管理
		//メインBGの動き
		mainBGP.OfsBG(new Vector3(-scrx * 0.01f, -scry * 0.01f, 0));
		//背景の動き
		backTR.position = new Vector3((-(scrx - Mathf.Floor(scrx / 24f) * 24) - 240) * 0.01f, (-(scry - Mathf.Floor(scry / 24f) * 24) - 144) * 0.01f, 0);
	}
}
