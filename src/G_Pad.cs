/*
 * Hides the gamepad sprite at Start on devices that report no touch support.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------
//Gamepadスプライト消去
//------------------------
public class GPadErase : MonoBehaviour 
{	
	public GPadErase()
	{
		
	}
	
	private void Start()
	{
		if (!Input.touchSupported){
			// Only the renderer is disabled; the object and any colliders on it stay active.
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}

//------------------------
//UIGamepad非表示制御
//------------------------
public class GPadHide : MonoBehaviour 
{
	public GPadHide()
	{
		
	}
	
	private void Update()
	{
		if (Input.touchSupported){
			
		}
	}
}
