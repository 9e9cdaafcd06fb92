using UnityEngine;

/// <summary>
/// Offers a one-off sale pack in the main menu, with Get and Close buttons that both end with
/// MainMenuGameControl.hideSale.
/// </summary>
public class UISale:MonoBehaviour {
	public static UISale instance;

	public UIButton btGet;
	public UIButton btClose;
	
	void Awake() {
		instance=this;
		UIEventListener.Get(btGet.gameObject).onClick=getCoin;
		UIEventListener.Get(btClose.gameObject).onClick=close;
	}
	
	void getCoin(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// The money grant and the hasBuySale flag are applied only when callBilling returns false.
		// Otherwise nothing changes here.
		bool result=Platform.callBilling(12);
		if(!result) {
		  //给玩家增加金钱的代码
		  GameData.currentMoney+=26000;
		  GameData.setMoney(GameData.currentMoney);
		  
		  GameData.hasBuySale=true;
		  GameData.setHasBuySale(GameData.hasBuySale);
		  // Saves immediately so the added 26000 money and the bought flag survive a restart.
		  GameData.saveData();
		  
		  AudioController.instance.play(AudioType.Money);
		  MainMenuGameControl.instance.hideSale();
		  if(UIHomePage.instance!=null) {
			  // Once hasBuySale is true this passes false, which lets the home page update its
			  // sale entry.
			  UIHomePage.instance.refreshSale(!GameData.hasBuySale&&GameData.isOnSale);
		  }
		}
	}
	
	public void disableControl() {
		btGet.isEnabled=false;
		btClose.isEnabled=false;
	}
	
	public void enableControl() {
		btGet.isEnabled=true;
		btClose.isEnabled=true;
	}
	
	void close(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.hideSale();
	}
	
	public void show() {
		transform.parent=UIControlInMainMenu.instance.transform;
		normaliseScale();
	}
	
	public void hide() {
		Destroy(gameObject);
	}
	
	void normaliseScale() {
		Transform[] transforms=transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<transforms.Length;i++) {
			transforms[i].localScale=Vector3.one;
		}
	}
}
