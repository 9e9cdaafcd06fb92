/*
 * Runs the main-menu screen for choosing among ten motorbikes. From it the player can browse
 * bikes, buy one with money, buy and pick paint colors with gold, start a timed upgrade or pay
 * gold to finish it, and launch the race. Click handlers wired in Awake change the static GameData
 * save fields, store each change with its setter plus saveData, then call refreshUI,
 * refreshMotoAttribute and refreshCurrentColor to redraw from that state.
 * GlobalData.currentPlayerMotoID and currentColorIndex hold the bike and color on view, which can
 * differ from the saved choice. Update drives the unlock glare, the upgrade countdown and the
 * highlight slide.
 */
using System;
using UnityEngine;

public class UISelectMoto : MonoBehaviour {
	
	public UIButton btStart;
	public UIButton btUpgrade;
	public UIButton btNext;
	public UIButton btPrevious;
	public UIButton btBuy;
	public UIButton btFinish;
	public UILabel motoBuyValue;
	public UILabel motoName;
	public GameObject hintUnlockQuick;
	
	/// <summary>
	/// Bars for the viewed bike's stats at its current level; the matching LevelUp bars below show
	/// the same stats one level higher.
	/// </summary>
	public UISlider progressBarSpeed;
	public UISlider progressBarSpeedTime;
	public UISlider progressBarBrakeDis;
	public Transform highLight;
	private bool isChangingMoto = false;
	
	public UILabel speedValue;
	public UILabel speedTimeValue;
	public UILabel brakeDisValue;

	public UISlider progressBarSpeedLevelUp;
	public UISlider progressBarSpeedTimeLevelUp;
	public UISlider progressBarBrakeDisLevelUp;

	public GameObject showLevels;
	/// <summary>
	/// Level pips: refreshUI shows motoLevel - 1 of them, so a bike at the cap of 6 shows all five.
	/// </summary>
	public GameObject[] showLevelItem = new GameObject[5];

	public UILabel motoUpgradeCostTXT;
	public UILabel finishCostTXT;

	/// <summary>
	/// Costs cached by refreshUI (buy, upgrade) and Update (finish) and read by the click handlers;
	/// motoFinishUpCost is only recomputed while an upgrade is running.
	/// </summary>
	private int motoBuyCost;
	private int motoUpgradeCost;
	private int motoFinishUpCost;

	public UILabel upgradeTime;

	public GameObject motoBack;

	public GameObject unlockObj;
	public GameObject unlock1;
	public GameObject unlock2;
	/// <summary>
	/// Cached in Awake so refreshUI can reset the lock halves' alpha after the unlock animation
	/// faded them.
	/// </summary>
	private UISprite unlock1Sprite;
	private UISprite unlock2Sprite;
	public UISprite unlockGlare;
	public GameObject upgradeGlare;
	public GameObject hintUpgradePrevious;

	public UIButton btRewardVideo;
	public GameObject videoBack0;
	public GameObject videoBack1;
	public GameObject videoBack2;
	public GameObject videoBack3;

	public UIButton[] btColor = new UIButton[5];
	public UIButton btBuyColor;
	/// <summary>
	/// Local position for the buy-color button, one per color index, so it sits next to the
	/// selected swatch.
	/// </summary>
	public Vector3[] btBuyPos = new Vector3[5];
	public Transform colorHighLight;
	public int colorCost = 29;

	/// <summary>
	/// Parallel tables indexed by bike ID 0 to 9; motoValue is the money price, and bike 0 costs
	/// nothing.
	/// </summary>
	private string[] motoNameStr = {"YMH256","SJP08","CRB100","DKD98","BM500","MJP10","GS110R","KTMR8","DKDRR","AGS4"};
	private int[] motoValue = {0, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000, 50000};

	/// <summary>
	/// Seconds of remaining upgrade time that one gold buys off; Update divides the time left by it
	/// to price the finish button.
	/// </summary>
	public int timeValuePerGold = 20;

	public static UISelectMoto instance;

	/// <summary>
	/// True from a successful purchase until the unlock glare's fillAmount reaches 1 in Update.
	/// </summary>
	private bool isBuyMoto = false;

	private Vector3 targetPos;
	private Vector3 fromPos;

	/// <summary>
	/// One anchor per bike ID; the highlight moves to shadow[ID] when that bike is selected.
	/// </summary>
	public Transform[] shadow = new Transform[10];

	/// <summary>
	/// Rest positions of the two lock halves, restored by refreshUI after the unlock animation has
	/// moved them.
	/// </summary>
	public Vector3 lock1OriginPos;
	public Vector3 lock2OriginPos;

	public float unlockFillAmountChangeSpeed = 1.0f;
	public float highLightMoveSpeed;

	/// <summary>
	/// Progress from 0 to 1 of the highlight slide from fromPos to targetPos; changeMoto resets it
	/// to 0.
	/// </summary>
	private float t;

	void Awake()
	{
		// Static handle so other screens can reach this one; OnDestroy clears it again.
		instance = this;
		
		UIEventListener.Get (btStart.gameObject).onClick = startGame;

		UIEventListener.Get (btUpgrade.gameObject).onClick = upgrade;
		UIEventListener.Get (btPrevious.gameObject).onClick = changeMoto;
		UIEventListener.Get (btNext.gameObject).onClick = changeMoto;
		UIEventListener.Get (btBuy.gameObject).onClick = buyMoto;
		UIEventListener.Get (btFinish.gameObject).onClick = finishUpgrade;

		UIEventListener.Get (btRewardVideo.gameObject).onClick = playVideo;

		// Fixed count of five, matching the size of btColor and btBuyPos.
		for(int a = 0; a < 5; a++)
		{
			UIEventListener.Get (btColor[a].gameObject).onClick = changeColor;
		}
		UIEventListener.Get (btBuyColor.gameObject).onClick = buyColor;

		unlock1Sprite = unlock1.GetComponent<UISprite>();
		unlock2Sprite = unlock2.GetComponent<UISprite>();
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Raises and saves the watch count before the video plays; refreshrewardVideoBt picks the
	/// button background from that count.
	/// </summary>
	void playVideo(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		GameData.rewardVideoCount++;
		GameData.setRewardVideoCount (GameData.rewardVideoCount);
		GameData.saveData ();

		Platform.playRewardVideo ();
	}

	/// <summary>
	/// Charges colorCost gold for the color at GlobalData.currentColorIndex, marks it owned, makes
	/// it the viewed bike's color and updates the color-purchase achievement tier.
	/// </summary>
	void buyColor(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		if(GameData.currentGold >= colorCost)
		{
			GameData.currentGold -= colorCost;
			GameData.setGold (GameData.currentGold);

			// Ownership is keyed by color index alone, so a bought color counts as owned for every
			// bike; the per-bike choice lives in motoColorIndex.
			GameData.isMotoColorBuy[GlobalData.currentColorIndex] = true;
			GameData.setIsMotoColorBuy(GlobalData.currentColorIndex, true);

			GameData.motoColorIndex[GlobalData.currentPlayerMotoID] = GlobalData.currentColorIndex;
			GameData.setMotoColorIndex (GlobalData.currentPlayerMotoID, GlobalData.currentColorIndex);

			GameData.buyColorNum++;
			GameData.setBuyColorNum (GameData.buyColorNum);
			
			// Tier from purchase count: 1 gives 0, 2 gives 1, 3 gives 2, 4 or more gives 3.
			if(GameData.buyColorNum >= 4)
			{
				GameData.canGetAchievementIndex[6] = 3;
			}
			else if(GameData.buyColorNum >= 3)
			{
				GameData.canGetAchievementIndex[6] = 2;
			} 
			else if(GameData.buyColorNum >= 2)
			{
				GameData.canGetAchievementIndex[6] = 1;
			}
			else if(GameData.buyColorNum >= 1)
			{
				GameData.canGetAchievementIndex[6] = 0;
			}
			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();
			}
			GameData.setCanGetAchievementIndex (6, GameData.canGetAchievementIndex[6]);

			GameData.saveData ();

			refreshCurrentColor ();
			this.refreshUI ();
		}
		else
		{
			// Not enough gold: flag and open the gold pop window, and disable this screen's and
			// the shared top bar's buttons.
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();
			
			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
	}

	/// <summary>
	/// Selects the clicked swatch as the viewed color and, only if that color is owned, saves it as
	/// the viewed bike's color.
	/// </summary>
	void changeColor(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		for(int a = 0; a < 5; a++)
		{
			// Buttons are matched by GameObject name; if no swatch name matches, the current index
			// is kept.
			if(obj.name == btColor[a].name)
			{
				GlobalData.currentColorIndex = a;
				break;
			}
		}
		refreshCurrentColor ();
		this.refreshUI ();

		// An unowned color is only previewed; the saved color for the bike stays as it was, and
		// refreshUI disables Start.
		if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
		{
			GameData.motoColorIndex[GlobalData.currentPlayerMotoID] = GlobalData.currentColorIndex;
			GameData.setMotoColorIndex (GlobalData.currentPlayerMotoID, GlobalData.currentColorIndex);
			GameData.saveData ();
		}
	}
	
	void startGame(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		// Saves the viewed bike as the one to race, then loads the "Racing" scene.
		GameData.setCurrentPlayerMotoID (GlobalData.currentPlayerMotoID);
		GameData.saveData ();
		TurtorialManager.instance.onButtonClick ();
		Loading.loadLevel ("Racing");
	}

	/// <summary>
	/// Spends money to start a timed upgrade of the viewed bike; the level only rises when the
	/// timer runs out in Update or when finishUpgrade pays gold.
	/// </summary>
	void upgrade(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		TurtorialManager.instance.onButtonClick ();
		// Level 6 is the cap; refreshUI hides the upgrade button at that level.
		if(GameData.motoLevel[GlobalData.currentPlayerMotoID] >= 6)
		{
			return;
		}
		if(GameData.currentMoney >= motoUpgradeCost)
		{
			GameData.currentMoney -= motoUpgradeCost;
			GameData.setMoney (GameData.currentMoney);

			GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = true;
			GameData.setIsMotoUpgrade (GlobalData.currentPlayerMotoID, GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID]);

			// The recorded start time is what Update later passes to Timer.GetTimeLeft together
			// with the duration for level + 1.
			GameData.startUpgradeTime[GlobalData.currentPlayerMotoID] = Timer.instance.StartCountTime();
			GameData.setStartUpgradeTime (GlobalData.currentPlayerMotoID, GameData.startUpgradeTime[GlobalData.currentPlayerMotoID]);

			GameData.upgradeNum++;
			GameData.setUpgradeNum(GameData.upgradeNum);
			// Tier from upgrades started: 5 gives 0, 10 gives 1, 20 gives 2, 40 gives 3, 50 or
			// more gives 4; below 5 the stored tier is saved unchanged.
			if(GameData.upgradeNum >= 50)
			{
				GameData.canGetAchievementIndex[7] = 4;
			}
			else if(GameData.upgradeNum >= 40)
			{
				GameData.canGetAchievementIndex[7] = 3;
			}
			else if(GameData.upgradeNum >= 20)
			{
				GameData.canGetAchievementIndex[7] = 2;
			}
			else if(GameData.upgradeNum >= 10)
			{
				GameData.canGetAchievementIndex[7] = 1;
			}
			else if(GameData.upgradeNum >= 5)
			{
				GameData.canGetAchievementIndex[7] = 0;
			}
			GameData.setCanGetAchievementIndex(7, GameData.canGetAchievementIndex[7]);

			GameData.saveData ();

			refreshUI ();
			refreshMotoAttribute ();

			UIPublic.instance.refreshMoneyAndGold();
		}
		else
		{
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowMoneyNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();
			
			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
	}

	/// <summary>
	/// Pays gold to complete the running upgrade at once. motoFinishUpCost is the value Update last
	/// computed from the time left. The level step matches the one Update makes when the timer
	/// expires.
	/// </summary>
	void finishUpgrade(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		if(GameData.currentGold >= motoFinishUpCost)
		{
			GameData.currentGold -= motoFinishUpCost;
			GameData.setGold (GameData.currentGold);

			GameData.motoLevel[GlobalData.currentPlayerMotoID]++;
			GameData.setMotoLevel (GlobalData.currentPlayerMotoID, GameData.motoLevel[GlobalData.currentPlayerMotoID]);
			
			GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = false;
			GameData.setIsMotoUpgrade (GlobalData.currentPlayerMotoID, false);

			GameData.saveData ();

			refreshMotoAttribute ();
			refreshUI ();

			hintNextMoto();

			UIPublic.instance.refreshMoneyAndGold();
		}
		else
		{
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();
			
			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
	}

	/// <summary>
	/// Spends money on the viewed bike, counts it toward the owned-bike achievement and starts the
	/// unlock animation.
	/// </summary>
	void buyMoto(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		TurtorialManager.instance.onButtonClick ();
		if(GameData.currentMoney >= motoBuyCost)
		{
			GameData.currentMoney -= motoBuyCost;
			GameData.setMoney (GameData.currentMoney);

			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();
			}
	

			GameData.isMotoBuy[GlobalData.currentPlayerMotoID] = true;
			GameData.setIsMotoBuy(GlobalData.currentPlayerMotoID, true);

			GameData.hasMotoNum++;
			GameData.setHasMotoNum(GameData.hasMotoNum);
			
			// Tier from bikes owned: 2 gives 0, 5 gives 1, 10 or more gives 2.
			if(GameData.hasMotoNum >= 10)
			{
				GameData.canGetAchievementIndex[5] = 2;
			}
			else if(GameData.hasMotoNum >= 5)
			{
				GameData.canGetAchievementIndex[5] = 1;
			} 
			else if(GameData.hasMotoNum >= 2)
			{
				GameData.canGetAchievementIndex[5] = 0;
			}
			GameData.setCanGetAchievementIndex (5, GameData.canGetAchievementIndex[5]);

			GameData.saveData ();

			// Starts the glare fill that Update advances; controls stay disabled until completeBuy
			// calls enableControl at the end of the animation.
			this.isBuyMoto = true;
			unlockGlare.gameObject.SetActiveRecursively (true);
			unlockGlare.fillAmount = 0;
			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}

			refreshMotoAttribute();
		}
		else
		{
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowMoneyNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();

			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
	}

	/// <summary>
	/// Shared handler for both arrow buttons. It steps the viewed bike within 0 to 9 and redraws
	/// the stats, the model, the color and the highlight target.
	/// </summary>
	void changeMoto(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		// The two arrows are told apart by GameObject name; any other name is treated as Next.
		if(obj.name.CompareTo(btPrevious.name) == 0)
		{
			if(GlobalData.currentPlayerMotoID > 0)
			{
				GlobalData.currentPlayerMotoID--;
				fromPos = highLight.position;
				isChangingMoto = true;
			}
		}
		else
		{
			if(GlobalData.currentPlayerMotoID < 9)
			{
				GlobalData.currentPlayerMotoID++;
				fromPos = highLight.position;
				isChangingMoto = true;
			}
		}
		// Only an owned bike becomes the saved current bike; browsing an unowned one leaves the
		// saved choice alone.
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			GameData.currentPlayerMoto = GlobalData.currentPlayerMotoID;
			GameData.setCurrentPlayerMotoID(GameData.currentPlayerMoto);
			GameData.saveData ();
		}
		// Each bike keeps its own saved color, so the viewed color follows the bike.
		GlobalData.currentColorIndex = GameData.motoColorIndex[GlobalData.currentPlayerMotoID];

		refreshArrowUI ();
		this.refreshUI ();
		this.refreshMotoAttribute();
		
		MotoShowManager.instance.hideCurrentMoto();
		MotoShowManager.instance.showMoto(GlobalData.currentPlayerMotoID);
		refreshCurrentColor ();

		// Resetting t restarts the slide from the highlight's present position even if a previous
		// slide was mid-way.
		targetPos = shadow[GlobalData.currentPlayerMotoID].position;
		t = 0;

		TurtorialManager.instance.onButtonClick ();

		if(GameData.hasPassTutorial[6] == false) {
			hintBuySecondMoto();
		}
	}

	/// <summary>
	/// Switches the screen between the owned layout (Start, levels, upgrade or finish) and the
	/// locked layout (lock, price, Buy), based on the viewed bike's state.
	/// </summary>
	void refreshUI()
	{
		motoName.text = motoNameStr[GlobalData.currentPlayerMotoID];
		this.hintUnlockQuick.SetActiveRecursively (false);
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			hintUpgradePrevious.SetActiveRecursively(false);
			this.unlockObj.SetActiveRecursively (false);
			this.motoBack.SetActiveRecursively(true);
			btBuy.gameObject.SetActiveRecursively(false);
			btStart.gameObject.SetActiveRecursively(true);

			this.showLevels.SetActiveRecursively(false);

			// Example: level 3 runs a = 0 and 1, showing two pips; at level 1 the loop never runs,
			// so showLevels stays hidden.
			for(int a = 0; a < GameData.motoLevel[GlobalData.currentPlayerMotoID] - 1; a++)
			{
				showLevels.gameObject.SetActive(true);
				showLevelItem[a].SetActiveRecursively(true);
			}

			// Three upgrade states: at the cap, nothing is offered; while upgrading, the countdown
			// and finish button show; otherwise Upgrade shows the price for level + 1.
			if(GameData.motoLevel[GlobalData.currentPlayerMotoID] >= 6)
			{
				btUpgrade.gameObject.SetActiveRecursively(false);
				btFinish.gameObject.SetActiveRecursively(false);
				this.upgradeTime.gameObject.SetActiveRecursively(false);
				upgradeGlare.gameObject.SetActiveRecursively(false);
			}
			else if(GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID])
			{
				btUpgrade.gameObject.SetActiveRecursively(false);
				this.upgradeTime.gameObject.SetActiveRecursively(true);
				btFinish.gameObject.SetActiveRecursively(true);
				upgradeGlare.gameObject.SetActiveRecursively(true);
			}
			else
			{

				btUpgrade.gameObject.SetActiveRecursively(true);
				this.upgradeTime.gameObject.SetActiveRecursively(false);
				btFinish.gameObject.SetActiveRecursively(false);

				motoUpgradeCost = MotoData.getUpGradePrice(GlobalData.currentPlayerMotoID, GameData.motoLevel[GlobalData.currentPlayerMotoID]+1);
				this.motoUpgradeCostTXT.text = motoUpgradeCost.ToString();

				upgradeGlare.gameObject.SetActiveRecursively(false);
			}

			// Start is only usable when the viewed color is owned.
			if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
			{
				btStart.isEnabled = true;
			}
			else
			{
				btStart.isEnabled = false;
			}
		}
		else
		{
			// Stops any running unlock animation and puts both lock halves back at their rest
			// position, rotation and full alpha.
			if(unlock1.animation.isPlaying)
			{
				unlock1.animation.Stop();
			}
			if(unlock2.animation.isPlaying)
			{
				unlock2.animation.Stop();
			}
			upgradeGlare.gameObject.SetActiveRecursively(false);

			unlockObj.SetActiveRecursively(true);

			unlock1.transform.localPosition = lock1OriginPos;
			unlock2.transform.localPosition = lock2OriginPos;

			unlock1.transform.localEulerAngles = Vector3.zero;
			unlock2.transform.localEulerAngles = Vector3.zero;

			unlock1Sprite.alpha = 1.0f;
			unlock2Sprite.alpha = 1.0f;

			this.motoBack.SetActiveRecursively(false);
			unlockGlare.gameObject.SetActiveRecursively(false);
			motoBuyCost = motoValue[GlobalData.currentPlayerMotoID];
			this.btStart.gameObject.SetActiveRecursively(false);
			this.btUpgrade.gameObject.SetActiveRecursively(false);
			this.btFinish.gameObject.SetActiveRecursively(false);

			this.btBuy.gameObject.SetActiveRecursively(true);
			motoBuyValue.text = motoBuyCost.ToString();

			showLevels.SetActiveRecursively(false);
			upgradeTime.gameObject.SetActiveRecursively(false);

			// A bike can only be bought once the bike before it has reached level 6; bike 0 is
			// never gated.
			if(GlobalData.currentPlayerMotoID > 0 && GameData.motoLevel[GlobalData.currentPlayerMotoID-1] < 6)
			{
				hintUpgradePrevious.SetActiveRecursively(true);
				btBuy.isEnabled = false;
			}
			else
			{
				hintUpgradePrevious.SetActiveRecursively(false);
				btBuy.isEnabled = true;
			}
		}

		refreshrewardVideoBt ();

	}

	/// <summary>
	/// Picks one of four button backgrounds: with fewer than 6 watches, videoBack0 when enabled and
	/// videoBack1 when not; at 6 or more, videoBack2 or videoBack3. The button is hidden entirely
	/// if the platform cannot show videos.
	/// </summary>
	public void refreshrewardVideoBt()
	{
		if(Platform.canShowVideoBt ()) 
		{
			if(GlobalData.canPressVideoReward)
			{
				btRewardVideo.isEnabled = true;
				
				if(GameData.rewardVideoCount < 6)
				{
					videoBack0.gameObject.SetActiveRecursively (true);
					videoBack1.gameObject.SetActiveRecursively (false);
					videoBack2.gameObject.SetActiveRecursively (false);
					videoBack3.gameObject.SetActiveRecursively (false);
				}
				else
				{
					videoBack0.gameObject.SetActiveRecursively (false);
					videoBack1.gameObject.SetActiveRecursively (false);
					videoBack2.gameObject.SetActiveRecursively (true);
					videoBack3.gameObject.SetActiveRecursively (false);
				}
			}
			else
			{
				btRewardVideo.isEnabled = false;
				
				if(GameData.rewardVideoCount < 6)
				{
					videoBack0.gameObject.SetActiveRecursively (false);
					videoBack1.gameObject.SetActiveRecursively (true);
					videoBack2.gameObject.SetActiveRecursively (false);
					videoBack3.gameObject.SetActiveRecursively (false);
				}
				else
				{
					videoBack0.gameObject.SetActiveRecursively (false);
					videoBack1.gameObject.SetActiveRecursively (false);
					videoBack2.gameObject.SetActiveRecursively (false);
					videoBack3.gameObject.SetActiveRecursively (true);
				}
			}
		}
		else
		{
			btRewardVideo.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Asks the tutorial to point at the next bike when bike 0 is maxed and bike 1 is not owned,
	/// unless a pop window exists or is flagged.
	/// </summary>
	void hintNextMoto()
	{
		if(UIPopWindow.instance != null)
		{
			return;
		}
		if(UIControlInMainMenu.instance.isShowPopWindow)
		{
			return;
		}
		if(GlobalData.currentPlayerMotoID == 0 && GameData.motoLevel[GlobalData.currentPlayerMotoID] >= 6 && GameData.isMotoBuy[1]==false)
		{
			TurtorialManager.instance.onHintNextMoto ();
		}
	}

	/// <summary>
	/// Called by Invoke 0.5 s after the lock animations start; redraws the now-owned layout and
	/// re-enables both button sets.
	/// </summary>
	void completeBuy()
	{
		refreshUI ();
		enableControl();
		if(UIPublic.instance != null)
		{
			UIPublic.instance.enableControl();
		}

		// For bike 1, a hint shows for one second before hideHintQuick hides it.
		if(GlobalData.currentPlayerMotoID == 1)
		{
			hintUnlockQuick.SetActiveRecursively(true);
			Invoke ("hideHintQuick", 1);
		}

	} 

	void hideHintQuick()
	{
		hintUnlockQuick.SetActiveRecursively(false);
	}

	void Update()
	{

		if(isBuyMoto)
		{
			// The glare fills at unlockFillAmountChangeSpeed per second; at the default 1.0 it
			// takes about one second.
			unlockGlare.fillAmount = unlockGlare.fillAmount + Time.deltaTime*unlockFillAmountChangeSpeed;
			if(unlockGlare.fillAmount >= 1)
			{
				isBuyMoto = false;

				unlock1.animation.Play("lock1Move");
				unlock2.animation.Play("lock2Move");

				this.Invoke("completeBuy", 0.5f);
			}
		}

		// While the viewed bike is upgrading, each frame recomputes the time left, completes the
		// upgrade when it reaches zero, and refreshes the countdown text and finish price.
		if(GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID])
		{
			long needTime = MotoData.getUpGradeTime(GlobalData.currentPlayerMotoID, GameData.motoLevel[GlobalData.currentPlayerMotoID]+1);

			long left = Timer.instance.GetTimeLeft(needTime, GameData.startUpgradeTime[GlobalData.currentPlayerMotoID]);
			// Time left is clamped to 0 so the label and cost below read zero on the frame the
			// level rises.
			if(left <= 0)
			{
				left = 0;
				GameData.motoLevel[GlobalData.currentPlayerMotoID]++;
				GameData.setMotoLevel (GlobalData.currentPlayerMotoID, GameData.motoLevel[GlobalData.currentPlayerMotoID]);
				
				GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = false;
				GameData.setIsMotoUpgrade (GlobalData.currentPlayerMotoID, false);

				refreshMotoAttribute ();
				refreshUI ();

				hintNextMoto();
			}
			// Example: left = 3725 gives hour 1, hourRest 125, minute 2, second 5, shown as
			// "01:02:05".
			int hour = (int)(left/3600);
			int hourRest = (int)(left - hour*3600);
			int minute = hourRest/60;
			int second = hourRest%60;
			upgradeTime.text = hour.ToString ("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");

			// Rounds up: left = 45 with 20 seconds per gold gives 45 / 20 = 2, remainder 5, so the
			// cost is 3.
			motoFinishUpCost = (int)left/timeValuePerGold;
			if((int)left%timeValuePerGold != 0)
			{
				motoFinishUpCost ++;
			}
			finishCostTXT.text = motoFinishUpCost.ToString ();
		}
		if(this.isChangingMoto)
		{
			// The highlight moves at highLightMoveSpeed of the whole distance per second; at 2 the
			// slide takes half a second.
			t += highLightMoveSpeed*Time.deltaTime;
			highLight.position = Vector3.Lerp (fromPos, targetPos, t);
			if(t >= 1.0f)
			{
				this.isChangingMoto = false;
			}
		}
	}

	/// <summary>
	/// Moves the swatch highlight to the viewed color and shows Buy Color next to it only when the
	/// bike is owned and the color is not.
	/// </summary>
	public void refreshCurrentColor()
	{
		MotoShowManager.instance.refreshMotoColor ();
		
		this.colorHighLight.localPosition = this.btColor [GlobalData.currentColorIndex].transform.localPosition;
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
			{
				this.btBuyColor.gameObject.SetActiveRecursively (false);
			}
			else
			{
				this.btBuyColor.gameObject.SetActiveRecursively (true);
				this.btBuyColor.transform.localPosition = btBuyPos[GlobalData.currentColorIndex];
			}
		}
		else
		{
			this.btBuyColor.gameObject.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Opens the screen. It reparents under the main-menu UI, loads the saved bike and its color,
	/// and redraws everything.
	/// </summary>
	public void show()
	{
		this.transform.parent = UIControlInMainMenu.instance.transform;
		// GetComponentsInChildren also returns this object's own Transform, so the root and every
		// descendant get a local scale of one.
		normaliseScale();
		GlobalData.currentPlayerMotoID = GameData.currentPlayerMoto;
		GlobalData.currentColorIndex = GameData.motoColorIndex[GlobalData.currentPlayerMotoID];

		MotoShowManager.instance.showMoto (GlobalData.currentPlayerMotoID);
		refreshCurrentColor ();
		// Placed directly here, without the slide used by changeMoto.
		highLight.transform.position = this.shadow[GlobalData.currentPlayerMotoID].position;
		this.refreshMotoAttribute ();
		refreshArrowUI();
		refreshUI ();

		// Tutorial steps are checked in order 2, 4, 5, 6, and only the first one not yet passed
		// gives a hint.
		if(GameData.hasPassTutorial[2] == false)
		{
			TurtorialManager.instance.onHintStart();
		}
		else if(GameData.hasPassTutorial[4] == false)
		{
			TurtorialManager.instance.onHintUpgrade();
		} 
		else if(GameData.hasPassTutorial[5] == false)
		{
			this.hintNextMoto();
		}
		else if(GameData.hasPassTutorial[6] == false)
		{
			this.hintBuySecondMoto();
		}
	}
	/// <summary>
	/// Asks the tutorial to point at buying bike 1 when it is viewed and unowned and bike 0 has
	/// reached level 6.
	/// </summary>
	void hintBuySecondMoto()
	{
		if(GlobalData.currentPlayerMotoID == 1 &&  GameData.isMotoBuy[1] == false && GameData.motoLevel[0] >= 6)
		{
			TurtorialManager.instance.onHintBuySecondMoto ();
		}
	}
	
	/// <summary>
	/// Hides Previous on the first bike and Next on the last, so changeMoto's bounds are never hit
	/// through the UI.
	/// </summary>
	void refreshArrowUI()
	{
		if(GlobalData.currentPlayerMotoID <= 0)
		{
			btPrevious.gameObject.SetActiveRecursively(false);
			btNext.gameObject.SetActiveRecursively(true);
		}
		else if(GlobalData.currentPlayerMotoID >= 9)
		{
			btPrevious.gameObject.SetActiveRecursively(true);
			btNext.gameObject.SetActiveRecursively(false);
		}
		else
		{
			btPrevious.gameObject.SetActiveRecursively(true);
			btNext.gameObject.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Fills the stat bars and labels for the viewed bike. The preview bars, shown only when the
	/// bike is owned, use the stats of the next level.
	/// </summary>
	void refreshMotoAttribute()
	{
		if(!GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			this.progressBarSpeedLevelUp.gameObject.SetActiveRecursively(false);
			this.progressBarBrakeDisLevelUp.gameObject.SetActiveRecursively(false);
			this.progressBarSpeedTimeLevelUp.gameObject.SetActiveRecursively(false);
		}
		else
		{
			this.progressBarSpeedLevelUp.gameObject.SetActiveRecursively(true);
			this.progressBarBrakeDisLevelUp.gameObject.SetActiveRecursively(true);
			this.progressBarSpeedTimeLevelUp.gameObject.SetActiveRecursively(true);
		}
		// At the cap the preview level is held at 6, so the preview bars match the current ones.
		int level = GameData.motoLevel[GlobalData.currentPlayerMotoID] + 1;
		if(level > 6)
		{
			level = 6;
		}
		// Speed is scaled against bike 9's maximum speed, so a bar of 1 means that top value.
		float maxSpeed = MotoData.getMaxValue (9,0);
		float speed = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 0, GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float speedLevelUp = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 0, level);
		float speedBarLevelUp = speedLevelUp/maxSpeed;
		float speedBar = speed/maxSpeed;


		progressBarSpeed.value = speedBar;
		progressBarSpeedLevelUp.value = speedBarLevelUp;

		float speedTimeMax = MotoData.getBaseValue (GlobalData.currentPlayerMotoID, 1);
		float speedTime = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 1, GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float speedTimeLevelUp = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 1, level);
		float speedTimeMin = MotoData.getMaxValue (9, 1);
		// Lower time is better, so the bar is inverted: base 10, value 6, min 4 gives (10 - 6 + 4)
		// / 10 = 0.8.
		float speedTimeBar = (speedTimeMax - speedTime+speedTimeMin)/speedTimeMax;
		float speedTimeBarLevelUp = (speedTimeMax - speedTimeLevelUp+speedTimeMin)/speedTimeMax;
		progressBarSpeedTime.value = speedTimeBar;
		progressBarSpeedTimeLevelUp.value = speedTimeBarLevelUp;

		float brakeDisMax = MotoData.getBaseValue (GlobalData.currentPlayerMotoID, 3);
		float brakeDis = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 3, GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float brakeDisLevelUp = MotoData.getCurrentMotoValue (GlobalData.currentPlayerMotoID, 3, level);
		float brakeDisMin = MotoData.getMaxValue (9, 3);
		float brakeDisBarLevelUp = (brakeDisMax - brakeDisLevelUp+brakeDisMin)/brakeDisMax;
		float brakeDisBar = (brakeDisMax - brakeDis+brakeDisMin)/brakeDisMax;
		progressBarBrakeDis.value = brakeDisBar;
		progressBarBrakeDisLevelUp.value = brakeDisBarLevelUp;

		// The speed label shows the stored value times 1.5, rounded to a whole number.
		speedValue.text = (speed*1.5f).ToString("0") + "km/h";
		speedTimeValue.text = speedTime.ToString("0.0") + "s";
		brakeDisValue.text = brakeDis.ToString ("0") + "m";



	}

	public void hide()
	{
		// Destroys the whole screen; OnDestroy then clears instance.
		DestroyObject(gameObject);
	}

	/// <summary>
	/// Disables every selection, buy and upgrade button, including all swatches; the reward video
	/// button is left as it is.
	/// </summary>
	public void disableControl()
	{
		btStart.isEnabled = false;
		btUpgrade.isEnabled = false;
		btNext.isEnabled = false;
		btPrevious.isEnabled = false;
		btBuy.isEnabled = false;
		btFinish.isEnabled = false;
		btBuyColor.isEnabled = false;
		for(int a = 0; a < this.btColor.Length; a++)
		{
			btColor[a].isEnabled = false;
		}
	}

	/// <summary>
	/// Restores the buttons. It applies the same gates as refreshUI: Start needs an owned color,
	/// and Buy needs the previous bike at level 6.
	/// </summary>
	public void enableControl()
	{
		refreshrewardVideoBt ();
		btStart.isEnabled = true;
		if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
		{
			btStart.isEnabled = true;
		}
		else
		{
			btStart.isEnabled = false;
		}
		btUpgrade.isEnabled = true;
		btNext.isEnabled = true;
		btPrevious.isEnabled = true;
		if(GlobalData.currentPlayerMotoID > 0)
		{
			if(GameData.motoLevel[GlobalData.currentPlayerMotoID-1] < 6)
			{
				btBuy.isEnabled = false;
			}
			else
			{
				btBuy.isEnabled = true;
			}
		}
		else
		{
			btBuy.isEnabled = true;
		}
		btFinish.isEnabled = true;
		btBuyColor.isEnabled = true;
		for(int a = 0; a < this.btColor.Length; a++)
		{
			btColor[a].isEnabled = true;
		}
	}

	private void normaliseScale()
	{
		Transform[] trans = this.transform.GetComponentsInChildren<Transform>();
		for(int a = 0; a < trans.Length; a++)
		{
			trans[a].localScale = Vector3.one;
		}
	}

}
