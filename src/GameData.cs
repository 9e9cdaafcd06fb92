/*
 * Keeps the game's persistent player state in static fields that mirror Unity PlayerPrefs entries.
 * Each value pairs a private key string with a public static field, a read method that loads the
 * stored value (or a default) into the field and returns it, and a set method that updates the
 * field and writes the key. init builds the indexed keys for motorcycles, colors, levels,
 * tutorials and achievements, loads every value, then flushes with PlayerPrefs.Save. The setters
 * only pass values to PlayerPrefs, and saveData or saveAllData calls PlayerPrefs.Save to write
 * them to disk. Money and gold try Platform first and use PlayerPrefs as the fallback store.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so this state is shared across the whole process whether or not an
/// instance exists in a scene.
/// </summary>
public class GameData : MonoBehaviour
{
	/// <summary>
	/// Boolean flags like this one are stored as int 1 or 0 and read back as true only when the
	/// stored int is exactly 1.
	/// </summary>
	private static string		IS_GRAVITY							= "isGravity";

	/// <summary>
	/// Raw int from the last readIsGravity call. Only the read method updates it; setGravity
	/// changes just the bool, so every *Switch field can lag behind its bool after a set.
	/// </summary>
	private static int			gravitySwitch						= 1;

	public static bool			isGravityControl					= true;


	/// <summary>
	/// init fills these keys for indices 0–9. The fixed size of 10 bounds every motoID used by the
	/// per-motorcycle arrays.
	/// </summary>
	private static string[]		IS_MOTO_BUY							= new string[10];
	private static int[]		motoBuySwitch						= new int[10];
	public static bool[]		isMotoBuy							= new bool[10];

	private static string		CURRENT_PLAYERMOTO					= "currentPlayerMoto";
	public static int 			currentPlayerMoto					= 0;

	/// <summary>
	/// These keys are built in init's last motorcycle loop, immediately before readMotoLevel, which
	/// indexes this array.
	/// </summary>
	private static string[]     MOTO_LEVEL							= new string[10];
	public static int[]			motoLevel							= new int[10];


	/// <summary>
	/// 40 levels by 3 rank slots. The key for zero-based level i and slot j is "level" + i +
	/// "topScore" + j, while the accessors take 1-based ids and subtract one.
	/// </summary>
	private static string[,]	LEVEL_SCORE_AND_NAME				= new string[40, 3];
	/// <summary>
	/// In-memory copy of the stored strings, filled by readLevelTopNameAndScore and replaced by
	/// setLevelTopNameAndScore.
	/// </summary>
	public static string[,]		levelTop3ScoreAndName				= new string[40, 3];

	///当前地图
	private static string		CURRENT_TRACK						= "currentTrack";
	/// <summary>
	/// setCurrentTrackID accepts only 0–8, but readCurrentTrackID stores whatever int is saved.
	/// </summary>
	public static int 			currentTrack						= 0;

	private static string		REWARDVIDEO_COUNT					= "rewardvideo";
	public static int 			rewardVideoCount					= 0;

	private static string		HAS_LOG_SECOND_DAY_DATA				= "haslogsecondday";
	private static int	 		logSecondDaySwitch					= 0;
	public static bool	 		hasLogSecondDayData					= false;

	///是否打折过
	private static string		HAS_BUY_SALE						= "hasbuysale";
	private static int	 		buySaleSwitch						= 0;
	public static bool	 		hasBuySale							= false;

	private static string		HAS_SET_FIRST_DATE					= "haseetfirstdate";
	private static int	 		setFirstDateSwitch					= 0;
	public static bool	 		hasSetFirstDate						= false;

	///上次进入游戏的日期
	private static string		CURRENT_DATE						= "currentDate";
	/// <summary>
	/// init overwrites this initializer through readCurrentDate, which supplies its own default
	/// when the key is absent.
	/// </summary>
	public static int			currentDate							= 20160425;

	///现金
	private static string		MONEY								= "money";
	/// <summary>
	/// This field is loaded from Platform first and falls back to the MONEY PlayerPrefs key only
	/// when Platform returns a negative value.
	/// </summary>
	public static int			currentMoney						= 0;

	///金币
	private static string		GOLD								= "gold";
	public static int			currentGold							= 0;

	///是否评价
	private static string		HAS_RATE							= "hasrate";
	private static int			rateSwitch							= 0;
	public static bool	 		hasRate								= false;

	///每日登录奖励
	private static string		HAS_GET_TODAY_BONUS					= "hasgetbonus";
	private static int			getBonusSwitch						= 0;
	public static bool	 		hasGetDailyBonus					= false;

	private static string		UPGRADE_NUM							= "upgradenum";
	public static int 			upgradeNum							= 0;

	/// <summary>
	/// Sized by TurtorialManager.TurtorialCount. init fills the keys, and readHasPassTutorial and
	/// setHasPassTutorial index them by tutorialID.
	/// </summary>
	private static string[]    	HAS_PASS_TUTORIAL					= new string[TurtorialManager.TurtorialCount];
	private static int[]		hasPassTutorialSwitch				= new int[TurtorialManager.TurtorialCount];
	public static bool[]		hasPassTutorial						= new bool[TurtorialManager.TurtorialCount];
	private static string[]		IS_MOTO_UPGRADE						= new string[10];
	public static bool[]		isMotoUpgrade						= new bool[10];
	private static int[]		motoUpgradeSwitch					= new int[10];

	/// <summary>
	/// Per-motorcycle long timestamps, stored as strings because PlayerPrefs has no long accessor.
	/// </summary>
	private static string[]		START_UPGRADE_TIME					= new string[10];
	public static long[]		startUpgradeTime					= new long[10];

	///铜杯数
	private static string		BRONZE_CUP_NUM						= "bronzeCupNum";
	public static int 			bronzeCupNum						= 0;

	///银杯数
	private static string		SILVER_CUP_NUM						= "silverCupNum";
	public static int 			silverCupNum						= 0;

	///是否有切换更多游戏
	private static string		HAS_SHOW_MORE_GAME					= "hasshowmoregame";
	private static int 			showMoreGameSwitch					= 0;
	public static bool			hasShowMoreGame						= false;

	///金杯数
	private static string		GOLD_CUP_NUM						= "goldCupnum";
	public static int 			goldCupNum							= 0;

	///第一次进入游戏
	private static string		IS_FIRST_PLAY						= "isfirstplay";
	/// <summary>
	/// Defaults to 1, so isFirstPlay stays true until setIsFirstPlay(false) writes 0.
	/// </summary>
	private static int	 		firstPlaySwitch						= 1;
	public static bool	 		isFirstPlay							= true;

	///开场优惠
	private static string		IS_ON_SALE							= "isonsale";
	private static int	 		onsaleSwitch						= 1;
	public static bool	 		isOnSale							= true;

	private static string		START_SALE_TIME						= "startSaleTime";
	public static long			startSaleTime						= 0;

	//连胜奖励的开始时间
	private static string		START_REWARD_TIME					= "startrewardtime";
	public static long			startRewardTime						=  0;

	///在线游戏时间
	private static string		GAME_LENGTH							= "gamelength";
	public static int 			gameLength							= 0;

	///完成比赛次数
	private static string		COMPLETE_RACE_NUM					= "completeraceNum";
	public static int 			completeRaceNum						= 0;

	///是否创建自己的名字
	private static string		HAS_CREATE_NAME						= "hascreatename";
	private static int 			createNameSwitch					= 0;
	public static bool			hasCreateName						= false;

	///默认名字
	private static string		PLAYER_NAME							= "playername";
	public static string 		playerName							= "Player";

	///已购摩托车颜色数量
	private static string		BUY_MOTO_COLOR_NUM					= "buycolornum";
	public static int 			buyColorNum							= 0;

	/// <summary>
	/// Five color slots; every color accessor ignores a colorID outside 0–4.
	/// </summary>
	private static string[]		IS_MOTO_COLOR_BUY					= new string[5];
	private static int[]		motoColorBuySwitch					= new int[5];
	public static bool[]		isMotoColorBuy						= new bool[5];


	/// <summary>
	/// Per-motorcycle selected color. init first sets it from GlobalData.motoDefaultColorIndex, and
	/// readMotoColorIndex uses the same array as its default.
	/// </summary>
	private static string []	MOTO_COLOR_INDEX					= new string[10];
	public static int []		motoColorIndex						= new int[10];


	/// <summary>
	/// Indexed by levelID - 1. readIsLevelUnlock fills both the raw int and the bool.
	/// </summary>
	private static string[]		IS_LEVEL_UNLOCK						= new string[40];
	public static int[]			levelUnlockSwitch					= new int[40];
	public static bool[]		isLevelUnlock						= new bool[40];



	///比赛评级
	private static string []	LEVEL_RANK							= new string[40];
	/// <summary>
	/// Holds 7 for any level with no stored rank.
	/// </summary>
	public static int []		levelRank							= new int[40];

	private static string []	NEXT_ACHIEVEMENT_INDEX				= new string[AchievementData.achievementCount];
	/// <summary>
	/// Loaded with default 0 per achievement.
	/// </summary>
	public static int []		nextAchievementGetIndex				= new int[AchievementData.achievementCount];

	private static string []	CAN_GET_ACHIEVEMENT_INDEX			= new string[AchievementData.achievementCount];
	/// <summary>
	/// Unlike nextAchievementGetIndex, this array defaults to -1 when no value is stored.
	/// </summary>
	public static int []		canGetAchievementIndex				= new int[AchievementData.achievementCount];




	private static string		FIRST_DATE							= "firstdate";
	/// <summary>
	/// readFirstDate replaces this initializer and uses 0, not this value, when the key is absent.
	/// </summary>
	public static int 			firstDate							= 20160820;

	private static string		IS_SOUND_ON							= "issoundon";
	private static int	 		soundSwitch							= 1;
	public static bool	 		isSoundOn							= true;

	private static string		IS_MUSIC_ON							= "ismusicon";
	private static int	 		musicSwitch							= 1;
	public static bool	 		isMusicOn							= true;

	private static string		HAS_MOTO_NUM						= "hasmotonum";
	/// <summary>
	/// A default of 1 lines up with readIsMotoBuy, which treats motorcycle 0 as bought when nothing
	/// is stored.
	/// </summary>
	public static int 			hasMotoNum							= 1;

	private static string		IS_NOTIFICATION_ON					= "isnotification";
	private static int	 		notificationSwitch					= 1;
	public static bool	 		isNotificationOn					= true;

	private static string		RACE_GET_MONEY						= "raceGetmoney";		//参加比赛获得的钱
	public static int   		raceGetMoney						= 0;


	private static string		BEST_SPEED							= "bestspeed";
	public static int   		bestSpeed							= 0;


	private static string		BEST_SCORE								= "bestScore";
	public static int   		bestScore								= 0;




	//init
	public static void init() {

		//每辆摩托车出厂时是否已经升级（针对第一次进入游戏，默认摩托车不升级）
		for (int i = 0; i < 10; i++) {
			
			//是否已经升级
			IS_MOTO_UPGRADE[i] = "ismoto"+ i.ToString()+"upgrade";
			// The key strings must be assigned before any read method runs, because the reads
			// index these arrays directly. The reads come in later loops.
			isMotoUpgrade[i] 					= false;
			
			//开始升级时间
			START_UPGRADE_TIME[i] = "moto" + i.ToString() + "startUpgradeTime";
			startUpgradeTime[i]					= 0;

			//是否已经购买摩托车
			IS_MOTO_BUY[i]  					= "ismotobuy"+ i.ToString();

			//颜色
			MOTO_COLOR_INDEX[i]					= "motocolorindex" + i.ToString();
			// Sets the default color in memory first; readMotoColorIndex in the later loop
			// replaces it with a stored value if one exists.
			motoColorIndex[i]					= GlobalData.motoDefaultColorIndex[i];

			
		}

		//存储颜色的默认值
		for (int i = 0; i < 5; i++) {
			IS_MOTO_COLOR_BUY[i]				= "ismoto"+ i.ToString()+"colorbuy";
			motoColorBuySwitch[i] 				= 0;
			isMotoColorBuy[i] 					= false;
			// Loads the stored purchase state for color i after the fields are reset to false.
			readIsMotoColorBuy(i);

			// The argument is the default color of motorcycle i, not color i. For example, if
			// motoDefaultColorIndex[0] is 2, color 2 is marked bought on every start. Values
			// outside 0–4 are dropped by the setter's guard.
			setIsMotoColorBuy(GlobalData.motoDefaultColorIndex[i], true);
		}



		//每一关冠军的NAME和SCORE 读默认值
		for (int i = 0; i < 40; i++) {
			// The rank key uses i+1 while the unlock and score keys use i. For level index 0 the
			// keys are "levelrank1", "islevelunlock0" and "level0topScore0".
			LEVEL_RANK[i]					= "levelrank" + (i+1).ToString();
			IS_LEVEL_UNLOCK[i]					= "islevelunlock"+ i.ToString();

			for (int j = 0; j < 3; j++) {
				LEVEL_SCORE_AND_NAME[i,j] 		= "level"+ i.ToString()+"topScore" + j.ToString();
			}
		}

		//教程是否已经完成
		for (int i = 0; i < TurtorialManager.TurtorialCount; i++) {
			HAS_PASS_TUTORIAL[i]  					= "haspasstutorial"+ i.ToString();
			hasPassTutorialSwitch[i] 					= 0;
			hasPassTutorial[i] 						= false;
		}

		// Runs after all level keys exist. The read methods take 1-based level and rank ids and
		// subtract one internally.
		for (int i = 0; i < 40; i++) {
			
			readLevelRank(i+1);
			readIsLevelUnlock(i+1);

			for (int j = 1; j <= 3; j++) {
				readLevelTopNameAndScore(i+1,j);
			}
		}

		// Loads each motorcycle's upgrade flag, upgrade start time, purchase flag and color. The
		// level key is built inside the loop, just before readMotoLevel needs it, with level 1 as
		// the in-memory fallback.
		for (int i = 0; i < 10; i++) {
			readIsMotoUpgrade(i);
			readStartUpgradeTime(i);
			readIsMotoBuy(i);
			readMotoColorIndex(i);

			MOTO_LEVEL[i]						= "motolevel"+i.ToString();
			motoLevel[i] 						= 1;
			readMotoLevel(i);
			
		}

		// Keys and reads are interleaved per achievement, so each key exists before its read.
		for(int i = 0; i< AchievementData.achievementCount; i++){
			NEXT_ACHIEVEMENT_INDEX[i]			= "nextachievementget" + i.ToString();
			CAN_GET_ACHIEVEMENT_INDEX[i]	    = "cangetachievement" + i.ToString();
			
			readNextAchievementGetIndex(i);
			readCanGetAchievementIndex(i);
		}
		
		
		// These reads rely on the tutorial keys built in the earlier loop.
		for(int i = 0; i< TurtorialManager.TurtorialCount; i++){
			readHasPassTutorial(i);
		}
		
		// 是否购买了开场优惠
		readHasBuySale();
		
		///是否是第一次进入游戏
		readIsFirstPlay();
		
		readIsOnSale();
		readStartSaleTime();
		
		readIsGravity();

		readGoldCupNum();
		readBronzeCupNum();
		readSilverCupNum();

		//当前选择的摩托车
		readCurrentPlayerMotoID();
		readCurrentTrackID();
		
		readCurrentDate();
		

		readMoney();
		readGold();
		
		readIsSoundOn();
		readIsMusicOn();
		readIsNotificationOn();

		//评价
		readHasRate();
		
		//在线游戏的时间
		readGameLength();

		readCompleteRaceNum();

		readRaceGetMoney();

		readHasMotoNum();

		readBuyColorNum();
		
		readUpgradeNum();
		
		readBestSpeed();
		
		readHasShowMoreGame();

		readPlayerName();
		readHasCreateName();

		readHasGetDailyBonus();
		readHasLogSecondDayData();
		readHasSetFirstDate();

		readFirstDate();
		
		// 读取获得奖励的视频次数
		readRewardVideoCount();
		
		readBestScore();
		
		// Flushes the color purchase writes that the default-color loop staged with
		// setIsMotoColorBuy.
		saveData();
	}

	/// <summary>
	/// Plain int pattern used by most single values below: read returns the stored value or 0 and
	/// caches it, and set caches the value and stages the write without flushing.
	/// </summary>
	public static int readBestScore(){
		return bestScore = PlayerPrefs.GetInt(BEST_SCORE, 0);
	}
	
	public static void setBestScore(int temp){
		bestScore = temp;
		PlayerPrefs.SetInt(BEST_SCORE, bestScore);
	}
	
	public static int readRewardVideoCount(){
		return rewardVideoCount = PlayerPrefs.GetInt(REWARDVIDEO_COUNT, 0);
	}
	public static void setRewardVideoCount(int count){
		rewardVideoCount = count;
		PlayerPrefs.SetInt (REWARDVIDEO_COUNT, rewardVideoCount);
	}
	
	// 读取第一次进入游戏的时间
	public static int readFirstDate(){
		return firstDate = PlayerPrefs.GetInt(FIRST_DATE, 0);
	}
	public static void setFirstDate(int temp){
		firstDate = temp;
		PlayerPrefs.SetInt (FIRST_DATE, firstDate);
	}
	/// <summary>
	/// Bool pattern: the raw int is cached in the switch field, then compared with 1, so any stored
	/// value other than 1 reads as false.
	/// </summary>
	public static bool readHasSetFirstDate(){
		setFirstDateSwitch = PlayerPrefs.GetInt(HAS_SET_FIRST_DATE, 0);
		return hasSetFirstDate = setFirstDateSwitch == 1; 
	}
	public static void setHasSetFirstDate(bool temp){
		hasSetFirstDate = temp;
		PlayerPrefs.SetInt (HAS_SET_FIRST_DATE, hasSetFirstDate?1:0);
	}
	public static bool readHasLogSecondDayData(){
		logSecondDaySwitch = PlayerPrefs.GetInt(HAS_LOG_SECOND_DAY_DATA, 0);
		return hasLogSecondDayData = logSecondDaySwitch == 1; 
	}
	public static void setHasLogSecondDayData(bool temp){
		hasLogSecondDayData 	= temp;
		PlayerPrefs.SetInt (HAS_LOG_SECOND_DAY_DATA, hasLogSecondDayData?1:0);
	}

	public static bool readHasBuySale(){
		buySaleSwitch = PlayerPrefs.GetInt(HAS_BUY_SALE, 0);
		return hasBuySale = buySaleSwitch == 1; 
	}
	public static void setHasBuySale(bool temp){
		hasBuySale 	= temp;
		PlayerPrefs.SetInt (HAS_BUY_SALE, hasBuySale?1:0);
	}
	public static bool readHasGetDailyBonus(){
		getBonusSwitch = PlayerPrefs.GetInt(HAS_GET_TODAY_BONUS, 0);
		return hasGetDailyBonus = getBonusSwitch == 1; 
	}
	
	public static void setHasGetDailyBonus(bool temp){
		hasGetDailyBonus 	= temp;
		PlayerPrefs.SetInt (HAS_GET_TODAY_BONUS, hasGetDailyBonus?1:0);
	}
	
	public static bool readHasCreateName(){
		createNameSwitch = PlayerPrefs.GetInt(HAS_CREATE_NAME, 0);
		return hasCreateName = createNameSwitch == 1; 
	}
	public static void setHasCreateName(bool temp){
		hasCreateName 	= temp;
		PlayerPrefs.SetInt (HAS_CREATE_NAME, hasCreateName?1:0);
	}

	public static string readPlayerName(){

		// The default matches the field initializer, so an unset name reads as "Player".
		return playerName = PlayerPrefs.GetString(PLAYER_NAME, "Player");
	}
	
	public static void setPlayerName(string nameStr){
		playerName = nameStr;
		PlayerPrefs.SetString(PLAYER_NAME, playerName);
	}
	public static bool readHasShowMoreGame(){
		
		showMoreGameSwitch = PlayerPrefs.GetInt(HAS_SHOW_MORE_GAME, 0);
		
		return hasShowMoreGame = showMoreGameSwitch == 1; 
	}
	
	public static void setHasShowMoreGame(bool temp){
		hasShowMoreGame 	= temp;
		
		PlayerPrefs.SetInt (HAS_SHOW_MORE_GAME, hasShowMoreGame?1:0);
	}

	public static int readBestSpeed(){
		return bestSpeed = PlayerPrefs.GetInt(BEST_SPEED, 0);
	}
	
	public static void setBestSpeed(int speed){
		bestSpeed = speed;
		PlayerPrefs.SetInt(BEST_SPEED, speed);
	}
	public static int readUpgradeNum(){
		return upgradeNum = PlayerPrefs.GetInt(UPGRADE_NUM, 0);
	}
	public static void setUpgradeNum(int num){
		upgradeNum = num;
		PlayerPrefs.SetInt(UPGRADE_NUM, num);
	}
	//颜色购买过几个
	public static int readBuyColorNum(){
		
		return buyColorNum = PlayerPrefs.GetInt(BUY_MOTO_COLOR_NUM, 0);
	}
	
	///设置摩托车颜色购买数量
	public static void setBuyColorNum(int num){
		buyColorNum = num;
		PlayerPrefs.SetInt(BUY_MOTO_COLOR_NUM, num);
	}
	
	
	//已经拥有的摩托车数量
	public static int readHasMotoNum(){
		
		return hasMotoNum = PlayerPrefs.GetInt(HAS_MOTO_NUM, 1);
	}
	
	///设置摩托车数量
	public static void setHasMotoNum(int num){
		hasMotoNum = num;
		PlayerPrefs.SetInt(HAS_MOTO_NUM, num);
	}
	
	
	//比赛中获得的金钱
	public static int readRaceGetMoney(){
		return raceGetMoney = PlayerPrefs.GetInt(RACE_GET_MONEY, 0);
	}
	
	///设置比赛中获得的金钱
	public static void setRaceGetMoney(int num){
		raceGetMoney = num;
		PlayerPrefs.SetInt(RACE_GET_MONEY, num);
	}
	
	public static int readCompleteRaceNum(){
		return completeRaceNum = PlayerPrefs.GetInt(COMPLETE_RACE_NUM, 0);
	}
	
	public static void setCompleteRaceNum(int num){
		completeRaceNum = num;
		PlayerPrefs.SetInt(COMPLETE_RACE_NUM, num);
	}

	public static int readGameLength (){
		return gameLength = PlayerPrefs.GetInt(GAME_LENGTH, 0);
	}
	
	public static void setGameLength(int tempMinute){
		gameLength = tempMinute;
		PlayerPrefs.SetInt (GAME_LENGTH, gameLength);
	}
	public static bool readHasRate(){
		
		rateSwitch = PlayerPrefs.GetInt(HAS_RATE, 0);
		return hasRate = rateSwitch == 1; 
	}
	
	public static void setHasRate(bool temp){
		hasRate 	= temp;
		
		PlayerPrefs.SetInt (HAS_RATE, hasRate?1:0);
	}
	
	
	
	///是否完成教程
	public static bool readHasPassTutorial(int tutorialID){
		hasPassTutorialSwitch[tutorialID] = PlayerPrefs.GetInt(HAS_PASS_TUTORIAL[tutorialID], 0);
		return hasPassTutorial[tutorialID] = hasPassTutorialSwitch[tutorialID] == 1; 
	}
	
	public static void setHasPassTutorial(int tutorialID, bool temp){
		hasPassTutorial[tutorialID] 	= temp;
		
		PlayerPrefs.SetInt (HAS_PASS_TUTORIAL[tutorialID], temp?1:0);
	}
	
	/// <summary>
	/// Both ids are 1-based. For example, levelID 3 and rankID 1 read cell [2,0] under key
	/// "level2topScore0". Out-of-range ids return null without touching the array.
	/// </summary>
	public static string readLevelTopNameAndScore(int levelID, int rankID){
		
		if (levelID < 1 || levelID > 40) {
			return null;
		}
		
		if(rankID <1 || rankID > 3){
			return null;
		}
		// The literal is returned and cached when this level and rank has no stored string.
		return levelTop3ScoreAndName[levelID-1,rankID-1] = PlayerPrefs.GetString(LEVEL_SCORE_AND_NAME[levelID-1, rankID-1], "d,N/A,N/A");
	}
	
	/// <summary>
	/// Silently ignores out-of-range ids, so nothing is cached or stored for them.
	/// </summary>
	public static void setLevelTopNameAndScore(int levelID, int rankID, string temp){
		if (levelID < 1 || levelID > 40) {
			return ;
		}
		
		if(rankID <1 || rankID > 3){
			return ;
		}
		
		levelTop3ScoreAndName[levelID-1,rankID-1] = temp;
		
		PlayerPrefs.SetString(LEVEL_SCORE_AND_NAME[levelID-1,rankID-1], levelTop3ScoreAndName[levelID-1, rankID-1]);
	}
	
	///通知
	public static bool readIsNotificationOn(){
		notificationSwitch = PlayerPrefs.GetInt(IS_NOTIFICATION_ON, 1);
		return isNotificationOn = notificationSwitch == 1; 
	}
	
	public static void setIsNotificationOn(bool temp){
		isNotificationOn 	= temp;
		PlayerPrefs.SetInt (IS_NOTIFICATION_ON, temp?1:0);
	}
	
	
	public static bool readIsMusicOn(){
		///性能较差的设备默认关音乐
		musicSwitch = PlayerPrefs.GetInt(IS_MUSIC_ON, GlobalData.isGoodDevice? 1:0 );
		return isMusicOn = musicSwitch == 1; 
	}
	
	public static void setIsMusicOn(bool temp){
		isMusicOn 	= temp;
		PlayerPrefs.SetInt (IS_MUSIC_ON, temp?1:0);
	}
	
	
	public static bool readIsSoundOn(){
		soundSwitch = PlayerPrefs.GetInt(IS_SOUND_ON, 1);
		return isSoundOn = soundSwitch == 1; 
	}
	
	public static void setIsSoundOn(bool temp){
		isSoundOn 	= temp;
		PlayerPrefs.SetInt (IS_SOUND_ON, temp?1:0);
	}
	
	
	///读设置已经获得成就的总和
	public static int readNextAchievementGetIndex(int achievementID){
		// achievementID has no range check, so a value outside 0 to achievementCount - 1 throws
		// IndexOutOfRangeException.
		return nextAchievementGetIndex[achievementID] = PlayerPrefs.GetInt(NEXT_ACHIEVEMENT_INDEX[achievementID], 0);
	}
	
	public static void setNextAchievementGetIndex(int achievementID, int nextIndex){
		nextAchievementGetIndex[achievementID] = nextIndex;
		PlayerPrefs.SetInt(NEXT_ACHIEVEMENT_INDEX[achievementID], nextIndex);
	}
	
	public static int readCanGetAchievementIndex(int achievementID){
		return canGetAchievementIndex[achievementID] = PlayerPrefs.GetInt(CAN_GET_ACHIEVEMENT_INDEX[achievementID], -1);
	}
	
	public static void setCanGetAchievementIndex(int achievementID, int canGetIndex){
		canGetAchievementIndex[achievementID] = canGetIndex;
		PlayerPrefs.SetInt(CAN_GET_ACHIEVEMENT_INDEX[achievementID], canGetIndex);
	}	
	
	public static bool readIsMotoBuy(int motoID){
		// Motorcycle 0 defaults to bought and all others to not bought. motoID has no guard, so it
		// must be 0–9.
		motoBuySwitch[motoID] = PlayerPrefs.GetInt(IS_MOTO_BUY[motoID], motoID==0? 1:0);
		return isMotoBuy[motoID] = motoBuySwitch[motoID] == 1; 
	}
	
	public static void setIsMotoBuy(int motoID, bool temp){
		isMotoBuy[motoID] = temp;
		
		PlayerPrefs.SetInt (IS_MOTO_BUY[motoID], isMotoBuy[motoID]? 1:0);
	}
	
	public static bool readIsLevelUnlock(int levelID){
		if (levelID < 1 || levelID > 40) {
			return false;
		}
		// Level 1 defaults to unlocked and every other level to locked.
		levelUnlockSwitch[levelID -1] = PlayerPrefs.GetInt(IS_LEVEL_UNLOCK[levelID -1], levelID==1? 1:0);
		return isLevelUnlock[levelID -1] = levelUnlockSwitch[levelID -1] == 1; 
	}
	
	public static void setIsLevelUnlock(int levelID, bool temp){
		if (levelID < 1 || levelID > 40) {
			return ;
		}
		isLevelUnlock[levelID -1] = temp;
		PlayerPrefs.SetInt (IS_LEVEL_UNLOCK[levelID -1], temp? 1:0);
	}

	
	public static int readLevelRank(int levelID){
		if (levelID < 1 || levelID > 40) {
			// An out-of-range levelID returns the same 7 used as the stored default, without
			// writing levelRank.
			return 7;
		}
		
		return levelRank[levelID-1] = PlayerPrefs.GetInt(LEVEL_RANK[levelID -1],7);
	}
	
	public static void setLevelRank(int levelID, int rank){
		if (levelID < 1 || levelID > 40) {
			return ;
		}
		levelRank[levelID-1]= rank;
		PlayerPrefs.SetInt(LEVEL_RANK[levelID -1], levelRank[levelID-1]);
	}
	
	///得到moto的颜色号
	public static int readMotoColorIndex(int motoID){
		// An out-of-range motoID returns 0 and leaves the array unchanged.
		if (motoID < 0 || motoID >= 10) {
			return 0;
		}
		return motoColorIndex[motoID] = PlayerPrefs.GetInt(MOTO_COLOR_INDEX[motoID], GlobalData.motoDefaultColorIndex[motoID]);
	}
	
	
	///设置得到moto的颜色号
	public static void setMotoColorIndex(int motoID, int colorID){
		if (motoID < 0 || motoID >= 10) {
			return ;
		}
		// A colorID outside the five color slots is rejected, so motoColorIndex keeps its previous
		// value.
		if(colorID < 0 || colorID >= 5){
			return;
		}
		
		motoColorIndex[motoID] = colorID;
		PlayerPrefs.SetInt(MOTO_COLOR_INDEX[motoID], motoColorIndex[motoID]);
	}
	public static bool readIsMotoColorBuy(int colorID){
		if(colorID < 0 || colorID >= 5){
			return false;
		}
		motoColorBuySwitch[colorID] = PlayerPrefs.GetInt(IS_MOTO_COLOR_BUY[colorID], 0);
		return isMotoColorBuy[colorID] = motoColorBuySwitch[colorID] == 1; 
	}
	
	public static void setIsMotoColorBuy(int colorID, bool temp){
		if(colorID < 0 || colorID >= 5){
			return ;
		}

		isMotoColorBuy[colorID] = temp;

		PlayerPrefs.SetInt (IS_MOTO_COLOR_BUY[colorID], isMotoColorBuy[colorID]? 1:0);
	}
	
	///是否第一次进入游戏
	public static bool readIsFirstPlay(){
		firstPlaySwitch = PlayerPrefs.GetInt(IS_FIRST_PLAY, 1);
		return isFirstPlay = firstPlaySwitch == 1;
	}
	
	///设置是否第一次进入游戏
	public static void setIsFirstPlay(bool temp){
		isFirstPlay = temp;
		PlayerPrefs.SetInt (IS_FIRST_PLAY, isFirstPlay?1:0);
	}
	
	///是否开场优惠
	public static bool readIsOnSale(){
		
		onsaleSwitch = PlayerPrefs.GetInt(IS_ON_SALE, 1);
		return isOnSale = onsaleSwitch == 1;
	}
	
	///设置是否开场优惠
	public static void setIsOnSale(bool temp){
		isOnSale = temp;
		PlayerPrefs.SetInt (IS_ON_SALE, isOnSale?1:0);
	}
	
	public static long readStartSaleTime(){
		// The value is stored as a decimal string. A stored string that is not a valid long makes
		// long.Parse throw FormatException.
		return startSaleTime = long.Parse(PlayerPrefs.GetString(START_SALE_TIME, "0"));
	}
	
	public static void setStartSaleTime(long temp){
		startSaleTime = temp;
		PlayerPrefs.SetString(START_SALE_TIME, startSaleTime.ToString());
	}

	public static long readStartUpgradeTime(int motoID){
		// Same string round-trip as readStartSaleTime, with no motoID guard.
		return startUpgradeTime[motoID] = long.Parse(PlayerPrefs.GetString(START_UPGRADE_TIME[motoID], "0"));
	}
	public static void setStartUpgradeTime(int motoID, long temp){
		startUpgradeTime[motoID] = temp;
		PlayerPrefs.SetString(START_UPGRADE_TIME[motoID], startUpgradeTime[motoID].ToString());
	}
	
	///是否重力控制
	public static bool readIsGravity(){
		gravitySwitch = PlayerPrefs.GetInt(IS_GRAVITY, 1);
		return isGravityControl = gravitySwitch == 1; 
	}
	
	public static void setGravity(bool temp){
		isGravityControl 	= temp;
		PlayerPrefs.SetInt (IS_GRAVITY, isGravityControl?1:0);
	}
	
	///铜杯数
	public static int readBronzeCupNum(){
		return bronzeCupNum = PlayerPrefs.GetInt(BRONZE_CUP_NUM, 0);
	}
	
	public static void setBronzeCupNum(int num){
		bronzeCupNum = num;
		PlayerPrefs.SetInt(BRONZE_CUP_NUM, bronzeCupNum);
	}
	
	///银杯数
	public static int readSilverCupNum(){
		return silverCupNum = PlayerPrefs.GetInt(SILVER_CUP_NUM, 0);
	}
	
	public static void setSilverCupNum(int num){
		silverCupNum = num;
		PlayerPrefs.SetInt(SILVER_CUP_NUM, silverCupNum);
	}
	
	
	///金杯数
	public static int readGoldCupNum(){
		// The fallback is the field's current value, which is 0 from the initializer unless
		// something set it before init.
		return goldCupNum = PlayerPrefs.GetInt(GOLD_CUP_NUM, goldCupNum);
	}
	
	public static void setGoldCupNum(int num){
		goldCupNum = num;
		PlayerPrefs.SetInt(GOLD_CUP_NUM, goldCupNum);
	}

	///读取money
	public static int readMoney(){
		// Platform takes priority. A negative result is the signal to read the PlayerPrefs copy
		// instead, with 111111111 as the default when that key is absent too.
		currentMoney = Platform.readMoney();
		
		
		if(currentMoney < 0) currentMoney = PlayerPrefs.GetInt(MONEY, 111111111);
		return currentMoney;
	}

	///设置money
	public static void setMoney(int money){
		currentMoney = money;

		// The PlayerPrefs MONEY key is written only when Platform.saveMoney returns false. When
		// Platform accepts the value, the PlayerPrefs copy is left as it was.
		if ( !Platform.saveMoney (currentMoney)) {
			PlayerPrefs.SetInt(MONEY, currentMoney);
		}
	}

	///读取gold
	public static int readGold(){
		currentGold = Platform.readCoins();
		
		// Same fallback as readMoney, using Platform.readCoins and the GOLD key.
		if(currentGold < 0) currentGold = PlayerPrefs.GetInt(GOLD, 111111111);
		return currentGold;
	}

	///设置gold
	public static void setGold(int gold){
		currentGold = gold;
		
		// The GOLD key is written only when Platform.saveCoins reports failure.
		if( !Platform.saveCoins( currentGold) ){
			PlayerPrefs.SetInt(GOLD, currentGold);
		}
	}

	///得到摩托车是否已经升级
	public static bool readIsMotoUpgrade(int motoID){
		if (motoID < 0 || motoID >= 10) {
			return false;
		}
		motoUpgradeSwitch[motoID] = PlayerPrefs.GetInt(IS_MOTO_UPGRADE[motoID], 0);
		return isMotoUpgrade[motoID] = motoUpgradeSwitch[motoID] == 1; 
	}

	///设置摩托车是否已经升级
	public static void setIsMotoUpgrade(int motoID, bool temp){
		if (motoID < 0 || motoID >= 10) {
			return ;
		}
		isMotoUpgrade[motoID] = temp;

		PlayerPrefs.SetInt (IS_MOTO_UPGRADE[motoID], isMotoUpgrade[motoID]?1:0);
	}

	///读当前摩托车ID
	public static int readCurrentPlayerMotoID(){
		// No range check here; only the setter limits the id to 0–9.
		return currentPlayerMoto = PlayerPrefs.GetInt(CURRENT_PLAYERMOTO, 0);
	}

	///设置当前摩托车ID
	public static void setCurrentPlayerMotoID(int id){
		if (id < 0 || id >= 10) {
			return;
		}
		currentPlayerMoto = id;
		PlayerPrefs.SetInt(CURRENT_PLAYERMOTO, currentPlayerMoto);
	}
	
	///读当前track ID
	public static int readCurrentTrackID(){
		return currentTrack = PlayerPrefs.GetInt(CURRENT_TRACK, 0);
	}
	
	///设置当前track ID
	public static void setCurrentTrackID(int id){
		// This bound is 0–8, one less than the motorcycle setter's bound.
		if (id < 0 || id >= 9) {
			return;
		}
		currentTrack = id;
		PlayerPrefs.SetInt(CURRENT_TRACK, currentTrack);
	}
	
	///读当车等级 ID
	public static int readMotoLevel(int motoID){
		// No motoID guard; the default stored level is 1.
		return motoLevel[motoID] = PlayerPrefs.GetInt(MOTO_LEVEL[motoID],1);
	}

	///设置当车等级 ID
	public static void setMotoLevel(int motoID, int level){
		motoLevel[motoID] = level;

		PlayerPrefs.SetInt(MOTO_LEVEL[motoID], motoLevel[motoID]);
	}

	///读取上次进入游戏的时间
	public static int readCurrentDate(){
		// The default here differs from the field initializer and applies whenever the key is
		// absent.
		return currentDate = PlayerPrefs.GetInt(CURRENT_DATE, 20141210);
	}

	///设置这次进入游戏的时间
	public static void setCurrentDate(int date){
		currentDate = date;

		PlayerPrefs.SetInt(CURRENT_DATE, currentDate);
	}

	/// <summary>
	/// Flushes every pending PlayerPrefs write without re-setting any values.
	/// </summary>
	public static void saveData() {
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes every cached field back through its setter, then flushes once. Because setters apply
	/// their guards, an out-of-range cached value, such as currentTrack 9, is skipped and the
	/// previously stored value remains.
	/// </summary>
	public static void saveAllData() {
		
		setBestScore(bestScore);
		
		setHasBuySale(hasBuySale);
		
		setFirstDate(firstDate);
		setHasSetFirstDate(hasSetFirstDate);
		setHasLogSecondDayData(hasLogSecondDayData);
		setHasGetDailyBonus(hasGetDailyBonus);
		setHasCreateName(hasCreateName);
		setPlayerName(playerName);
		setHasShowMoreGame(hasShowMoreGame);
		
		setBestSpeed(bestSpeed);
		
		setUpgradeNum(upgradeNum);
		
		setBuyColorNum(buyColorNum);
		setHasMotoNum(hasMotoNum);
		
		setRaceGetMoney(raceGetMoney);
		
		setCompleteRaceNum(completeRaceNum);
		setGameLength(gameLength);
		
		setHasRate(hasRate);
		
		setIsNotificationOn(isNotificationOn);
		setIsMusicOn(isMusicOn);
		setIsSoundOn(isSoundOn);
		
		setIsFirstPlay(isFirstPlay);
		
		setIsOnSale(isOnSale);
		setStartSaleTime(startSaleTime);
		
		setBronzeCupNum(bronzeCupNum);
		setSilverCupNum(silverCupNum);
		setGoldCupNum(goldCupNum);
		
		
		// These calls go through Platform again, so the PlayerPrefs copies are written only if
		// Platform fails.
		setMoney(currentMoney);
		setGold(currentGold);
		
		setGravity(isGravityControl);
		
		setCurrentPlayerMotoID(currentPlayerMoto);
		
		
		setCurrentTrackID(currentTrack);
		setCurrentDate(currentDate);
		
		setRewardVideoCount(rewardVideoCount);
		
		for (int i = 0; i < 10; i++) {
			setIsMotoUpgrade(i, isMotoUpgrade[i]);

			setStartUpgradeTime(i, startUpgradeTime[i]);

			setMotoLevel(i, motoLevel[i]);

			setIsMotoBuy(i, isMotoBuy[i]);
			
			// A colorID outside 0–4 is dropped here by the setter's guard.
			setMotoColorIndex(i, motoColorIndex[i]);
			
		}

		for (int i = 0; i < 5; i++) {
			setIsMotoColorBuy(i, isMotoColorBuy[i]);
		}

		for (int i = 0; i < TurtorialManager.TurtorialCount; i++) {
			setHasPassTutorial(i, hasPassTutorial[i]);
		}
		// Converts zero-based array positions to the 1-based ids the level setters expect.
		for (int i = 0; i < 40; i++) {
			setLevelRank(i+1, levelRank[i]);
			setIsLevelUnlock(i+1, isLevelUnlock[i]);
		}
		
		for(int i = 0; i < AchievementData.achievementCount; i++){
			setNextAchievementGetIndex(i, nextAchievementGetIndex[i]);
			setCanGetAchievementIndex(i, canGetAchievementIndex[i]);
		}
		
		// A single flush commits all the writes staged above.
		PlayerPrefs.Save();
	}
}
