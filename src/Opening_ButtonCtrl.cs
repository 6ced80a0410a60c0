/*
 * Waits for the first mouse click, plays a sound, then counts pbc down each frame: the fade-out
 * starts on the first frame after the click (46 to 45), and the "game" scene loads when pbc
 * reaches 0, with SoundManager kept across the load.
 */
using UnityEngine;

public class Opening_ButtonCtrl : MonoBehaviour {
	private int		  pbn;
	private int		  pbc;

	private SoundManager      soundM;
	
	void Start(){
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();

		//------------< Button Parameter >------------//
		pbn = -1;  //-- #0 / Touch Waiting --//
		pbc = 46;  //-- Max = 45 / Min = 0  --//

		FadeChange.isFadeIn = true;
	}

	void Update(){
		if(pbn == -1){
			if(Input.GetMouseButtonDown(0)){
				soundM.sePlay(1, 0.75f);
				pbn = 0;
			}
		} else {
			pbc--;
			if(pbc == 45){
				FadeChange.isFadeOut = true;
			} else if(pbc <= 0){
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("game");
			}
		}
	}
}
