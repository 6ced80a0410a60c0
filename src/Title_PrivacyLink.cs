/*
 * Opens the privacy policy page in the browser when a click lands on this object's own 2D
 * collider.
 */
using UnityEngine;

public class Title_PrivacyLink : MonoBehaviour {

		Vector2 tp;
		Collider2D col;

		void Update () {
		
				if(Input.GetMouseButtonDown(0)){
						tp=Camera.main.ScreenToWorldPoint(Input.mousePosition);
						col=Physics2D.OverlapPoint(tp);

						if(col != null){
						if(col.gameObject==this.gameObject){
					Application.OpenURL("https://www.game-studio.example/unity/privacy");
						}
				}
		}

		}
}
