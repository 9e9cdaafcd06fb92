/*
 * Drives the main menu home page. Each button plays the click sound and routes to
 * MainMenuGameControl, Platform or the tutorial. show reparents the page, resets scales, sets the
 * sale and more-games hints, plays the intro animation, locks quick game until
 * GameData.isMotoBuy[1] is true, and starts the career hint once a name exists. Update counts the
 * sale down each frame and ends it when time runs out. A connection hint prefab is loaded on
 * demand and removed after three seconds or when another button is pressed.
 */
using UnityEngine;

public class UIHomePage : MonoBehaviour {
	public static UIHomePage instance;
	
	public UIButton btCareer;
	public UIButton btQuickGame;
	public UIButton btMoreGame; 
	public UIButton btSetting;
	public UIButton btDailyBonus; 
	public UIButton btSale; 
	public UIButton btVRMode;
	
	public UILabel saleTimeCount;
	
	/// <summary>
	/// Sale length in hours; Update converts it to seconds, so 48 becomes 172800.
	/// </summary>
	public int saleHour = 48;
	/// <summary>
	/// Loaded connection hint, or null until hintNet first needs it.
	/// </summary>
	private GameObject uiHintConnection;
	public GameObject uiHintMoreGame;
	public GameObject smallButton;
	
	long timeLeft;

	public GameObject moreGameGlare;
	
	public GameObject lockIcon;
	public GameObject unlockQuickGameHint;
	
	void Awake(){
		instance = this;
		UIEventListener.Get(btCareer.gameObject).onClick = goToCareerMode;
		UIEventListener.Get(btQuickGame.gameObject).onClick = goToQuickGame;
		UIEventListener.Get(btMoreGame.gameObject).onClick = moreGame;
		UIEventListener.Get(btSetting.gameObject).onClick = goToSetting;
		UIEventListener.Get(btSale.gameObject).onClick = sale;
		UIEventListener.Get(btDailyBonus.gameObject).onClick = dailyBonus;
		UIEventListener.Get(btVRMode.gameObject).onClick = goToVrMode;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void goToVrMode(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		
		// The device flag picks between the two VR windows.
		if(GlobalData.isGoodDevice)
		    MainMenuGameControl.instance.showVrHintWindow();
		else MainMenuGameControl.instance.showVrPopWindow();
		
	}
	
	void goToCareerMode(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		GlobalData.currentRaceType = RaceType.Normal;
		
		// The tutorial is told about the click before the state change.
		TurtorialManager.instance.onButtonClick();
		
		MainMenuGameControl.instance.setState(GameState.CareerUI);
	}
	
	void sale(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		hideHintNet();
		MainMenuGameControl.instance.showSale();
	}
	
	void dailyBonus(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		
		// The daily bonus opens only when Platform allows it; otherwise the connection hint is
		// shown.
		if(Platform.canShowDailyBonus())
			MainMenuGameControl.instance.showDailyBonus();
		else{
			hintNet();
		}
	}
	
	void goToQuickGame(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		GlobalData.currentRaceType = RaceType.QuickRace;
		
		MainMenuGameControl.instance.setState(GameState.QuickStart);
	}
	
	void moreGame(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		hideHintNet();
		Platform.showMoreGames();
		
		// The flag is saved so refreshMoreGameHint keeps the hint hidden from now on.
		GameData.hasShowMoreGame = true;
		GameData.setHasShowMoreGame(true);
		GameData.saveData();
		refreshMoreGameHint();
	}
	
	void goToSetting(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		hideHintNet();
		MainMenuGameControl.instance.showSetting();
	}
	
	public void show(){
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		refreshSale(!GameData.hasBuySale && GameData.isOnSale);
		refreshMoreGameHint();
		
		animation.Play("UIHomePage");

		// Quick game stays locked, with lock icon and unlock hint, until isMotoBuy[1] is true;
		// enableControl repeats this check.
		if(GameData.isMotoBuy[1]){
			btQuickGame.isEnabled = true;
			lockIcon.SetActiveRecursively(false);
			unlockQuickGameHint.SetActiveRecursively(false);
		}
		else{
			btQuickGame.isEnabled = false;
			lockIcon.SetActiveRecursively(true);
			unlockQuickGameHint.SetActiveRecursively(true);
		}
		
		if(GameData.hasCreateName) {
			TurtorialManager.instance.onHintCareerMode();
		}
	}
	
	void playMoreGameGlare(){
		moreGameGlare.animation.Play();
	}
	
	void refreshMoreGameHint(){
		// The hint shows only when more games was never opened and the game is rated, with the
		// glare played one second later.
		if(GameData.hasShowMoreGame){
			uiHintMoreGame.SetActiveRecursively(false);
			moreGameGlare.SetActiveRecursively(false);
		}
		else if(GameData.hasRate){
			uiHintMoreGame.SetActiveRecursively(true);
			Invoke("playMoreGameGlare",1.0f);
		}
		else{	
			uiHintMoreGame.SetActiveRecursively(false);
			moreGameGlare.SetActiveRecursively(false);	
		}
	}
	
	void hintNet(){
		if(uiHintConnection == null){
			// Loaded from Resources only while no live instance exists; a destroyed one compares
			// equal to null in Unity, so it is reloaded.
			uiHintConnection = Instantiate(Resources.Load("UI/UIHintConnection")) as GameObject;
		}
		
		if(uiHintConnection != null){
			uiHintConnection.transform.parent = this.transform;
			uiHintConnection.transform.localScale = Vector3.one;	
			TweenPosition tweenPosition = uiHintConnection.GetComponent<TweenPosition>();
			// Placed at the tween's start point so the slide-in replays from the beginning.
			uiHintConnection.transform.localPosition = tweenPosition.from;
			tweenPosition.enabled = true;
			// Auto-removal after three seconds, invoked by name.
			Invoke("hideHintNet",3);
		}
	}
	
	void hideHintNet(){
		if(uiHintConnection != null){
			Destroy(uiHintConnection);
		}
	}
	
	public void refreshSale(bool isOnSale){
		 btSale.gameObject.SetActiveRecursively(isOnSale);
		 saleTimeCount.gameObject.SetActiveRecursively(isOnSale);	
	}
	
	void Update(){
		if(!GameData.hasBuySale && GameData.isOnSale){
			// Seconds left in a saleHour-long window starting at GameData.startSaleTime.
			timeLeft = Timer.instance.GetTimeLeft(saleHour * 60L * 60L ,GameData.startSaleTime);
			if(timeLeft <= 0){
				GameData.isOnSale = false;
				GameData.setIsOnSale(GameData.isOnSale);
				GameData.saveData();
				// Once the sale ends, the Update condition fails and the countdown stops updating.
				refreshSale(!GameData.hasBuySale && GameData.isOnSale);
			}
			
			// Splits the seconds into h:m:s; for example, 3725 gives 1 hour, 125 remaining, 2
			// minutes and 5 seconds, shown as "01:02:05".
			int hours = (int)(timeLeft/(60*60));
			int seconds_remainder = (int)(timeLeft - (hours*60*60));
			int mins = (seconds_remainder/60);
			int secs_remainder = (seconds_remainder % 60);
			
			saleTimeCount.text = hours.ToString("00") + ":" + mins.ToString("00") + ":" + secs_remainder.ToString("00");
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
		btCareer.isEnabled = false;
		btQuickGame.isEnabled = false;
		btMoreGame.isEnabled = false;
		btSetting.isEnabled = false;
		btDailyBonus.isEnabled = false;
		btSale.isEnabled = false;
		btVRMode.isEnabled = false;
	}
	
	public void enableControl(){
		btCareer.isEnabled = true;
		
		// Restores quick game only when it is unlocked, matching show.
		if(GameData.isMotoBuy[1]){
			btQuickGame.isEnabled = true;
		}
		else{
			btQuickGame.isEnabled = false;
		}
		
		
		btMoreGame.isEnabled = true;
		btSetting.isEnabled = true;
		btDailyBonus.isEnabled = true;
		btSale.isEnabled = true;
		btVRMode.isEnabled = true;
	}
}
