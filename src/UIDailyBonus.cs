/*
 * Runs a seven-slot daily bonus panel. show attaches the panel to the main menu UI, resets child
 * scales and writes each slot's reward label, then refreshBt reads today's slot and the claim
 * count from Platform to decide which slot is claimable and which show claimed icons. A claim adds
 * that slot's reward to money or gold, advances achievement index 0 by claim count, saves, tells
 * Platform the day is taken and refreshes again. The static instance points at the live panel from
 * Awake until OnDestroy.
 */
using UnityEngine;

public class UIDailyBonus : MonoBehaviour {
	public static UIDailyBonus instance;
	
	public UIButton btClose;
	
	public UIButton[] btGet = new UIButton[7];
	/// <summary>
	/// Reward per slot; getBonus pays slots 2, 4 and 5 as money and the rest as gold, so claiming
	/// slot 2 adds 3000 money while slot 3 adds 15 gold.
	/// </summary>
	int[] bonusValue = new int[7]{5,10,3000,15,4000,5000,30};
	
	public GameObject[] getIcon = new GameObject[7];
	public UILabel[] bonusValueTXT = new UILabel[7];
	public UILabel[] daysIcon = new UILabel[7];
	
	/// <summary>
	/// Today's claimable slot as reported by Platform, or -1 when nothing can be claimed; getBonus
	/// and enableControl both use it.
	/// </summary>
	int currentDay;
	/// <summary>
	/// Number of bonuses already claimed, read from Platform in refreshBt.
	/// </summary>
	int hasGetDay;
	
	void Awake(){
		instance = this;
		
		UIEventListener.Get(btClose.gameObject).onClick = close;
		
		for(int i=0; i<7 ; i++){
			// Every slot shares one handler; getBonus ignores which button fired and pays
			// currentDay, which works because refreshBt enables only that slot's button.
			UIEventListener.Get(btGet[i].gameObject).onClick = getBonus;
		}
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void close(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.hideDailyBonus();
	}
	
	void getBonus(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		
		if(currentDay == 2 || currentDay == 4 || currentDay == 5){
			GameData.currentMoney += bonusValue[currentDay];
			GameData.setMoney(GameData.currentMoney);	
		}
		else{
			GameData.currentGold += bonusValue[currentDay];
			GameData.setGold(GameData.currentGold);	
		}
		
		refreshBt();
		
		// Adding 1 counts the claim being made now; for example, 6 earlier claims give 7, which
		// moves stage 0 to 1. Each branch only advances from the stage just below it.
		if(Platform.getBonusAlreadyGetCount()+1 >= 15){
			if(GameData.canGetAchievementIndex[0] == 1){
				GameData.canGetAchievementIndex[0] = 2;
			}
		}
		else if(Platform.getBonusAlreadyGetCount()+1 >= 7){
			if(GameData.canGetAchievementIndex[0] == 0){
				GameData.canGetAchievementIndex[0] = 1;
			}
		}
		else if(Platform.getBonusAlreadyGetCount()+1 >= 3){
			if(GameData.canGetAchievementIndex[0] == -1){
				GameData.canGetAchievementIndex[0] = 0;
			}
		}
		
		// The stage is written back whether or not it changed.
		GameData.setCanGetAchievementIndex(0,GameData.canGetAchievementIndex[0]);
		GameData.hasGetDailyBonus = true;
		GameData.setHasGetDailyBonus(GameData.hasGetDailyBonus);
		GameData.saveData();
		// Platform's day state changes here, and the refreshBt call after it reads that new state.
		Platform.setDailyBonusDay();
	
		refreshBt();
	}
	
	public void show(){
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		for(int i=0; i<7 ; i++){
			bonusValueTXT[i].text = "x" + bonusValue[i].ToString();
		}
		
		refreshBt();
	}
	
	void refreshBt(){
		currentDay = Platform.getDailyBonusDay();
		hasGetDay = Platform.getBonusAlreadyGetCount();
		
		for(int i=0; i<btGet.Length; i++){
			// All buttons are disabled first, so at most the current day's button ends up enabled.
			btGet[i].isEnabled = false;
		}
		
		if(currentDay != -1){
			for(int i=0; i<currentDay; i++){
				getIcon[i].SetActiveRecursively(true);
				daysIcon[i].gameObject.SetActiveRecursively(false);
			}
			
			btGet[currentDay].isEnabled = true;
			daysIcon[currentDay].gameObject.SetActiveRecursively(true);
			daysIcon[currentDay].text = "claim";
			getIcon[currentDay].SetActiveRecursively(false);
			
			for(int i=currentDay+1; i<7; i++){
				getIcon[i].SetActiveRecursively(false);
				daysIcon[i].gameObject.SetActiveRecursively(true);
				daysIcon[i].text = "day" + (i+1).ToString();
			}
		}
		else{
			// With no claim pending, the claim count modulo 7 picks how many slots look claimed;
			// for example, a count of 9 gives 2, marking slots 0 to 2 and labelling slots 3 to 6
			// "day4" to "day7".
			for(int i=0; i<= hasGetDay%7; i++){
				getIcon[i].SetActiveRecursively(true);
				daysIcon[i].gameObject.SetActiveRecursively(false);
			}
			
			for(int i=(hasGetDay%7)+1; i<7; i++){
				getIcon[i].SetActiveRecursively(false);
				daysIcon[i].gameObject.SetActiveRecursively(true);
				daysIcon[i].text = "day" + (i+1).ToString();
			}
		}
	}
	
	public void hide(){
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Sets every transform under the panel, including its own, to unit scale after it is
	/// reparented in show.
	/// </summary>
	void normaliseScale(){
		Transform[] trans = this.GetComponentsInChildren<Transform>();
		for(int i=0; i<trans.Length; i++){
			trans[i].localScale = Vector3.one;	
		}
	}
	
	/// <summary>
	/// Disables the close button and all claim buttons; enableControl restores them from
	/// currentDay.
	/// </summary>
	public void disableControl(){
		btClose.isEnabled = false;
		for(int i=0; i<btGet.Length; i++){
			btGet[i].isEnabled = false;
		}	
	}
	
	/// <summary>
	/// Enables the close button and today's claim button only, as refreshBt leaves them.
	/// </summary>
	public void enableControl(){
		btClose.isEnabled = true;
		for(int i=0; i<btGet.Length; i++){
			btGet[i].isEnabled = (i == currentDay);
		}	
	}
}
