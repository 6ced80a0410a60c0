/*
 * Runs the name entry screen: Start draws the labels, then Update waits for a tap on a button
 * collider. A valid Start or a Back tap stores the choice in pbn and begins a countdown in pbc,
 * which starts the fade-out and, when it ends, loads the next scene while keeping SoundManager
 * alive across the load. Starting a game first resets the player and world state held in static
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

//----------------------
//名前入力画面ボタン
//----------------------
public class Entry_ButtonCtrl : MonoBehaviour 
{
	private int pbn, pbc;
	
	private Vector2 tp;
	private Collider2D col;
	
	private Text nameTX;
	
	private SoundManager soundM;
	
	private void Start()
	{
		GameObject.Find("CharParent_NEntryNC").GetComponent<CharParent>().SetText("NAME ENTRY", 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_ButtonOKNC").GetComponent<CharParent>().SetText("BACK", 0.875f, 0.875f, 0.75f);
		GameObject.Find("CharParent_ButtonStartNC").GetComponent<CharParent>().SetText("START", 0.875f, 0.875f, 0.75f);
		
		nameTX = GameObject.Find("Text").GetComponent<Text>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();
		
		// pbn -1 means no choice has been made yet; pbc counts frames once a choice is made.
		pbn = -1;
		pbc = 46;
		
		FadeChange.isFadeIn = true;
	}
	
	private void Update()
	{
		if (pbn == -1){
			
			if (Input.GetMouseButtonDown( 0 )){
				tp = Camera.main.ScreenToWorldPoint( Input.mousePosition );
				col = Physics2D.OverlapPoint( tp );
				
				if (col != null){
					if (col.gameObject.tag == "Button_Start"){
						//名前入力確認
						if (1 <= nameTX.text.Length && nameTX.text.Length < 7){
							soundM.sePlay(1, 0.75f);
							pbn = 0;
						}
						else{
							soundM.sePlay(3, 0.75f);
						}
					}
					else if (col.gameObject.tag == "Button_OK"){
						soundM.sePlay(2, 0.75f);
						pbn = 1;
					}
				}//if hit GameObject's collider
			}
		}
		else{
			pbc--;
			
			// The first frame after a choice takes pbc from 46 to 45, so the fade-out starts at
			// once and the scene loads 45 frames later.
			if (pbc == 45){
				FadeChange.isFadeOut = true;
			}
			else if (pbc <= 0){
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				
				switch (pbn){
					//----------------------------------
					//name entry->opening
					//----------------------------------
				case 0:
					Game_MyCtrl.mylevel = 0;
					Game_MyCtrl.mylifem = 10;
					Game_MyCtrl.mylife = Game_MyCtrl.mylifem;
					Game_MyCtrl.mymagicm = 0;
					Game_MyCtrl.mymagic = Game_MyCtrl.mymagicm;
					Game_MyCtrl.myatkp = 5;
					Game_MyCtrl.mydfnp = 5;
					Game_MyCtrl.myexp = 0;
					// Sets the experience needed for the next level: (0 + 1) * 10 = 10 at level 0.
					Game_MyCtrl.myexpn = (Game_MyCtrl.mylevel+1) *10;
					
					for (int i = 0 ; i < 2 ; i++){
						Game_MyCtrl.mywpn[i] = 0;
					}
					
					Game_WarpJudge.pname = nameTX.text;
					
					Game_WarpJudge.coin = 50;

					for (int i = 0 ; i < 10 ; i++){
						Game_WarpJudge.iteml[i] =0;
					}
					
					for (int i = 0 ; i < 10 ; i++){
						Game_WarpJudge.itemf[i] = false;
					}
					
					for (int i = 0 ; i < 3 ; i++){
						Game_WarpJudge.bossf[i] = false;
					}
					
					Game_WarpJudge.bridgef = false;
					
					Game_MyCtrl.myh = 0;
					
					Game_WarpJudge.warpp[0] = 0;
					Game_WarpJudge.warpp[1] = 1;
					Game_WarpJudge.warpp[2] = 1;
					
					Application.LoadLevel("opening");
					break;
					
					//----------------------------------
					//name entry->title
					//----------------------------------
				case 1:
					Application.LoadLevel("title");
					break;
				}
			}
			
		}//if pbn==-1
	}
}
