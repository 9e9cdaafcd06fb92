using UnityEngine;

/// <summary>
/// Lists quick-race tracks as nine buttons. Clicking one stores its index as the current track,
/// saves it and loads the Racing scene with one lap in normal mode. show also opens the platform
/// feature view, and hide closes it before destroying the panel.
/// </summary>
public class UIQuickStart:MonoBehaviour {
	// ---------UIComponents--------
	public UIButton btBack;
	public GameObject[] btTrack=new GameObject[9];
	
	// -----------------------------
	public Color normalColor;
	public Color selectedColor;
	
	public static UIQuickStart instance;
	
	[HideInInspector]
	public UIRoot thisRoot;

	public Transform scroll;
	
	void Awake() {
		instance=this;
		for(int i=0;i<9;i++) {
			UIEventListener.Get(btTrack[i]).onClick=selectTrack;
		}
	}
	
	void OnDestroy() {
		instance=null;
	}
	
	void selectTrack(GameObject obj){
		GlobalData.currentPlayMethod=PlayMethod.Normal;
		GlobalData.laps=1;
		AudioController.instance.play(AudioType.Button_Press);
		for(int i=0;i<9;i++) {
			// The clicked object is matched to a track by GameObject name, so the position in
			// btTrack, not the name, becomes the track ID.
			if(obj.name.CompareTo(btTrack[i].name)==0) {
				GlobalData.currentTrackID=i;
				GameData.setCurrentTrackID(GlobalData.currentTrackID);
				GameData.saveData();
				Loading.loadLevel("Racing");
			}
		}
	}
	
	public void show() {
		transform.parent=UIControlInMainMenu.instance.transform;
		normaliseScale();
		GlobalData.currentPlayMethod=PlayMethod.Normal;
		Platform.showFeatureView();
	}
	
	public void hide() {
		Platform.hideFeatureView();
		Destroy(gameObject);
	}
	
	void normaliseScale() {
		Transform[] transforms=transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<transforms.Length;i++) {
			transforms[i].localScale=Vector3.one;
		}
		// The UIRoot is taken from whichever controller exists, the main menu one first. If
		// neither exists, the scroll keeps its scale.
		if(MainMenuGameControl.instance!=null) {
			thisRoot=MainMenuGameControl.instance.thisRoot;
			
		} else if(GameController.instance!=null) {
			thisRoot=GameController.instance.thisRoot;
			
		}
		if(thisRoot!=null) {
			// Scales the scroll horizontally by the design aspect over the screen aspect. Example:
			// manual 960x640 on a 1136x640 screen gives 960*640/640/1136 ≈ 0.845. The float cast
			// keeps the integer sizes from being divided as integers.
			scroll.localScale= new Vector3((float)thisRoot.manualWidth*Screen.height/thisRoot.manualHeight/Screen.width,1,1);
		}
	}
}
