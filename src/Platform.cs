using UnityEngine;
using System;

public class Platform : MonoBehaviour {
	private const float FAKE_LOADING_TIME = 5.0f;
	private const int LIMITED_TIME_OFFER_TIME = 24 * 3600 ;//24hour
	public const int GOODS_COUNT = 13;
	
	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;
	public static float launchWaitTime = 0;   
	public static bool hasWaitFakeLoadingOver = false;    //是否已经等待过fullscreenSmall
	
	private static int remainLimitedTime; //剩余的时间本次open的时候
	private static float remainLimitedStartTime; //剩余的时间，本次
	private static float limitedStartTime;
	public static bool hasMainMenuShowFullScreen = false;
	
	private static bool isInit = false;
	public static string[] notification = {"Racing time!","The engine is calling you!"};
	
	//java id, now start from product_1
	public static string[] GOODS_ID = {"product_1","product_2","product_3","product_4","product_5","product_6",
		//for silver
		"product_7","product_8","product_9","product_10","product_11","product_12",	
		//last for diamond 
		"product_13"};
	
	//价格相关
	public static float[] GOODS_PRICE = { 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f, 4.99f };
	//内购买到的数值
	public static int[] COINS_ADD = { 50, 130, 300, 650, 1700, 3500, 5000, 13000, 30000, 65000, 170000, 350000, 26000 };
	
	
	/// <summary>
	/// 初始化
	/// 如果是debug，不初始化android，
	/// </summary>
	public static void init()
	{
		if(isInit)  
		{
			return ;
		}
		isInit = true;
		
		if(Debug.isDebugBuild)
		{
			currentActivity = null;
			return ;
		}
			
		#if PLATFORM_ANDROID
		
		if(currentActivity == null)  
		{
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		
		if(currentActivity != null)
		{
			launchWaitTime = FAKE_LOADING_TIME - currentActivity.Call<float>("internalGetLeftTime")/1000.0f;
		}
		else
		{
			launchWaitTime = 0.0f;
		}
		
		Debug.Log("launchWaitTime:" + launchWaitTime);
		
		if(launchWaitTime < 0.1f)
		{
			launchWaitTime = 0.1f;
		}
		
		#endif
		
		//下面的代码必须android和ios通用
		
		limitedStartTime = Time.realtimeSinceStartup;
		
		remainLimitedTime = internaleGetRemainLimitedTime();
		remainLimitedStartTime = remainLimitedTime;
		
		Debug.Log("remainLimitedTime:" + remainLimitedTime);
	}
	
	public static void playRewardVideo()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalPlayReward");
		}
	}
	
	public static void disableFakeLoading()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFakeLoading");
		}
	}
	
	/// <summary>
	/// 如果自己控制插屏，这个是显示插屏的方法
	/// </summary>
	public static void showFullScreenSmall()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFullScreenSmall");
		}
	}
	
	/// <summary>
	/// 如果自己控制插屏，这个是关闭时显示插屏的方法
	/// </summary>
	public static void showFullScreenSmallExit()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFullScreenExitSmall");
		}
	}
	
	public static void hideFullScreenSmall()
	{
		
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFullScreenSmall");
		}
	}
	
	public static bool isFullScreenSmallShowing()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
		}
		
		return false;
	}
	
	/// <summary>
	/// 只在主菜单时查询
	/// </summary>
	/// <returns></returns>
	public static bool willShowFullScreenSmall()
	{
		return isFullScreenSmallReady() && !getAdFree();
	}

	public static double getScreenInch(){
		if(currentActivity != null)
		{
			return currentActivity.Call<double>("GetScreenInches");
		}
			
		return -1;
	}

	public static float getScreenWidth(){
		if(currentActivity != null)
		{
			float inch = currentActivity.Call<float>("GetScreenInchesWidth");// 屏幕宽(inch)
			return inch * 2.54f;   // convert to cm
		}
		return 15.24f;   // 6inch * 2.54 cm
	}

	public static float getScreenHeight(){
		if(currentActivity != null)
		{
			float inch = currentActivity.Call<float>("GetScreenInchesHeight");// 屏幕高(inch)
			return inch * 2.54f; // convert to cm
		}
		return 7.62f;  // 3 inch * 2.54 cm;
	}
	
	public static bool isFullScreenSmallReady()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
		}
		
		return false;
	}
	
	/// <summary>
	/// 这里是显示对应了六个平台的去推荐同类游戏的接口
	/// </summary>
	/// <returns></returns>
	public static void showFeatureView()
	{
		if(!GameData.hasRate)
		{
			return ;
		}
		
		FeatureViewPosType type = FeatureViewPosType.MIDDLE;
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFeatureView",new object[]{(int)type});
		}
	}
	
	public static void showFeatureView(FeatureViewPosType type)
	{
		if(!GameData.hasRate)
		{
			return ;
		}
		
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFeatureView",new object[]{(int)type});
		}
	}

	public static void setNotification(int id,bool hasGetReward,long delay,string title,string message)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSetNotification",new object[]{id,hasGetReward?1:0,delay,title,message});
		}
	}

	public static void cancelNotification(int id)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalCancelNotification",new object[]{id});
		}
	}

	public static void cancelAllNotification()
	{
		if(currentActivity != null)
		{
			for(int i = 1; i <= notification.Length; i++)
			{
				cancelNotification(i);
			}
		}
	}

	
	
	/// <summary>
	/// 隐藏特性view
	/// </summary>
	public static void hideFeatureView()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFeatureView");
		}
	}
	
	public static void showMoreGames()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalMoreGames");
		}
	}
	
	
	public static void rating()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalDirectToMarket");
		}
	}
	
	public static void setAdFree()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSetAdFreeTrue");
		}
		//stop featuer view then
		hideFeatureView();
		hideFullScreenSmall();
	}
	
	public static bool getAdFree()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalGetAdFree");
		}
		
		return false;
		
	}
	

	/// <summary>
	/// 读取金币
	/// </summary>
	/// <returns></returns>
	public static int readCoins()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetGoldAmounts");
		}
		
		return -1;
	}
	
	public static bool saveCoins(int coins)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSaveGoldAmounts",new object[]{coins});
			return true;
		}
		
		return false;
	}
	
	
	public static int readMoney()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetMoneyAmounts");
		}
		
		return -1;
	}
	
	public static bool saveMoney(int count)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSaveMoneyAmounts",new object[]{count});
			return true;
		}
		
		return false;
	}
	
	public static void quitGame()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalQuitGame");
		}
	}
	
	
	/// <summary>
	/// 是否能显示每日奖励
	/// 只有新安装时返回现实
	/// </summary>
	/// <returns></returns>
	public static bool canShowDailyBonus()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalCanShowBonus");
		}
		
		return false;
	}
	
	public static bool canShowVideoBt()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalCanVedioBtShow");
		}
		return false;
	}
	
	public static void setDailyBonusDay()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSetDailyBonusDay");
		}
	}
	
	public static int getDailyBonusDay()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetDailyBonusDay");
		}
		
		return 0;
	}
	
	public static int getBonusAlreadyGetCount()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetBonusAlreadyGetCount");
		}
		
		return -1;
	}
	
	/// <summary>
	/// 重新安装就重新计算限时优惠
	/// </summary>
	/// <param name="isCompleteCurrent">If set to <c>true</c> is complete current.</param>
	private static void internalSaveTimeLimitedOffer(bool isCompleteCurrent)
	{	
		//如果是完成这次限时购买，说明还需要在次购买
		if(currentActivity != null)
		{
			currentActivity.Call("internalSaveTimeLimitedOffer",new object[]{isCompleteCurrent?1:0});
		}
		
		Debug.Log("save LTD");
	}
	
	/// <summary>
	/// 重新安装就重新计算限时优惠
	/// 返回-1，说明没有到达时间
	/// </summary>
	/// <returns>The remain limited time.</returns>
	private static int internaleGetRemainLimitedTime()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetRemainLimitedTime");
		}
		
		return 5;  //5秒
	}
	
	/// <summary>
	/// 重新上次退出时的数据倒计时
	/// </summary>
	public static void startTimeLimitedOffer()
	{
		internalSaveTimeLimitedOffer(false);
		remainLimitedTime = LIMITED_TIME_OFFER_TIME;
		
		remainLimitedStartTime= remainLimitedTime;
		limitedStartTime = Time.realtimeSinceStartup;
	}
	
	public static int getRemainLimitedTime()
	{
		if(remainLimitedTime <= 0)
		{
			return -1;
		}
		
		remainLimitedTime = (int)(remainLimitedStartTime - (Time.realtimeSinceStartup - limitedStartTime));
		return remainLimitedTime;
	}
	
	
	/// <summary>
	/// 暂时不用，因为客户端的购买还没有开启
	/// </summary>
	public static void completeCurrentTimeLimitedOffer()
	{
		internalSaveTimeLimitedOffer(true);
		remainLimitedTime = -1;
	}	

	/******以下为平台封装********/
	
	private static Platform instance;
	
	void Awake()
	{
		if(instance != null)
		{
			Destroy(gameObject);
			return ;
		}
		
		instance = this;
		init();  
		
		name = this.GetType().ToString();
		DontDestroyOnLoad(this);
	}
	
	void OnDestroy()
	{
		if(this == instance)
		{
			instance = null;
		}
	}
	
	
	void OnApplicationFocus(bool focus) 
    { 
		Debug.LogError(" onapplicationfocus :" + focus);
		if(focus)    //返回游戏时执行
			OnResume();
		else        //退出游戏时执行
			OnPause();
    }
	
	private void OnPause()
	{
		Debug.LogError(" on applicaiton pause ");
		if(isInit)
		{
			setAllNotification();
		}
	}

	private void OnResume()
	{
		Debug.LogError(" on applicaiton resume ");
		if(isInit)
		{
			cancelAllNotification();
		}
	}
	
	
	static void setAllNotification()
	{	
		if(!GameData.isNotificationOn)
		{
			return ;
		}
		//设置是否获得每日奖励
		setNotification(1,GameData.hasGetDailyBonus,0,"Real Bike Racing",notification[0]);
		setNotification(2,false,3 * 24 * 3600*1000,"Real Bike Racing",notification[1]);
		
	}
	
	/******android专用函数********/
	/// <summary>
	/// 第一次加载的handler，有fakeLoading才会有第二次
	/// </summary>
	/// <param name="message">Message.</param>
	public void onAndroidCreate(string message)
	{
		if(hasWaitFakeLoadingOver)
		{
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			createBilling();  
			disableFakeLoading();
			//因为假的full取代了真的
			hideFeatureView();
		}
	}
	
	/// <summary>
	/// 这个方法只能在android下onCreate方法里面调用
	/// </summary>
	public static void createBilling()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("creatBilling");
		}
	}
	
	/// <summary>
	/// 调用内购的方法
	/// </summary>
	/// <param name="id">从0开始</param>
	public static bool callBilling(int id)
	{
		if(id < 0 || id >= GOODS_ID.Length)
		{
			Debug.LogError("callBilling error: wrong id");
			return false;
		}
		
		if(currentActivity != null)
		{
			currentActivity.Call("callBilling",new object[]{id});
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// 
	/// 观看广告或者奖励的回调
	/// 
	/// </summary>
	public void videoReward()
	{
		
		if(UIMoney.instance != null)   //ui是金币
		{
			GameData.currentMoney += 100;	
			GameData.setMoney(GameData.currentMoney);
			
			if(AudioController.instance != null)
			{
				AudioController.instance.play(AudioType.Money);
			}
			
			UIMoney.instance.disableControl();
		}
		else if(UIGold.instance != null)    //ui是银币
		{
			
			GameData.currentGold++;
			GameData.setGold(GameData.currentGold);
			
			if(AudioController.instance != null)
			{
				AudioController.instance.play(AudioType.Coin);
			}
			
			UIGold.instance.disableControl();
		}
		else if(UISelectMoto.instance != null)    //是因为换车，条件判断是哪个车能使用这个
		{
			//+1 再判断是否给
			if(GameData.rewardVideoCount <= 6)  
			{
				GameData.currentGold++;	
				GameData.setGold(GameData.currentGold);
			
				if(AudioController.instance != null)
				{
					AudioController.instance.play(AudioType.Coin);
				}
			}
			else
			{
				GameData.currentMoney += 100;	
				GameData.setMoney(GameData.currentMoney);
			
				if(AudioController.instance != null)
				{
					AudioController.instance.play(AudioType.Money);
				}
			}
			
			UISelectMoto.instance.disableControl();
		}
		
		GameData.saveData();   //玩家的钱是万万不能丢的
		
		//是否在turorial
		if(TurtorialManager.instance.isInTurtorial)
		{
			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();
			}
			
			if(UISelectMoto.instance != null)
			{
				UISelectMoto.instance.btNext.isEnabled = true;
			}
		}
		else
		{
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowVideoReward = true;
			MainMenuGameControl.instance.showPopWindow();
		
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
	}
	
	//for android vedio state
	public void setVideoButton(string state)
	{
		if(TurtorialManager.instance.isInTurtorial)
		{
			GlobalData.canPressVideoReward = false;
			return ;
		}
		else
		{
			if(state.Equals("1"))
			{	
				GlobalData.canPressVideoReward = true;
			}
			else
			{
				GlobalData.canPressVideoReward = false;	
			}
		}
	}
	
	/// <summary>
	/// 
	/// 内购成功的回调
	/// 
	/// </summary>
	/// <param name="purchaseSku">Purchase sku.</param>
	public void onPurcaseSuccess(string purchaseSku)
	{
	
		Debug.Log("unity: onPurcaseSuccess " + purchaseSku);
		
		for(int i = 0; i < GOODS_ID.Length; i++)
		{
			if(purchaseSku.Equals(GOODS_ID[i]))
			{
				//如果不是gold要移除广告
				if(i != 0 && i != 6 && i != 12)
				{
					setAdFree();
				}
				
				//i小于，换成金币
				if(i < 6)
				{
					if(AudioController.instance != null)
		 			{
						AudioController.instance.play(AudioType.Coin);
		 			}
					
					//加gold
					GameData.currentGold += COINS_ADD[i];
					GameData.setGold(GameData.currentGold);
					GameData.saveData();
					
					if(UIPublic.instance!=null)
					{
						UIPublic.instance.refreshMoneyAndGold();
					}
					
				}
				//到了金钱部分
				else if(i >= 6 && i < GOODS_ID.Length - 1)  //除开最后一个money那项
				{
					if(AudioController.instance != null)
		 			{
						AudioController.instance.play(AudioType.Money);
		 			}
					
					//加money
					GameData.currentMoney += COINS_ADD[i];
					GameData.setMoney(GameData.currentMoney);
					GameData.saveData();
					
					if(UIPublic.instance!=null)
					{
						UIPublic.instance.refreshMoneyAndGold();
					}
					
				}
				//到味金钱那部分
				else if(i == GOODS_ID.Length - 1)
				{
					if(AudioController.instance != null)
		 			{
						AudioController.instance.play(AudioType.Money);
		 			}
					
					//加money
					GameData.currentMoney += COINS_ADD[i];
					GameData.setMoney(GameData.currentMoney);
					GameData.hasBuySale = true;
					GameData.setHasBuySale(GameData.hasBuySale);
					GameData.saveData();
					
					MainMenuGameControl.instance.hideSale();
					
					if(UIHomePage.instance != null)
					{
						UIHomePage.instance.refreshSale(!GameData.hasBuySale && GameData.isOnSale);
					}
				}
				return ;
			}
		}
		
		//不能到这了
		Debug.LogError("onPurcaseSuccess, but goods id return error");
	}
	
	
	public void onFullScreenSmallClosed()
	{
		if(UIExit.instance != null)
		{
			UIExit.instance.onPlatformFullScreenSmallClosed();
		}
	}
	
	/******FLURRY专用函数********/
	public static void flurryEvent_onRetryTime(int levelID)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("flurryEvent_onRetryTime",new object[]{levelID});
		}
	}
	
	/// <summary>
	/// 发送赛道id是多次，说明次游戏里玩这个赛道统计
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public static void flurryEvent_onLogLevelSecondDay(int levelID)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("flurryEvent_onLogLevelSecondDay",new object[]{levelID});
		}
	}
	
	public static void flurryEvent_onLogMotoLevel(int motoID,int motoLevel)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("flurryEvent_onLogMotoLevel",new object[]{motoID,motoLevel});
		} 
	}
	
}
