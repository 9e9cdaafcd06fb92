/*
 * Drives the main menu's screens from GlobalData.gameState. In the Init state, Start loads the
 * saved and achievement data, then waits Platform.launchWaitTime before init plays the menu music
 * and shows the screen for the state. setState records the previous state and calls
 * UIControlInMainMenu for the chosen screen. The remaining methods pass panel show and hide calls
 * through to UIControlInMainMenu, and the three currency methods first set exactly one of its
 * gold, money and achievement flags. The static instance is set in Awake and cleared in OnDestroy,
 * so it holds only while the scene is loaded.
 */
using UnityEngine;

/// <summary>
/// The main menu's controller: reads the saved data at launch, shows the screen of the current
/// state and passes the panels' show and hide calls on to UIControlInMainMenu.
/// </summary>
public class MainMenuGameControl : MonoBehaviour {
	
	[System.Serializable]
	public class Garage {
		public Transform motoShowPlatform;
	}
	
	public static MainMenuGameControl instance;
	public static bool isVrBack = false;
	public UIRoot thisRoot;
	public Garage garage = new Garage();
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void Start(){
		// At launch the saved data is read, and the menu waits for the shell's own loading screen.
		if(GlobalData.gameState == GameState.Init){
			GameData.init();
			AchievementData.init();
			AchievementData.getAchievementData();
			if(GameData.isFirstPlay){
				GameData.setIsFirstPlay(false);
				// The first launch stores the sale's start time from Timer, so Timer.instance must
				// already be set when this Start runs.
				GameData.setStartSaleTime(Timer.instance.StartCountTime());
				GameData.saveData();
			}
			// Only the Init state schedules init. In any other state Start shows nothing by
			// itself.
			Invoke("waitFakeLoadingOver", Platform.launchWaitTime);
		}
	}
	
	void waitFakeLoadingOver(){
		Platform.hasWaitFakeLoadingOver = true;
		init();
	}
	
	public void init(){
		AudioController.instance.play(AudioType.Menu);
		// Init becomes HomePage. Any other state is shown again, for example CareerUI kept in
		// GlobalData when the scene loads again.
		setState(GlobalData.gameState == GameState.Init ? GameState.HomePage : GlobalData.gameState);
	}
	
	public void setState(GameState state){
		setState(state, true);
	}
	
	/// <summary>
	/// With keepPrevious false the current screen is drawn again and previousState stays.
	/// </summary>
	public void setState(GameState state, bool keepPrevious){
		if(keepPrevious){
			GlobalData.previousState = GlobalData.gameState;
		}
		GlobalData.gameState = state;
		switch(state){
			case GameState.HomePage:
				UIControlInMainMenu.instance.showHomePage();
				// The create-name panel opens over the home page every time it is shown until a
				// name has been saved.
				if(!GameData.hasCreateName){
					UIControlInMainMenu.instance.showCreateName();
				}
				break;
			case GameState.CareerUI:
				UIControlInMainMenu.instance.showSecondary();
				break;
			case GameState.QuickStart:
				// The saved bike and its saved color are copied into GlobalData before the track
				// list shows, so a quick race uses them.
				GlobalData.currentPlayerMotoID = GameData.currentPlayerMoto;
				GlobalData.currentColorIndex = GameData.motoColorIndex[GlobalData.currentPlayerMotoID];
				UIControlInMainMenu.instance.showSelectTrack();
				break;
			case GameState.SelectMoto:
				UIControlInMainMenu.instance.showSelectMoto();
				break;
		}
	}
	
	public void showPopWindow(){
		UIControlInMainMenu.instance.showPopWindow();
	}
	
	public void hidePopWindow(){
		UIControlInMainMenu.instance.hidePopWindow();
	}
	
	public void showGold(){
		// The three flags are set so that only the gold panel's flag is true.
		UIControlInMainMenu.instance.isShowGold = true;
		UIControlInMainMenu.instance.isShowMoney = false;
		UIControlInMainMenu.instance.isShowAchievement = false;
		UIControlInMainMenu.instance.showGold();
	}
	
	public void showMoney(){
		UIControlInMainMenu.instance.isShowMoney = true;
		UIControlInMainMenu.instance.isShowGold = false;
		UIControlInMainMenu.instance.isShowAchievement = false;
		UIControlInMainMenu.instance.showMoney();
	}
	
	public void showAchievement(){
		UIControlInMainMenu.instance.isShowAchievement = true;
		UIControlInMainMenu.instance.isShowGold = false;
		UIControlInMainMenu.instance.isShowMoney = false;
		UIControlInMainMenu.instance.showAchievement();
	}
	
	public void showSetting(){
		UIControlInMainMenu.instance.showSetting();
	}
	
	public void hideSetting(){
		UIControlInMainMenu.instance.hideSetting();
	}
	
	public void showSale(){
		UIControlInMainMenu.instance.showSale();
	}
	
	public void hideSale(){
		UIControlInMainMenu.instance.hideSale();
	}
	
	public void showDailyBonus(){
		UIControlInMainMenu.instance.showDailyBonus();
	}
	
	public void hideDailyBonus(){
		UIControlInMainMenu.instance.hideDailyBonus();
	}
	
	public void showVrPopWindow(){
		UIControlInMainMenu.instance.showVrPopWindow();
	}
	
	public void hideVrPopWindow(){
		UIControlInMainMenu.instance.hideVrPopWindow();
	}
	
	public void showVrHintWindow(){
		UIControlInMainMenu.instance.showVrHintWindow();
	}
	
	public void hideVrHintWindow(){
		UIControlInMainMenu.instance.hideVrHintWindow();
	}
}
