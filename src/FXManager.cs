/*
 * Drives one shared dust particle system for three effect types. Flags record which looping
 * effects are active, so stopping brake dust keeps sand dust running and the reverse. The one-shot
 * gear dust is skipped while either loop is playing.
 */
using UnityEngine;

public class FXManager : MonoBehaviour {
	
	public enum ParticleType{
		
		NULL_START = -1,
		BrakeDust,
		ChangeGearDust,
		SandDust,
		NULL_END,
	}
	/// <summary>
	/// Covers the three types from BrakeDust (0) to SandDust (2), which is the range stopAll walks.
	/// </summary>
	public const int TypeCount = 3;
	public static FXManager instance;
	public ParticleSystem dustParticle;
	public bool isPlayingBrakeDust;
	public bool isPlayingSandDust;
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	/// <summary>
	/// Clears the flags only; a particle that is running keeps playing.
	/// </summary>
	public void reset(){
		isPlayingBrakeDust = false;
		isPlayingSandDust = false;
	}

	public void play(ParticleType type){
		if(dustParticle == null){
			return;
		}
		switch(type){
		case ParticleType.BrakeDust:
			dustParticle.loop = true;
			dustParticle.Play();
			isPlayingBrakeDust = true;
			break;
		case ParticleType.ChangeGearDust:
			
			if(isPlayingBrakeDust || isPlayingSandDust){
				return;
			}
			dustParticle.loop = false;
			dustParticle.Play();
			break;
		case ParticleType.SandDust:
			dustParticle.loop = true;
			dustParticle.Play();
			isPlayingSandDust = true;
			break;
		}
		
	}
	
	public void stop(ParticleType type){
		if(dustParticle == null){
			return;
		}
		switch(type){
		case ParticleType.BrakeDust:
			isPlayingBrakeDust = false;
			if(!isPlayingSandDust){
				dustParticle.Stop();
			}
			break;
		case ParticleType.ChangeGearDust:
			if(!isPlayingSandDust && !isPlayingBrakeDust){
				dustParticle.Stop();
			}
			break;
		case ParticleType.SandDust:
			isPlayingSandDust = false;
			if(!isPlayingBrakeDust){
				dustParticle.Stop();
			}
			break;
		}
	}
	
	public void stopAll(){
		// The flags are cleared first so that each stop call reaches dustParticle.Stop.
		isPlayingSandDust = false;
		isPlayingBrakeDust = false;
		for(int i = 0;i<TypeCount;i++){
			stop((ParticleType)i);
		}
	}
	
	public void disableDust(){
		dustParticle.Stop();
	}

}
