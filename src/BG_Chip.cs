/*
 * Builds a grid of background tile objects under one parent and shows only the tiles near the
 * view. ChangeScr must run first: it creates w×h chips from a prefab, 24 pixels apart, and stores
 * them row-major in chipGO. SetChip, FillChip, OfsBG and PrioBG then index that array with the
 * stored width and height, and each BGChip swaps its own sprite by number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//------------------------
//背景Chip
//------------------------
public class BGChip : MonoBehaviour 
{
	public BGChip()
	{

	}

	//背景Chipセット
	public void SetChip(int idx)
	{
		string name = "field_backg_" + idx;

		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		Sprite[] sprites = Resources.LoadAll<Sprite>("Images/backg/");
		Sprite sprite = Array.Find(sprites, sprite => sprite.name.Equals(name));
		spriteRenderer.sprite = sprite;	
	}
}

//------------------------
//背景
//------------------------
public class BGParent : MonoBehaviour 
{
	int bgw, bgh;
	/// <summary>
	/// Row-major store: tile (x, y) sits at index y * width + x.
	/// </summary>
	GameObject[] chipGO = new GameObject[16383];//(120x120)/(24x24)

	public BGParent()
	{
		
	}

	//画面サイズ変更
	public void ChangeScr(int w, int h)
	{
		int i, j;
		GameObject go = null;

		// Runs before bgw and bgh are updated, so it removes the previous grid's chips.
		ClrBG();

		for (i = 0 ; i < h ; i++){
			for (j = 0 ; j < w ; j++){
				GameObject loadObj = Resources.Load("Prefabs/BGChip") as GameObject;
				// At 0.01 units per pixel, each 24-pixel tile sits 0.24 units from its neighbour;
				// for example, column 3 is at x = 0.72.
				Vector3 pos = new Vector3(j * 0.01f * 24 , i * 0.01f * 24 , 0);
				go = GameObject.Instantiate(loadObj);
				go.name = "BGChip_" + i + "_" + j;
				go.transform.parent = transform;
				go.transform.localPosition = pos;
				go.transform.localScale = new Vector3(0.01f,0.01f,0.01f);

				chipGO[i*w+j] = go;
			}
		}

		bgw = w;
		bgh = h;
	}

	//Chip操作
	public void SetChip(int x, int y, int num, float tr, float tg, float tb)
	{
		BGChip chip = chipGO[y * bgw + x].GetComponent<BGChip>();

		chip.SetChip(num);
		chipGO[y * bgw + x].GetComponent<SpriteRenderer>().color = new Color(tr, tg, tb, 1);

	}

	//Chip矩形描画
	public void FillChip(int sx, int sy, int ex, int ey, int num, 
	                     float tr, float tg, float tb)
	{
		int i, j;

		for (i = sy ; i <= ey ; i++){
			for (j = sx ; j <= ex ; j++){
				SetChip(j, i, num, tr, tg, tb);
			}
		}
	}

	//背景初期化
	public void ClrBG()
	{
		int i, j;
		
		for (i = 0 ; i < bgh ; i++){
			for (j = 0 ; j < bgw ; j++){
				chipGO[i*bgw+j].SetActive(false);
				Destroy(chipGO[i*bgw+j]);
			}
		}
	}

	//背景表示オフセット
	public void OfsBG(Vector3 pos)
	{
		int i, j;
		float mapx, mapy, x, y;

		mapx = this.transform.position.x;
		mapy = this.transform.position.y;

		this.transform.position = pos;

		// Positions times 100 are pixels. The visibility pass runs only when the pixel position
		// changes.
		if (Mathf.Floor(mapx*100) != Mathf.Floor(pos.x*100)
		    || Mathf.Floor(mapy*100) != Mathf.Floor(pos.y*100))
		{
			for (i = 0 ; i < bgh ; i++){
				for (j = 0 ; j < bgw ; j++){
					x = this.transform.position.x + j * 0.24f;
					y = this.transform.position.y + i * 0.24f;
					
					// Only tiles whose state must change are toggled. The visible window is x in
					// [-2.24, 2) and y in [-1.44, 1.2); for example, parent x = -3 puts column 5
					// at -1.8, which is inside.
					if (chipGO[i*bgw+j].gameObject.activeSelf){
						if (x < -2.24f || 2f <= x || y < -1.44f || 1.2f <= y){
							chipGO[i*bgw+j].SetActive(false);
						}
					}
					else{
						if (-2.24f <= x && x < 2f && -1.44f <= y && y < 1.2f ){
							chipGO[i*bgw+j].SetActive(true);
						}
					}
				}
			}
		}
	}
	
	public void PrioBG(int prio)
	{
		int i, j;
		
		for (i = 0 ; i < bgh ; i++){
			for (j = 0 ; j < bgw ; j++){
				chipGO[i*bgw+j].GetComponent<SpriteRenderer>().sortingOrder = prio;
			}
		}

	}
}
