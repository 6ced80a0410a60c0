/*
 * Loads a text resource and splits each line at every comma into csvDatas, with no quote handling;
 * each call clears the list first, so it holds only the latest file.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

//------------------------
//CSVリーダ
//------------------------
public class CSVReader : MonoBehaviour 
{
	public List<string[]> csvDatas = new List<string[]>();

	public CSVReader() 
	{

	}

	//CSVファイル読み込み
	public void CSVRead(string FileName)
	{
		// List初期化
		csvDatas.Clear();

		// txtファイル読み込み
		TextAsset csv = Resources.Load(FileName) as TextAsset;

		// 1行づつListに格納
		StringReader reader = new StringReader(csv.text);

		while ( reader.Peek() > -1 ) {
			string line = reader.ReadLine();
			//split:string[]    区切り文字:, 
			csvDatas.Add(line.Split(','));
		}
	}
}
