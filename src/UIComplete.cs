/*
 * Runs the end-of-race results screen. show() first attaches the screen to the in-play UI and
 * estimates finish times for unfinished top-three riders. It then fills in the player's rank, cup
 * or lose icon, the top-three table and the track labels. For Normal-type races it also records
 * cups, best rank, level unlocks, money, achievement tiers and the per-level top-three board in
 * GameData; play time and the completed-race count are recorded for every race. The Retry and Next
 * Race buttons are disabled while two delayed calls run a roughly one-second count-up of reward,
 * time and distance in Update, after which completeChangeNumValue writes the exact values.
 */
using UnityEngine;

public class UIComplete : MonoBehaviour {
	
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the open results screen and is null
    /// once that screen is destroyed.
    /// </summary>
    public static UIComplete instance = null;
    
    /// <summary>
    /// These three arrays form the rows of the top-three table and are indexed by finishing rank
    /// minus one, so rank 1 fills index 0.
    /// </summary>
    public UILabel[] rankPlayerName = new UILabel[3];
    public UILabel[] rankPlayerScrore = new UILabel[3];
    public UITexture[] rankPlayerFlag = new UITexture[3];
    
    /// <summary>
    /// calculateScore divides an unfinished rider's remaining path length by this value to get
    /// extra seconds; zero would turn that into an infinite time.
    /// </summary>
    public float aiGetTerminalSpeed = 30f;
    
    public UIButton btRetry = null;
    public UIButton btNextRace = null;
    
    public UILabel currentPlayerRank = null;
    public GameObject cup = null;
    public GameObject goldCup = null;
    public GameObject silverCup = null;
    public GameObject bronzeCup = null;
    public GameObject loseIcon = null;
    
    public UILabel moneyValue = null;
    public UILabel goldValue = null;
    
    public UILabel distanceValue = null;
    public UILabel timeValue = null;
    
    public UILabel rewardMoney = null;
    
    public GameObject rewardMoneyObj = null;
    
    public UILabel trackName = null;
    public UILabel playMethod = null;
    
    /// <summary>
    /// Applied to the win particle after it is parented to this screen, so both values are relative
    /// to it.
    /// </summary>
    public Vector3 successParticleLocalPos = new Vector3();
    public Vector3 successParticleLocalAngle = new Vector3();
    
    /// <summary>
    /// Indexed directly by GlobalData.currentTrackID, so valid track IDs run from 0 to 8.
    /// </summary>
    string[] trackNameStr = new string[9]{
        "Mountain","Holland","Argentina","Indiana","Brazil 01",
        "Brazil 02","Japan","Malaysia","Italy"
    };
    
    /// <summary>
    /// Filled per rank by showTop3. Only one of the two arrays is written in a race, depending on
    /// the play method.
    /// </summary>
    private float[] top3Time = new float[3];
    private float[] top3Dis = new float[3];
    
    /// <summary>
    /// Set by startChangeNumValue and never cleared here, so Update keeps running the count-up;
    /// once the counters reach their targets the clamps hold them at the final values.
    /// </summary>
    private bool isChangeNumValue = false;
    
    /// <summary>
    /// Counters shown during the count-up; they start at zero and climb toward the reward and the
    /// player's own distance and time.
    /// </summary>
    private int tempMoney = 0;
    private float tempDis = 0f;
    private float tempTime = 0f;
    
    /// <summary>
    /// Computed in showPlayerScore; in a quick race that block is skipped and this keeps its
    /// initial zero.
    /// </summary>
    private int wantedRewardMoney = 0;
    
	
	void Awake () {
        instance = this;
        // Assigning onClick replaces any handler already on the button rather than adding one.
        UIEventListener.Get(btRetry.gameObject).onClick = retry;
        UIEventListener.Get(btNextRace.gameObject).onClick = nextRace;
	}
    
    void OnDestroy () {
        instance = null;
    }
    
    //Retry button handler
    void retry (GameObject obj) {
        AudioController.instance.play(AudioType.Button_Press);
        // Leaves without GameData.saveAllData, unlike nextRace; the results written in show were
        // already saved through GameData.saveData.
        GameController.instance.setState(GameState.SelectMoto);
    }
    
    //NextRace button handler
    void nextRace (GameObject obj) {
        AudioController.instance.play(AudioType.Button_Press);
        GameData.saveAllData();
        // Quick races go back to a quick start; every other race type goes to the career screen.
        if (GlobalData.currentRaceType == RaceType.QuickRace) {
            GameController.instance.setState(GameState.QuickStart);
            return;
        }
        GameController.instance.setState(GameState.CareerUI);
    }
    
    /// <summary>
    /// Adds the whole minutes since GameController.startTime to the stored total; integer division
    /// drops the rest, so 125 s adds 2 and 59 s adds 0.
    /// </summary>
    void countGameLength () {
        float tempTimeLength = Time.realtimeSinceStartup - GameController.startTime;
        int tempRealTimeLength = (int)(tempTimeLength / 60);
        GameData.gameLength += tempRealTimeLength;
        GameData.setGameLength(GameData.gameLength);
        //set canReceive achievement
        if (GameData.gameLength >= 100) {
            GameData.canGetAchievementIndex[2] = 3;
        } else if (GameData.gameLength >= 60) {
            GameData.canGetAchievementIndex[2] = 2;
        } else if (GameData.gameLength >= 30) {
            GameData.canGetAchievementIndex[2] = 1;
        } else if (GameData.gameLength >= 10) {
            GameData.canGetAchievementIndex[2] = 0;
        }
        // The chain above picks the highest tier met: 10+ gives 0, 30+ gives 1, 60+ gives 2, 100+
        // gives 3. Below 10 the stored tier is left as it was but still written back.
        GameData.setCanGetAchievementIndex(2, GameData.canGetAchievementIndex[2]);
        GameData.saveData();
    }
    
    /// <summary>
    /// Counts this finish whatever its result.
    /// </summary>
    void countCompleteRaceNum () {
        GameData.completeRaceNum ++;
        GameData.setCompleteRaceNum(GameData.completeRaceNum);
        //set canReceive achievement
        if (GameData.completeRaceNum >= 100) {
            GameData.canGetAchievementIndex[3] = 4;
        } else if (GameData.completeRaceNum >= 50) {
            GameData.canGetAchievementIndex[3] = 3;
        } else if (GameData.completeRaceNum >= 20) {
            GameData.canGetAchievementIndex[3] = 2;
        } else if (GameData.completeRaceNum >= 10) {
            GameData.canGetAchievementIndex[3] = 1;
        } else if (GameData.completeRaceNum >= 3) {
            GameData.canGetAchievementIndex[3] = 0;
        }
        // Tiers at 3, 10, 20, 50 and 100 races give indices 0 to 4; the checks run from the top
        // down, so the highest threshold met wins.
        GameData.setCanGetAchievementIndex(3, GameData.canGetAchievementIndex[3]);
        GameData.saveData();
    }
    
    void startChangeNumValue() {
        isChangeNumValue = true;
        // The count-up runs for one second before completeChangeNumValue replaces the animated
        // values with the exact ones.
        Invoke("completeChangeNumValue", 1f);
    }
    
    void Update() {
        if (isChangeNumValue) {
            // Each frame adds deltaTime times the target, so the counter reaches it in about one
            // second; with 3000 and a 0.02 s frame it rises 60 per frame. The cast truncates, so
            // 40 at 0.02 s adds 0.8, which becomes 0, and the label stays at 0 until the final
            // write.
            tempMoney += (int)(Time.deltaTime * wantedRewardMoney);
            if (tempMoney > wantedRewardMoney) {
                tempMoney = wantedRewardMoney;
            }
            rewardMoney.text = tempMoney.ToString();
            // tempTime
            tempTime += Time.deltaTime * GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
            // The player's time ramps the same way and is clamped, so the last frame's step cannot
            // overshoot the real value.
            if (tempTime > GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime) {
                tempTime = GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
            }
            // Splits seconds into hh:mm:ss. For example, 3725.4 s gives 01:02:05.
            int tempHour = (int)(tempTime / 3600);
            int tempHourRest = (int)(tempTime - tempHour * 3600);
            int tempMinute = tempHourRest / 60;
            int tempSecond = tempHourRest % 60;
            timeValue.text = tempHour.ToString("00") + ":" + tempMinute.ToString("00") + ":" + tempSecond.ToString("00");
            // tempDis
            tempDis += Time.deltaTime * GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance;
            // The distance ramps and clamps like the time, then prints rounded to whole meters.
            if (tempDis > GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance) {
                tempDis = GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance;
            }
            distanceValue.text = tempDis.ToString("0") + "m";
        }
    }
    
    void completeChangeNumValue () {
        // Writes the exact values, because the truncated per-frame steps in Update can leave the
        // labels short when the second ends.
        rewardMoney.text = wantedRewardMoney.ToString();
        distanceValue.text = GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance.ToString("0") + "m";
        float tempTimeValue = GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
        int tempHour = (int)(tempTimeValue / 3600);
        int tempHourRest = (int)(tempTimeValue - tempHour * 3600);
        int tempMinute = tempHourRest / 60;
        int tempSecond = tempHourRest % 60;
        timeValue.text = tempHour.ToString("00") + ":" + tempMinute.ToString("00") + ":" + tempSecond.ToString("00");
        // Buttons come back on here only when GameData.hasRate is true; otherwise this class
        // leaves them disabled.
        if (GameData.hasRate) {
            enableControl();
        }
    }
    
    /// <summary>
    /// The order matters. calculateScore must run before showTop3 and the count-up because it
    /// changes hasPassedTime. showPublicTitle follows showPlayerScore so the money label already
    /// includes this race's reward. The count-up starts 0.5 s after show and its exact values land
    /// about 1.5 s after.
    /// </summary>
    public void show () {
        // Reparenting comes before normaliseScale, so the scales reset there are relative to the
        // in-play UI root.
        transform.parent = UIControlInPlay.instance.transform;
        //normalise scale
        normaliseScale();
        //calculate score
        calculateScore();
        //show player score
        showPlayerScore();
        //show top3
        showTop3();
        //show public title
        showPublicTitle();
        //show track and playMethod
        showTrackAndMethod();
        
        //count game length
        countGameLength();
        //count complete race number
        countCompleteRaceNum();
        
        //show small banner
        Platform.showFeatureView();
        //show interstitial
        GameController.endCount++;
        // endCount is incremented and then checked against 1, so when hasRate is true the
        // full-screen ad is requested on every results screen and the counter returns to zero.
        if (GameData.hasRate) {
            if (GameController.endCount >= 1) {
                GameController.endCount = 0;
                Platform.showFullScreenSmall();
            }
        } else {
            disableControl();
            GameController.instance.showRate();
        }
        // Buttons stay disabled until completeChangeNumValue re-enables them.
        disableControl();
        //start counting up the result values
        Invoke("startChangeNumValue", 0.5f);
    }
    
    void showTrackAndMethod() {
        // The play method label is the enum member's name.
        trackName.text = trackNameStr[GlobalData.currentTrackID];
        playMethod.text = GlobalData.currentPlayMethod.ToString();
    }
    
    void loadParticle() {
        // On devices not flagged as good, no particle is created; the cup still shows.
        if (!GlobalData.isGoodDevice) {
            return;
        }
        // The prefab is loaded from Resources on every call, and the cast gives null if the loaded
        // asset is not a GameObject.
        GameObject tempObj = GameObject.Instantiate(Resources.Load("gameResources/Particle_win")) as GameObject;
        // The scale is set after reparenting, so the effect takes the screen's own scale.
        tempObj.transform.parent = transform;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = successParticleLocalPos;
        tempObj.transform.localEulerAngles = successParticleLocalAngle;
    }
    
    /// <summary>
    /// Chooses the rank text and icon. For Normal-type races it also updates cups, best rank,
    /// unlocks, money and the money achievement, then saves.
    /// </summary>
    void showPlayerScore () {
        // Deactivating recursively hides all three cup children. Below, the parent is reactivated
        // and only the cup earned is turned back on.
        cup.SetActiveRecursively(false);
        loseIcon.SetActiveRecursively(false);
        // Ranks are used as 1-based indexes, so the rank string for rank 1 sits at index 0.
        currentPlayerRank.text = GlobalData.rankString[GameController.instance.getMotoRank(GameController.instance.playerLoadID) - 1];
        if (GlobalData.currentRaceType == RaceType.Normal) {
            if (!GameController.instance.isFailed) {
                //get reward money if race is success
                if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 3) {
                    //bronzeCup
                    loadParticle();
                    cup.gameObject.SetActive(true);
                    bronzeCup.SetActiveRecursively(true);
                    // Cup counters rise only when the stored best rank for this level is worse
                    // than the cup won. With a stored best of 4, rank 3 counts a bronze; with a
                    // stored best of 2 it does not. This reads levelRank before the best-rank
                    // update below overwrites it.
                    if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 3) {
                        GameData.bronzeCupNum ++;
                        GameData.setBronzeCupNum(GameData.bronzeCupNum);
                    }
                } else if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 2) {
                    //silverCup
                    loadParticle();
                    cup.gameObject.SetActive(true);
                    silverCup.SetActiveRecursively(true);
                    if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 2) {
                        GameData.silverCupNum ++;
                        GameData.setSilverCupNum(GameData.silverCupNum);
                    }
                } else if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 1) {
                    //goldCup
                    loadParticle();
                    cup.gameObject.SetActive(true);
                    goldCup.SetActiveRecursively(true);
                    if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 1) {
                        GameData.goldCupNum ++;
                        GameData.setGoldCupNum(GameData.goldCupNum);
                    }
                } else {
                    loseIcon.SetActiveRecursively(true);
                }
            } else {
                loseIcon.SetActiveRecursively(true);
                // In knockout, a failed race that still ends in the top three earns the cup,
                // without the particle effect.
                if (GlobalData.currentPlayMethod == PlayMethod.KnockOut && GameController.instance.getMotoRank(GameController.instance.playerLoadID) <= 3) {
                    loseIcon.SetActiveRecursively(false);
                    if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 3) {
                        //bronzeCup
                        cup.gameObject.SetActive(true);
                        bronzeCup.SetActiveRecursively(true);
                        if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 3) {
                            GameData.bronzeCupNum ++;
                            GameData.setBronzeCupNum(GameData.bronzeCupNum);
                        }
                    } else if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 2) {
                        //silverCup
                        cup.gameObject.SetActive(true);
                        silverCup.SetActiveRecursively(true);
                        if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 2) {
                            GameData.silverCupNum ++;
                            GameData.setSilverCupNum(GameData.silverCupNum);
                        }
                    } else if (GameController.instance.getMotoRank(GameController.instance.playerLoadID) == 1) {
                        //goldCup
                        cup.gameObject.SetActive(true);
                        goldCup.SetActiveRecursively(true);
                        if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > 1) {
                            GameData.goldCupNum ++;
                            GameData.setGoldCupNum(GameData.goldCupNum);
                        }
                    }
                }
            }
            
            //record best score
            if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] > GameController.instance.getMotoRank(GameController.instance.playerLoadID)) {
                // levelRank keeps the lowest rank number reached; the array is 0-based while
                // setLevelRank takes the 1-based level ID.
                GameData.levelRank[GlobalData.currentLevel.levelID - 1] = GameController.instance.getMotoRank(GameController.instance.playerLoadID);
                GameData.setLevelRank(GlobalData.currentLevel.levelID , GameData.levelRank[GlobalData.currentLevel.levelID - 1]);
            }
            //record unlock the next level
            if (!GameController.instance.isFailed) {
                // Unlocks the next level up to level 40. It reads the stored best rank, so a level
                // once cleared in the top three keeps meeting the test. isLevelUnlock[levelID] is
                // the next level in 0-based terms, and setIsLevelUnlock takes its 1-based ID
                // levelID + 1.
                if (GameData.levelRank[GlobalData.currentLevel.levelID - 1] <= 3 && GlobalData.currentLevel.levelID < 40) {  //success
                    // unlockNextLevelSuccess is raised only when the next level was still locked.
                    if (!GameData.isLevelUnlock[GlobalData.currentLevel.levelID ]) {
                        GlobalData.unlockNextLevelSuccess = true;
                    }
                    GameData.isLevelUnlock[GlobalData.currentLevel.levelID ] = true;
                    GameData.setIsLevelUnlock(GlobalData.currentLevel.levelID + 1, true);
                }
            } else if (GlobalData.currentPlayMethod == PlayMethod.KnockOut && GameData.levelRank[GlobalData.currentLevel.levelID - 1] <= 3 && GlobalData.currentLevel.levelID < 40) {
                // A failed knockout with a top-three best rank unlocks the next level the same
                // way.
                if (!GameData.isLevelUnlock[GlobalData.currentLevel.levelID ]) {
                    GlobalData.unlockNextLevelSuccess = true;
                }
                GameData.isLevelUnlock[GlobalData.currentLevel.levelID ] = true;
                GameData.setIsLevelUnlock(GlobalData.currentLevel.levelID + 1, true);
            }
            
            // The reward is the level reward times the ratio for this rank: a level reward of 1000
            // at a ratio of 0.5 gives 500. It is computed and paid whether or not the race was
            // failed.
            wantedRewardMoney = (int)(GlobalData.currentLevel.rewardMoney * GlobalData.rewardRatioWithRank[GameController.instance.getMotoRank(GameController.instance.playerLoadID) - 1]);
            rewardMoney.text = "0";
            // Money is credited in full here; the count-up only animates the label.
            GameData.currentMoney += wantedRewardMoney;
            GameData.setMoney(GameData.currentMoney);
            GameData.raceGetMoney += wantedRewardMoney;
            GameData.setRaceGetMoney(GameData.raceGetMoney);
            // set canReceive achievement
            if (GameData.raceGetMoney >= 1000000) {
                GameData.canGetAchievementIndex[4] = 4;
            } else if (GameData.raceGetMoney >= 500000) {
                GameData.canGetAchievementIndex[4] = 3;
            } else if (GameData.raceGetMoney >= 100000) {
                GameData.canGetAchievementIndex[4] = 2;
            } else if (GameData.raceGetMoney >= 50000) {
                GameData.canGetAchievementIndex[4] = 1;
            } else if (GameData.raceGetMoney >= 10000) {
                GameData.canGetAchievementIndex[4] = 0;
            }
            // Lifetime race earnings map to tiers 0 to 4 at 10000, 50000, 100000, 500000 and
            // 1000000.
            GameData.setCanGetAchievementIndex(4, GameData.canGetAchievementIndex[4]);
        }
        // make zero
        distanceValue.text = "0m";
        // Both labels start from zero for the count-up that show schedules.
        timeValue.text = "00:00:00";
        
        //hide reward money in quick start
        if (GlobalData.currentRaceType == RaceType.QuickRace) {
            rewardMoneyObj.SetActiveRecursively(false);
        }
        
        // This single save covers everything changed above in this method.
        GameData.saveData();
    }
    
    void showPublicTitle () {
        moneyValue.text = GameData.currentMoney.ToString();
        goldValue.text = GameData.currentGold.ToString();
    }
    
    /// <summary>
    /// Only in the Normal play method, each top-three rider that has not finished GlobalData.laps
    /// gets extra time for the path still ahead, so the table can show an estimated finish time.
    /// </summary>
    void calculateScore () {
        //only for normal races: estimate the remaining time of top3 riders that have not finished
        if (GlobalData.currentPlayMethod == PlayMethod.Normal) {
            for (int i = 0; i < GameController.motoNum; i ++) {
                if (GameController.instance.getMotoRank(i) <= 3 && GameController.instance.motoCtrl[i].hasPassedLaps < GlobalData.laps) {
                    //calculate its time
                    float hasPassed = 0f;
                    // Sums the straight segments from the current target waypoint to the last one.
                    // If the cursor is already at the last waypoint the loop adds nothing.
                    for (int j = GameController.instance.motoCtrl[i].currentTargetCursor; j < GameController.instance.motoCtrl[i].wayPointsCount - 1; j ++) {
                        hasPassed += Vector3.Distance(GameController.instance.motoCtrl[i].mWayPoints[j], GameController.instance.motoCtrl[i].mWayPoints[j + 1]);
                    }
                    // For example, 600 units remaining at a speed of 30 adds 20 seconds.
                    // hasPassedTime changes in place, so showTop3 and the player's count-up both
                    // see the estimate.
                    GameController.instance.motoCtrl[i].hasPassedTime += hasPassed / aiGetTerminalSpeed;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the top-three rows from every rider ranked 3 or better, forces a strict order on their
    /// scores, then inserts each into the level's stored top-three board for Normal-type races.
    /// </summary>
    void showTop3 () {
        for (int i = 0; i < GameController.motoNum; i ++) {
            if (GameController.instance.getMotoRank(i) <= 3) {
                // Each rider writes to the row for its own rank, so the rows are filled regardless
                // of the order in which riders are visited.
                rankPlayerName[GameController.instance.getMotoRank(i) - 1].text = SceneLoader.aiInfo[i].name;
                // The flag texture path is built from the rider's country ID.
                rankPlayerFlag[GameController.instance.getMotoRank(i) - 1].mainTexture = Resources.Load("UITexture/" + BikerData.countryFlagName[SceneLoader.aiInfo[i].countryID]) as Texture;
                // The player's row is yellow and hides its flag; other rows are reset to white.
                if (i == GameController.instance.playerLoadID) {
                    rankPlayerFlag[GameController.instance.getMotoRank(i) - 1].gameObject.SetActiveRecursively(false);
                    rankPlayerName[GameController.instance.getMotoRank(i) - 1].color = new Color(1f, 1f, 0f, 1f);
                } else {
                    rankPlayerName[GameController.instance.getMotoRank(i) - 1].color = new Color(1f, 1f, 1f, 1f);
                }
                //caculate data
                if (GlobalData.currentPlayMethod == PlayMethod.TimeTrail || GlobalData.currentPlayMethod == PlayMethod.KnockOut) {
                    // Time trial and knockout score by distance; the other play methods score by
                    // time.
                    top3Dis[GameController.instance.getMotoRank(i) - 1] = GameController.instance.motoCtrl[i].distance;
                } else {
                    top3Time[GameController.instance.getMotoRank(i) - 1] = GameController.instance.motoCtrl[i].hasPassedTime;
                }
            }
        }
        //verity data
        for (int i = 0; i < 3; i ++) {
            // Forces distance to fall and time to rise down the rows. Distances [500, 600, 400]
            // become [666, 600, 400]; times [100, 90, 120] become [100, 106, 120].
            for (int j = i + 1; j < 3; j ++) {
                if (top3Dis[i] < top3Dis[j]) {
                    top3Dis[i] = top3Dis[j] + 66f;
                }
                if (top3Time[i] > top3Time[j]) {
                    top3Time[j] = top3Time[i] + 6f;
                }
            }
        }
        //show
        for (int i = 0; i < 3; i ++) {
            if (GlobalData.currentPlayMethod == PlayMethod.TimeTrail || GlobalData.currentPlayMethod == PlayMethod.KnockOut) {
                // Distance is shown rounded to a whole number.
                rankPlayerScrore[i].text = top3Dis[i].ToString("0");
                if (GlobalData.currentRaceType == RaceType.Normal) {
                    //verity data
                    for (int j = 0; j < 3; j ++) {
                        // Records are "kind,name,score" strings, one per level and slot. A score
                        // of "N/A" marks an empty slot. The first empty slot met stores this rider.
                        string[] tempScore = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j].Split(new char[1]{','});
                        if (tempScore[2].CompareTo("N/A") == 0) {
                            //no record
                            GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j] = "d," + rankPlayerName[i].text + "," + top3Dis[i].ToString("0");
                            GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, j + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j]);
                            break;
                        }
                        // Only the third field of a stored record is compared; the leading kind
                        // letter is not read.
                        float tempLevelScore = float.Parse(tempScore[2]);
                        // A greater distance takes the first slot it beats. With stored scores
                        // [900, 700, N/A], a distance of 800 fails at slot 0, beats slot 1, and
                        // the board becomes [900, 800, 700].
                        if (top3Dis[i] > tempLevelScore) {
                            //move following backward
                            for (int k = 2; k > j; k --) {
                                // Shifts the entries from slot j down by one and drops the old
                                // third entry, both in memory and in saved data.
                                GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k] = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k - 1];
                                GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, k + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k]);
                            }
                            //set this top3
                            GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j] = "d," + rankPlayerName[i].text + "," + top3Dis[i].ToString("0");
                            GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, j + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j]);
                            break;
                        }
                    }
                }
            } else {
                // The time branch formats the score as hh:mm:ss and stores whole seconds in the
                // board string.
                float temp = top3Time[i];
                int tempHour = (int)(temp / 3600);
                int tempHourRest = (int)(temp - tempHour * 3600);
                int tempMinute = tempHourRest / 60;
                int tempSecond = tempHourRest % 60;
                rankPlayerScrore[i].text = tempHour.ToString("00") + ":" + tempMinute.ToString("00") + ":" + tempSecond.ToString("00");
                if (GlobalData.currentRaceType == RaceType.Normal) {
                    //verity data
                    for (int j = 0; j < 3; j ++) {
                        string[] tempScore = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j].Split(new char[1]{','});
                        if (tempScore[2].CompareTo("N/A") == 0) {
                            //no record
                            GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j] = "t," + rankPlayerName[i].text + "," + top3Time[i].ToString("0");
                            GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, j + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j]);
                            break;
                        }
                        float tempLevelScore = float.Parse(tempScore[2]);
                        // For times the lower value wins, and it is inserted with the same shift
                        // as the distance branch.
                        if (top3Time[i] < tempLevelScore) {
                            //move following backward
                            for (int k = 2; k > j; k --) {
                                GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k] = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k - 1];
                                GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, k + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, k]);
                            }
                            //set this top3
                            GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j] = "t," + rankPlayerName[i].text + "," + top3Time[i].ToString("0");
                            GameData.setLevelTopNameAndScore(GlobalData.currentLevel.levelID, j + 1, GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID - 1, j]);
                            break;
                        }
                    }
                }
            }
        }
    }
    
    public void hide () {
        Platform.hideFeatureView();//hide banner
        // Destroy leads to OnDestroy, which clears the static instance.
        Destroy(gameObject);
    }
    
    void normaliseScale () {
        Transform[] all = GetComponentsInChildren<Transform>();
        for (int i = 0; i < all.Length; i ++) {
            // The array from GetComponentsInChildren includes this object's own Transform, so the
            // root is reset to unit scale too.
            all[i].localScale = Vector3.one;
        }
    }
    
    /// <summary>
    /// Both results buttons are switched together; show calls this before the count-up.
    /// </summary>
    public void disableControl () {
        btRetry.isEnabled = false;
        btNextRace.isEnabled = false;
    }
    
    /// <summary>
    /// Public so the buttons can be turned back on from outside this class as well as from
    /// completeChangeNumValue.
    /// </summary>
    public void enableControl () {
        btRetry.isEnabled = true;
        btNextRace.isEnabled = true;
    }
}
