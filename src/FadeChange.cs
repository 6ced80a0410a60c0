using UnityEngine;

/// <summary>
/// Fades each scene's Fade sprite: a fade-in takes it from opaque to clear, a fade-out from clear
/// to opaque, 32 frames each, and each clears its own flag when it ends.
/// </summary>
public class FadeChange : MonoBehaviour {
	public static bool isFadeIn;
	public static bool isFadeOut;

	private SpriteRenderer fadeSR;
	// 32 is opaque, 0 clear.
	private int fadec;

	void Start(){
		fadeSR = GetComponent<SpriteRenderer>();
		fadec = 32;
	}

	void Update(){
		if(isFadeOut){
			fadec = Mathf.Min(fadec + 1, 32);
			if(fadec == 32){
				isFadeOut = false;
			}
		} else if(isFadeIn){
			fadec = Mathf.Max(fadec - 1, 0);
			if(fadec == 0){
				isFadeIn = false;
			}
		}
		fadeSR.color = new Color(0.0f, 0.0f, 0.0f, fadec / 32.0f);
	}
}
