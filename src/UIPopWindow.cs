/*
 * Shows a modal pop-up in the main menu whose content and buttons depend on flags in
 * UIControlInMainMenu: a gold-not-enough or money-not-enough prompt with Yes and No, or a
 * video-reward notice with OK. Awake registers itself as the static instance and wires the three
 * buttons. The caller must set the matching flag before calling show, which reparents, rescales
 * and then fills the window through showUI. Each button handler clears the flag it acted on
 * together with isShowPopWindow, and re-enables the screens behind the pop-up.
 */
using UnityEngine;

public class UIPopWindow:MonoBehaviour {
	// --------------UIComponents-----------------
	public UIButton btYes;
	public UIButton btNo;
	public UILabel description;
	public UIButton btOK;
	public GameObject title;
	public GameObject iconCoin;
	public GameObject iconMoney;
	
	// --------------------------------------------
	
	public static UIPopWindow instance;
	
	void Awake() {
		instance=this;
		UIEventListener.Get(btYes.gameObject).onClick=yes;
		UIEventListener.Get(btNo.gameObject).onClick=no;
		UIEventListener.Get(btOK.gameObject).onClick=ok;
	}
	
	void OnDestroy() {
		instance=null;
	}
	
	void ok(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// OK only reacts to the video-reward case, so in the yes/no modes a click here does
		// nothing.
		if(UIControlInMainMenu.instance.isShowVideoReward) {
			UIControlInMainMenu.instance.isShowVideoReward=false;
			UIControlInMainMenu.instance.isShowPopWindow=false;
			
			MainMenuGameControl.instance.hidePopWindow();
			if(UIPublic.instance!=null) {
				UIPublic.instance.enableControl();
				UIPublic.instance.refreshMoneyAndGold();
			}
			// Only the first open screen is re-enabled, checked in the order UIMoney, UIGold,
			// UISelectMoto, which is the same priority showUI uses to choose the reward text.
			if(UIMoney.instance!=null) {
				UIMoney.instance.enableControl();
				
			} else if(UIGold.instance!=null) {
				UIGold.instance.enableControl();
				
			} else if(UISelectMoto.instance!=null) {
				UISelectMoto.instance.enableControl();
			}
		}
	}
	
	void yes(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// Yes sends the player to the matching store screen. It then destroys this window directly
		// instead of going through hidePopWindow.
		if(UIControlInMainMenu.instance.isShowGoldNotEnoughPop) {
			MainMenuGameControl.instance.showGold();
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop=false;
			UIControlInMainMenu.instance.isShowPopWindow=false;
			if(UIPublic.instance!=null) {
				UIPublic.instance.enableControl();
			}
			
			hide();
			
		} else if(UIControlInMainMenu.instance.isShowMoneyNotEnoughPop) {
			MainMenuGameControl.instance.showMoney();
			UIControlInMainMenu.instance.isShowMoneyNotEnoughPop=false;
			UIControlInMainMenu.instance.isShowPopWindow=false;
			if(UIPublic.instance!=null) {
				UIPublic.instance.enableControl();
			}
			
			hide();
		}
	}
	
	/// <summary>
	/// No dismisses the prompt and restores the select-moto screen.
	/// </summary>
	void no(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		if(UIControlInMainMenu.instance.isShowGoldNotEnoughPop) {
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop=false;
			UIControlInMainMenu.instance.isShowPopWindow=false;
			
			MainMenuGameControl.instance.hidePopWindow();
			if(UIPublic.instance!=null) {
				UIPublic.instance.enableControl();
			}
			if(UISelectMoto.instance!=null) {
				UISelectMoto.instance.enableControl();
			}
			// Passes the current state back into setState with false, which rebuilds the screen
			// for the state already active.
			MainMenuGameControl.instance.setState(GlobalData.gameState,false);
			
		} else if(UIControlInMainMenu.instance.isShowMoneyNotEnoughPop) {
			UIControlInMainMenu.instance.isShowMoneyNotEnoughPop=false;
			UIControlInMainMenu.instance.isShowPopWindow=false;
			
			MainMenuGameControl.instance.hidePopWindow();
			if(UIPublic.instance!=null) {
				UIPublic.instance.enableControl();
			}
			if(UISelectMoto.instance!=null) {
				UISelectMoto.instance.enableControl();
			}
			MainMenuGameControl.instance.setState(GlobalData.gameState,false);
		}
	}
	
	public void show() {
		transform.parent=UIControlInMainMenu.instance.transform;
		normaliseScale();
		showUI();
	}
	
	public void showUI() {
		// The flags are tested in the order gold, money, video reward, so only the first set flag
		// counts. If none is set, nothing here runs.
		if(UIControlInMainMenu.instance.isShowGoldNotEnoughPop) {
			title.SetActiveRecursively(false);
			description.text="Gold not enough,\nsure to buy?";
			iconCoin.SetActiveRecursively(true);
			iconMoney.SetActiveRecursively(false);
			btYes.gameObject.SetActiveRecursively(true);
			btNo.gameObject.SetActiveRecursively(true);
			btOK.gameObject.SetActiveRecursively(false);
			
		} else if(UIControlInMainMenu.instance.isShowMoneyNotEnoughPop) {
			title.SetActiveRecursively(false);
			description.text="Money not enough,\nsure to buy?";
			iconCoin.SetActiveRecursively(false);
			iconMoney.SetActiveRecursively(true);
			btYes.gameObject.SetActiveRecursively(true);
			btNo.gameObject.SetActiveRecursively(true);
			btOK.gameObject.SetActiveRecursively(false);
			
		} else if(UIControlInMainMenu.instance.isShowVideoReward) {
			title.SetActiveRecursively(true);
			if(UIMoney.instance!=null) {
				description.text="You get money 100!";
				iconCoin.SetActiveRecursively(false);
				iconMoney.SetActiveRecursively(true);
				
			} else if(UIGold.instance!=null) {
				description.text="You get gold 1!";
				iconCoin.SetActiveRecursively(true);
				iconMoney.SetActiveRecursively(false);
				
			} else if(UISelectMoto.instance!=null) {
				// Up to 6 watched videos the reward shown is gold, after that money: a count of 6
				// shows "gold 1", a count of 7 shows "money 100".
				if(GameData.rewardVideoCount<=6) {
					description.text="You get gold 1!";
					iconCoin.SetActiveRecursively(true);
					iconMoney.SetActiveRecursively(false);
				} else {
					description.text="You get money 100!";
					iconCoin.SetActiveRecursively(false);
					iconMoney.SetActiveRecursively(true);
				}
			}
			btYes.gameObject.SetActiveRecursively(false);
			btNo.gameObject.SetActiveRecursively(false);
			btOK.gameObject.SetActiveRecursively(true);
		}
	}
	
	public void hide() {
		Destroy(gameObject);
	}
	
	/// <summary>
	/// GetComponentsInChildren also returns this object's own Transform, so the root and every
	/// descendant end at scale 1 after being reparented under the menu root.
	/// </summary>
	void normaliseScale() {
		Transform[] transforms=transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<transforms.Length;i++) {
			transforms[i].localScale=Vector3.one;
		}
	}
}
