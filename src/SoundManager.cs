/*
 * Plays background music by track index through bgmSource, with looping set per track from
 * bgmloopf, and sound effects through seSource; the other scripts find it by the object name
 * SoundManager.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	// 音源
	public AudioSource bgmSource;
	public AudioSource seSource;

	public AudioClip[] bgmtrack=new AudioClip[15];
	public AudioClip[] setrack=new AudioClip[10];

	// ループするかどうか
	public bool[] bgmloopf=new bool[15]{
		true, true, true, true, true,
		true, true, true, false, true, 
		true, false,false, false, true
	};

	// Use this for initialization
	void Start () {
	
	}

	// 曲の切替
	public void bgmPlay(int track, float vol){
		bgmSource.clip=bgmtrack[track];
		bgmSource.volume=vol;
		// The track index must be valid in both bgmtrack and bgmloopf, so the two arrays need the
		// same length.
		bgmSource.loop=bgmloopf[track];
		bgmSource.Play();
	}

	// 音量変更
	public void bgmVolC(float vol){
		bgmSource.volume=vol;
	}
	// BGM停止
	public void bgmStop(){
		bgmSource.Stop();
	}

	// BGM確認
	public bool bgmCheck(){
		return bgmSource.isPlaying;
	}

	// SE再生
	public void sePlay(int track, float vol){
		seSource.PlayOneShot(setrack[track], vol);
	}
}
