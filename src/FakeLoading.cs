/*
 * Shows a loading screen whose percentage rises by one each frame, not by real load progress.
 * Start picks the track picture and goal text, or removes the screen at once on the home page.
 * When Loading.progress passes 100 it is clamped and Loading.hasGet100 is set. Control then passes
 * to the rider show or the main menu, and the object destroys itself.
 */
using UnityEngine;

public class FakeLoading : MonoBehaviour {
	
	private string[] trackTextureName = new string[]{
		"mountain",
		"holland",
		"agt",
		"indiana",
		"br01",
		"br02",
		"japan",
		"malaysia",
		"italy",
	};
	
	private string[] desStr = new string[]{
		"Obtain Top 3 to unlock the next level",
		"Make sure you are not the last one at then end of timing",
		"Arrive the Checkpoint before time up"
	};
	/// <summary>
	/// Pixel size of each picture, in the same order as trackTextureName; both arrays are indexed
	/// by GlobalData.currentTrackID.
	/// </summary>
	private Vector2[] trackTextureSize = new Vector2[]{// units： px
		new Vector2(426,230),
		new Vector2(417,191),
		new Vector2(333,223),
		new Vector2(377,211),
		new Vector2(371,276),
		new Vector2(307,209),
		new Vector2(214,184),
		new Vector2(287,219),
		new Vector2(389,179)
	};
	public UILabel progressTXT;
	public static FakeLoading instance;
	public Transform circleSprite;
	public float rotateSpeed = 20;
	public UILabel description;
	public UITexture currentTrack;
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void setTrack(){
		currentTrack.mainTexture = (Texture)Resources.Load("UITexture/"+trackTextureName[GlobalData.currentTrackID]);
		currentTrack.width = (int)trackTextureSize[GlobalData.currentTrackID].x;
		currentTrack.height = (int)trackTextureSize[GlobalData.currentTrackID].y;
	}
	
	void Start(){
		
		if(Loading.showTrack){
			setTrack();
		}else{
			currentTrack.gameObject.SetActiveRecursively(false);
		}
		
		if(description != null){
			// Goal text appears only for Normal races and is chosen by play method, in the order
			// of desStr.
			if(GlobalData.currentRaceType == RaceType.Normal){
				description.gameObject.SetActiveRecursively(true);
				if(GlobalData.currentPlayMethod == PlayMethod.Normal){
					description.text = desStr[0];
				}else if(GlobalData.currentPlayMethod == PlayMethod.KnockOut){
					description.text = desStr[1];
				}else if(GlobalData.currentPlayMethod == PlayMethod.TimeTrail){
					description.text = desStr[2];
				}
			}else{
				description.gameObject.SetActiveRecursively(false);
			}
		}
		
		
		if(GlobalData.gameState == GameState.Init || GlobalData.gameState == GameState.HomePage){
			if(MainMenuGameControl.instance != null && MainMenuGameControl.isVrBack){
				MainMenuGameControl.instance.init();
				MainMenuGameControl.isVrBack = false;
			}
			hide();
		}
	}
	
	void Update () {
		if(!Loading.hasGet100){
			Loading.progress ++;
			// On the frame progress would reach 101, it is clamped back to 100, so the label ends
			// at 100%.
			if(Loading.progress > 100){
				Loading.progress = 100;
				Loading.hasGet100 = true;
				if(UIBikerShow.instance != null){
					UIBikerShow.instance.autoContinue();
				}else if(MainMenuGameControl.instance != null && Platform.hasWaitFakeLoadingOver){
					MainMenuGameControl.instance.init();
				}
				hide();
			}
			progressTXT.text = Loading.progress.ToString()+"%";
			// Lowers the spinner's z angle by rotateSpeed degrees per second.
			circleSprite.localEulerAngles = new Vector3(0,0,circleSprite.localEulerAngles.z - Time.deltaTime*rotateSpeed);
		}
	}
	
	void hide(){
		// Removes the screen, then unloads unused assets and forces a garbage collection.
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
