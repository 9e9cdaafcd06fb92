/*
 * Runs a gold shop with six purchase buttons and a reward video button. buyGold finds the clicked
 * button's index by name and asks Platform to bill it; when that call returns false, the gold is
 * granted at once, saved and shown in the shared top bar. show writes the amount labels and sets
 * the video button's state, and enableControl re-derives that state instead of forcing it on.
 */
using UnityEngine;

public class UIGold : MonoBehaviour {
	
	public static UIGold instance;
	public GameObject[] btBuyGold = new GameObject[6];
	public UIButton btRewardVideo; 
	
	public GameObject videoBack0;
	public GameObject videoBack1;
	
	public int[] goldValue = new int[6];
	public UILabel[] goldValueTXT = new UILabel[6];
	
	void Awake(){
		instance = this;
		
		for(int i=0; i<6 ; i++){
			UIEventListener.Get(btBuyGold[i]).onClick = buyGold;
		}
		
		UIEventListener.Get(btRewardVideo.gameObject).onClick = playVideo;
	}
	
	void playVideo(GameObject obj){
		AudioController.instance.play (AudioType.Button_Press);
		Platform.playRewardVideo();
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void buyGold(GameObject obj){
		AudioController.instance.play (AudioType.Button_Press);
		
		for(int i=0; i<6; i++){
			// Buttons are matched by GameObject name, so names must be unique; the first match
			// wins and ends the loop.
			if(obj.name.CompareTo(btBuyGold[i].name) == 0){
				// A false result grants goldValue[i] here immediately; a true result grants
				// nothing in this method.
				if(!Platform.callBilling(i)){
					GameData.currentGold += goldValue[i];
					
					GameData.setGold(GameData.currentGold);
					GameData.saveData();
					
					UIPublic.instance.refreshMoneyAndGold();
					AudioController.instance.play (AudioType.Coin);
				}
				break;
			}
		}
	}
	
	public void show(){
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		for(int i=0; i<6 ; i++){
			goldValueTXT[i].text = goldValue[i].ToString();
		}
		
		refreshrewardVideoBt ();
	}
	
	public void refreshrewardVideoBt (){
		if(Platform.canShowVideoBt()){
			// When video is supported, the flag chooses between an enabled button with one
			// background and a disabled button with the other.
			if(GlobalData.canPressVideoReward){
				btRewardVideo.isEnabled = true;
				videoBack0.gameObject.SetActiveRecursively(true);
				videoBack1.gameObject.SetActiveRecursively(false);
			}
			else{
				btRewardVideo.isEnabled = false;
				videoBack0.gameObject.SetActiveRecursively(false);
				videoBack1.gameObject.SetActiveRecursively(true);
			}
			
		}
		else{
			// Without video support the whole button is deactivated rather than just disabled.
			btRewardVideo.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void hide(){
		Destroy(gameObject);
	}
	
	void normaliseScale(){
		Transform[] trans = this.GetComponentsInChildren<Transform>();
		for(int i=0; i<trans.Length; i++){
			trans[i].localScale = Vector3.one;	
		}
	}
	
	public void disableControl(){
		for(int i=0; i<6 ; i++){
			btBuyGold[i].GetComponent<UIButton>().isEnabled = false;
		}
		btRewardVideo.isEnabled = false;
	}
	
	public void enableControl(){
		for(int i=0; i<6 ; i++){
			btBuyGold[i].GetComponent<UIButton>().isEnabled = true;
		}
		
		refreshrewardVideoBt ();
	}
}
