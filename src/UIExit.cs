/*
 * Runs an exit confirmation dialog: Yes quits the application, No asks the main menu UI to hide
 * it, and the third button opens Platform's more-games view. show reparents the dialog, resets
 * scales and picks a layout. When Platform will show a small full-screen ad, the bottom and title
 * move to the pos2 anchors and the ad is requested; otherwise they use the pos1 anchors.
 * Platform's close callback restores the pos1 layout, and hide dismisses the ad before destroying
 * the dialog.
 */
using UnityEngine;

public class UIExit : MonoBehaviour
{
	public static UIExit instance;
	public UIButton btYes;
	public UIButton btNo;
	public UIButton btMoreGame;
	
	public Transform pos1Bottom;
	public Transform pos1Title;
	
	public Transform pos2Bottom;
	public Transform pos2Title;
	
	public Transform bottom;
	public Transform title;
	
	void Awake(){
		instance = this;
		UIEventListener.Get(btYes.gameObject).onClick = quitGame;
		UIEventListener.Get(btNo.gameObject).onClick = hideExit;
		UIEventListener.Get(btMoreGame.gameObject).onClick = showMoreGame;
	}
	
	void OnDestroy () {
		instance = null;
	}
	
	void quitGame(GameObject obj){
		Application.Quit();	
	}
	
	void hideExit(GameObject obj){
		UIControlInMainMenu.instance.hideExit();
	}
	
	void showMoreGame(GameObject obj){
		Platform.showMoreGames();
	}
	
	void refreshLayout(bool willShowAds){
		if(willShowAds){
			bottom.parent = pos2Bottom;
			// Zeroing after reparenting places each part exactly on its new anchor.
			this.bottom.localPosition = Vector3.zero;
			
			title.parent = pos2Title;
			this.title.localPosition = Vector3.zero;
			
			Platform.showFullScreenSmallExit();
		}
		else{
			bottom.parent = pos1Bottom;
			this.bottom.localPosition = Vector3.zero;
			
			title.parent = pos1Title;
			this.title.localPosition = Vector3.zero;
		}
	}
	
	public void onPlatformFullScreenSmallClosed(){
		refreshLayout(false);
	}
	
	public void show(){
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		refreshLayout(Platform.willShowFullScreenSmall());
	}
	
	public void hide(){
		Platform.hideFullScreenSmall();
		Destroy(gameObject);
	}
	
	void normaliseScale(){
		Transform[] trans = this.GetComponentsInChildren<Transform>();
		for(int i=0; i<trans.Length; i++){
			trans[i].localScale = Vector3.one;	
		}
	}
}
