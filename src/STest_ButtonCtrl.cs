/*
 * Drives the sound test screen. Each click is hit-tested with Physics2D at the clicked world point
 * and dispatched by the collider's tag. Those taps step the BGM number (0-15) or SE number (0-9),
 * shown through CharParent, or play them. BACK starts the same countdown used elsewhere: the
 * button blinks, the fade-out starts at 45 and the title scene loads at 0.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {
	private int		  bgmtrack;
	private int		  setrack;

	private int		  pbn;
	private int		  pbc;
	private Vector2	  tp;           // Touch Position
	private Collider2D  col;        // Target Collider
	private CharParent  charPBGM;
	private CharParent  charPSE;
	private SpriteRenderer  buttonSR;

	private SoundManager      soundM;
	
	void Start(){
		//---------------------------< CharText >---------------------------//
		GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST MODE", 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_BGMNC"  ).GetComponent<CharParent>().SetText("BGM",             0.5f,  0.5f,  0.75f);
		GameObject.Find("CharParent_SENC"   ).GetComponent<CharParent>().SetText("SE",              0.75f, 0.5f,  0.5f );
		GameObject.Find("CharParent_ButtonBGMPlayNC").GetComponent<CharParent>().SetText("PLAY",   0.875f, 0.75f,  0.875f);
		GameObject.Find("CharParent_ButtonSEPlayNC" ).GetComponent<CharParent>().SetText("PLAY",   0.875f, 0.75f,  0.875f);
		GameObject.Find( "CharParent_ButtonOKNC"    ).GetComponent<CharParent>().SetText("BACK",   0.875f, 0.875f, 0.75f);
		//-----< Charactor Parent Object >
		charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
		charPSE  = GameObject.Find("CharParent_SETrack").GetComponent<CharParent>();

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();

		//-------------------------< Track Parameter >-------------------------//
		bgmtrack = 0;
		setrack = 0;
		charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
		charPSE.SetText( setrack. ToString("D2"), 1.0f, 1.0f, 1.0f);

		//------------< Button Parameter >------------//
		pbn = -1;  //-- #0 / Touch Waiting --//
		// Starting at 55 gives nine frames above 45, so the button blinks grey and back once
		// before the fade.
		pbc = 55;  //-- Max = 55 / Min = 0  --//

		FadeChange.isFadeIn = true;
	}

	void Update(){
		if(pbn == -1){
			if(Input.GetMouseButtonDown(0)){
				// ScreenToWorldPoint returns a Vector3; assigning it to a Vector2 drops z for the
				// 2D overlap test.
				tp  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					if(col.gameObject.tag == "Button_OK"){
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2, 0.75f);
						pbn = 0;
					} else if(col.gameObject.tag == "Button_BNext"){
						bgmtrack = (bgmtrack + 1) % 16;
						charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
					} else if(col.gameObject.tag == "Button_BPrev"){
						// Adding 15 modulo 16 steps back without going negative, so 0 wraps to 15.
						bgmtrack = (bgmtrack + 15) % 16;
						charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
					} else if(col.gameObject.tag == "Button_BPlay"){
						if(bgmtrack == 0){
							soundM.bgmStop();
						} else {
							// Number 0 means stop, so the numbers are shifted by one: 15 plays
							// bgmPlay(14).
							soundM.bgmPlay(bgmtrack - 1, 0.5f);
						}
					} else if(col.gameObject.tag == "Button_SNext"){
						setrack = (setrack + 1) % 10;
						charPSE.SetText(setrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
					} else if(col.gameObject.tag == "Button_SPrev"){
						setrack = (setrack + 9) % 10;
						charPSE.SetText(setrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
					} else if(col.gameObject.tag == "Button_SPlay"){
						soundM.sePlay(setrack, 0.75f);
					}
				}
			}
		} else {
			pbc--;
			if(pbc > 45){
				//-------------------------< Animation >-------------------------//
				if((pbc - 45) % 10 == 9){
					buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				} else if((pbc - 45) % 10 == 4){
					buttonSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
			} else if(pbc == 45){
				FadeChange.isFadeOut = true;
			} else if(pbc <= 0){
				soundM.bgmStop();
				// Music is stopped before SoundManager is kept alive into the next scene.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("title");
			}
		}
	}
}
