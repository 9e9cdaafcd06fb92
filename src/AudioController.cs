/*
 * Plays and stops sound slots by AudioType, using the enum value as an index into audioSources.
 * Awake publishes the component as instance, and OnDestroy clears it.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public static AudioController instance;
	public AudioSource[] audioSources = new AudioSource[AudioCount];
	public const int AudioCount = 10;
	
	/// <summary>
	/// One entry per slot: true marks music, gated by GameData.isMusicOn, and false marks sound
	/// effects, gated by GameData.isSoundOn.
	/// </summary>
	public static bool[] isMusicList = new bool[]{
		true,
		
		
		false,
		
		
		false,
		
		
		false,
		
		
		false,
		
		
		false,
		false,
		
		
		false,
		
		
		false,
		
		
		true
	};
	
	public bool isPlayingHuanhu;
	public bool isPlayingShatu;

	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	public void play(AudioType audioType){
		int tempIndex = (int)audioType;
		// Out-of-range types and empty slots are ignored rather than throwing.
		if(tempIndex < 0 || tempIndex >= audioSources.Length){
			return;
		}
		AudioSource tempAudioSource = audioSources[tempIndex];
		bool tempIsMusic = isMusicList[tempIndex];
		if(tempAudioSource != null){
			if(tempIsMusic){
				if(GameData.isMusicOn){
					tempAudioSource.Play();
				}
			}else{
				if(GameData.isSoundOn){
					tempAudioSource.Play();
				}
			}
		}
	}
	
	public void stop(AudioType audioType){
		int tempIndex = (int)audioType;
		if(tempIndex < 0 || tempIndex >= audioSources.Length){
			return;
		}
		AudioSource tempAudioSource = audioSources[tempIndex];
		if(tempAudioSource != null){
			tempAudioSource.Stop();
		}
	}
	
	public void stopAll(){
		
		// Clears both playing flags as well as stopping every assigned source; reset does nothing
		// more than this.
		isPlayingHuanhu = false;
		isPlayingShatu = false;
		for(int i =0;i < audioSources.Length;i++){
			if(audioSources[i] != null){
				audioSources[i].Stop();
			}
		}
	}
	
	public void reset(){
		stopAll();
	}
	
}
