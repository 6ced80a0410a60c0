/*
 * Draws a string as a row of sprite chips, one child object per character, spaced 8 pixels apart.
 * SetText reuses existing children by position and creates new ones from a prefab only when the
 * text is longer than the current row; ClrText destroys all children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//------------------------
//フォントChip
//------------------------
public class CharChip : MonoBehaviour 
{
	public CharChip()
	{

	}

	//フォントChipセット
	public void SetChar(int idx)
	{
		string name = "font_" + idx;		

		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		Sprite[] sprites = Resources.LoadAll<Sprite>("Images/");
		Sprite sprite = Array.Find(sprites, sprite => sprite.name.Equals(name));
		spriteRenderer.sprite = sprite;	
	}
}

//------------------------
//フォント
//------------------------
public class CharParent : MonoBehaviour 
{
	//デコードChar
	static string _decode = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
	
	public CharParent()
	{
		
	}
	
	//Char列セット
	public void SetText(string text, float tr, float tg, float tb)
	{
		int i = 0;
		int idx;
		GameObject go;
		
		foreach(char c in text){
	
			go = null;
			if (i < transform.childCount){
				go = transform.GetChild(i).gameObject;
			}
			else{
				GameObject loadObj = Resources.Load("Prefabs/CharChip") as GameObject;
				Vector3 pos = new Vector3(i * 0.01f * 8 , 0 , 0);
				go = GameObject.Instantiate(loadObj);
				go.transform.parent = transform;
				go.transform.localPosition = pos;
				go.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
				
			}
			
			// The character's position in _decode is the sprite number; a character not found
			// there gives -1, so the chip looks for font_-1.
			idx = _decode.IndexOf(c);
			CharChip chip = go.GetComponent<CharChip>();
			
			chip.SetChar(idx);
			go.GetComponent<SpriteRenderer>().color = new Color(tr, tg, tb, 1);
			i++;
		}
	}
	
	//Text初期化
	public void ClrText()
	{
		foreach(Transform n in gameObject.transform){
			Destroy(n.gameObject);
		}
	}
	

}
