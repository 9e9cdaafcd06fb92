/*
 * Runs the shared top bar of the main menu: achievement, back, gold-store and money-store buttons,
 * an icon for the current screen, and the money and gold counters. Back and the icon both read the
 * same flags (isShowGold, isShowMoney, isShowAchievement in UIControlInMainMenu) and then
 * GlobalData.gameState, with the overlay flags taking priority. show reparents and rescales the
 * bar, then refreshes the icon, the achievement hint and the counters. Other screens call
 * disableControl and enableControl to lock the bar while a modal window is open.
 */
using UnityEngine;

public class UIPublic:MonoBehaviour {
	// -------UIComponents-----------
	public UIButton btAchievement;
	public UIButton btBack;
	public UIButton btGold;
	public UIButton btMoney;
	public GameObject uiStateIcon;
	public GameObject careerIcon;
	public GameObject quickGameIcon;
	public GameObject selectMotoIcon;
	public GameObject storeIcon;
	public GameObject achievementIcon;

	public UILabel moneyValue;
	public UILabel goldValue;
	// ------------------------------
	
	public static UIPublic instance;

	public GameObject achievementHint;
	
	void Awake() {
		instance=this;
		UIEventListener.Get(btAchievement.gameObject).onClick=achievement;
		UIEventListener.Get(btBack.gameObject).onClick=back;
		UIEventListener.Get(btGold.gameObject).onClick=buyGold;
		UIEventListener.Get(btMoney.gameObject).onClick=buyMoney;
	}
	
	void OnDestroy() {
		instance=null;
	}
	
	void achievement(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.showAchievement();
	}
	
	void back(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// An open store or achievement overlay is closed first by re-applying the current state.
		// Only when no overlay flag is set does Back move between screens: QuickStart and CareerUI
		// go to HomePage, and SelectMoto goes to CareerUI.
		if(UIControlInMainMenu.instance.isShowGold) {
			MainMenuGameControl.instance.setState(GlobalData.gameState,false);
			UIControlInMainMenu.instance.isShowGold=false;
			
		} else if(UIControlInMainMenu.instance.isShowMoney) {
			MainMenuGameControl.instance.setState(GlobalData.gameState,false);
			UIControlInMainMenu.instance.isShowMoney=false;
			
		} else if(UIControlInMainMenu.instance.isShowAchievement) {
			MainMenuGameControl.instance.setState(GlobalData.gameState,false);
			UIControlInMainMenu.instance.isShowAchievement=false;
			
		} else if(GlobalData.gameState==GameState.QuickStart) {
			MainMenuGameControl.instance.setState(GameState.HomePage);
			
		} else if(GlobalData.gameState==GameState.CareerUI) {
			MainMenuGameControl.instance.setState(GameState.HomePage);
			
		} else if(GlobalData.gameState==GameState.SelectMoto) {
			MainMenuGameControl.instance.setState(GameState.CareerUI);
		}
	}
	
	void buyGold(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.showGold();
	}
	
	void buyMoney(GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.showMoney();
	}
	
	/// <summary>
	/// Reads the totals straight from GameData, so it has to be called again after any purchase or
	/// reward for the labels to match.
	/// </summary>
	public void refreshMoneyAndGold() {
		moneyValue.text=""+GameData.currentMoney;
		goldValue.text=""+GameData.currentGold;
	}
	
	public void show() {
		transform.parent=UIControlInMainMenu.instance.transform;
		normaliseScale();
		gameObject.SetActiveRecursively(true);
		showIcon();
		showAchievementHint();
		refreshMoneyAndGold();
	}

	/// <summary>
	/// The hint is switched off first and turned on if any achievement still has a tier left (next
	/// index below num) and has reached that tier (can-get index at least next index). Example: num
	/// 3, next 1, can-get 1 shows it; next 3 means the achievement is done and it is skipped.
	/// </summary>
	public void showAchievementHint() {
		achievementHint.gameObject.SetActiveRecursively(false);
		for(int i=0;i<AchievementData.achievementCount;i++){
			if(GameData.nextAchievementGetIndex[i]<AchievementData.achievementItems[i].num) {
				if(GameData.canGetAchievementIndex[i]>=GameData.nextAchievementGetIndex[i]) {
					achievementHint.gameObject.SetActiveRecursively(true);
					break;
				}
			}
		}
	}
	
	void showIcon() {
		// Switching off recursively and then switching on only the root leaves the container
		// visible with all child icons hidden. Exactly one child is then switched back on below.
		uiStateIcon.gameObject.SetActiveRecursively(false);
		uiStateIcon.gameObject.SetActive(true);
		if(UIControlInMainMenu.instance.isShowGold||UIControlInMainMenu.instance.isShowMoney) {
			storeIcon.SetActiveRecursively(true);
		} else if(UIControlInMainMenu.instance.isShowAchievement) {
			achievementIcon.SetActiveRecursively(true);
		} else {
			uiStateIcon.gameObject.SetActive(true);
			// Any state other than these three leaves every icon hidden.
			switch(GlobalData.gameState) {
			case GameState.CareerUI:
				careerIcon.SetActiveRecursively(true);
				break;
			case GameState.QuickStart:
				quickGameIcon.SetActiveRecursively(true);
				break;
			case GameState.SelectMoto:
				selectMotoIcon.SetActiveRecursively(true);
				break;
			}
		}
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
	
	/// <summary>
	/// Sets isEnabled on the four buttons only; the icons and labels are left as they are.
	/// </summary>
	public void disableControl() {
		btAchievement.isEnabled=false;
		btBack.isEnabled=false;
		btGold.isEnabled=false;
		btMoney.isEnabled=false;
	}
	
	public void enableControl() {
		btAchievement.isEnabled=true;
		btBack.isEnabled=true;
		btGold.isEnabled=true;
		btMoney.isEnabled=true;
	}
	
}
