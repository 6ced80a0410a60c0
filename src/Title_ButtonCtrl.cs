/*
 * Sets up the title labels, stops the music, then waits for a click on a tagged 2D collider to
 * choose new game, continue or sound test. After a choice, the same 46-frame countdown used by the
 * staff roll fades out and loads the chosen scene, keeping SoundManager alive. Continue first
 * copies the saved values from PlayerPrefs into static fields of Game_MyCtrl and Game_WarpJudge.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Title_ButtonCtrl : MonoBehaviour {
	// 決定演出
	int pbn;
	int pbc;

	Vector2 tp;
	Collider2D col;

	// 音源
	SoundManager soundM;

	// Use this for initialization
	void Start () {

		GameObject.Find("CharParent_ButtonNewGameNC").GetComponent<CharParent>().SetText("NEW GAME", 0.875f, 0.875f, 0.75f);

		// The CONTINUE label appears only when a save exists, and the click handler checks the
		// same key again, so the continue button does nothing without one.
		if(PlayerPrefs.HasKey("ContData_Level")){
			GameObject.Find("CharParent_ButtonContinueNC").GetComponent<CharParent>().SetText("CONTINUE", 0.875f, 0.875f, 0.75f);
		}

		GameObject.Find("CharParent_ButtonSTestNC").GetComponent<CharParent>().SetText("SOUND TEST", 0.875f, 0.875f, 0.75f);

		GameObject.Find("Copyright").GetComponent<Text>().text="(C) BRINOBEX 2019-" + DateTime.Now.Year.ToString();

		soundM=GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();

		pbn=-1;
		pbc=46;

		FadeChange.isFadeIn=true;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(pbn==-1){
			if(Input.GetMouseButtonDown(0)){
				tp=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// OverlapPoint gives a collider at the clicked world point, or null on empty
				// space; the hit object's tag picks the choice.
				col=Physics2D.OverlapPoint(tp);

				if(col != null){
					if(col.gameObject.tag=="Button_NewGame"){
						soundM.sePlay(1, 0.75f);
						pbn=0;
					}else if(col.gameObject.tag=="Button_Continue"){
						if(PlayerPrefs.HasKey("ContData_Level")){
							soundM.sePlay(1, 0.75f);
							pbn=1;
						}
					}else if(col.gameObject.tag=="Button_STest"){
						soundM.sePlay(1, 0.75f);
						pbn=2;
					}
				}
			}
		}else{
			pbc--;
			// pbc goes from 46 to 45 on the first frame after a choice, so the fade-out starts at
			// once and the scene changes at zero.
			if(pbc==45){
				FadeChange.isFadeOut=true;
			}else if(pbc<=0){
				DontDestroyOnLoad(GameObject.Find ("SoundManager"));
				switch(pbn){
				case 0:
					Application.LoadLevel("entry");
					break;
				case 1:
					// The second arguments are the values used when a key has never been saved.
					Game_MyCtrl.mylevel=PlayerPrefs.GetInt("ContData_Level", 0);
					Game_MyCtrl.mylifem=PlayerPrefs.GetInt("ContData_LifeM", 10);
					Game_MyCtrl.mylife=PlayerPrefs.GetInt("ContData_Life", 10);
					Game_MyCtrl.mymagicm=PlayerPrefs.GetInt("ContData_MagicM", 0);
					Game_MyCtrl.mymagic=PlayerPrefs.GetInt("ContData_Magic", 0);
					Game_MyCtrl.myatkp=PlayerPrefs.GetInt("ContData_Attack", 5);
					Game_MyCtrl.mydfnp=PlayerPrefs.GetInt("ContData_Defence", 5);
					Game_MyCtrl.myexp=PlayerPrefs.GetInt("ContData_Exp", 0);
					Game_MyCtrl.myexpn=PlayerPrefs.GetInt("ContData_ExpN", 10);
					for(int i=0;i<2;i++){
						Game_MyCtrl.mywpn[i]=PlayerPrefs.GetInt(
							"ContData_Weapon_" + i.ToString(), 0
						);
					}

					Game_WarpJudge.pname=PlayerPrefs.GetString("ContData_PlayerName", "ギコネコ");
					Game_WarpJudge.coin=PlayerPrefs.GetInt("ContData_Coin", 0);
					for(int i=0;i<10;i++){
						Game_WarpJudge.iteml[i]=PlayerPrefs.GetInt(
							"ContData_ItemList_" + i.ToString(), 0
						);
					}
					for(int i=0;i<10;i++){
						// Flags are stored as ints, with 1 meaning true.
						Game_WarpJudge.itemf[i]=(PlayerPrefs.GetInt(
							"ContData_ItemBoxF_" + i.ToString(), 0)==1);
					}
					for(int i=0;i<3;i++){
						Game_WarpJudge.bossf[i]=(PlayerPrefs.GetInt(
							"ContData_BossF_" + i.ToString(), 0)==1);
					}
					Game_WarpJudge.bridgef=(PlayerPrefs.GetInt("ContData_BridgeF", 0)==1);

					Game_MyCtrl.myh=0;
					// warpp holds the start area, then the X and Y position, which default to area
					// 0 at 1,1.
					Game_WarpJudge.warpp[0]=PlayerPrefs.GetInt("ContData_Area",0);
					Game_WarpJudge.warpp[1]=PlayerPrefs.GetInt("ContData_PosX",1);
					Game_WarpJudge.warpp[2]=PlayerPrefs.GetInt("ContData_PosY",1);

					Application.LoadLevel("game");
					break;
				case 2:
					soundM.bgmStop();
					Application.LoadLevel("stest");
					break;
				default:
					break;
				}

			}
		}

	}
}
