/*
 * Counts frames from Start: it fades in on frame 1, starts the fade-out on frame 200 and loads the
 * "title" scene on frame 240.
 */
using UnityEngine;

public class RogoTimer : MonoBehaviour {
	private int rogocnt;
	
	void Start(){
		rogocnt = 0;
	}

	void Update(){
		rogocnt = rogocnt + 1;
		//----------------------------------------< FadeIn + FadeOut >----------------------------------------//
		if(rogocnt == 1){
			FadeChange.isFadeIn = true;
		} else if(rogocnt == 200){
			FadeChange.isFadeOut = true;
		} else if(rogocnt == 240){
			Application.LoadLevel("title");
		}
	}
}
