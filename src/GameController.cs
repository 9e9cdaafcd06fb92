/*
 * Runs one motorbike race scene. At Start it reads the global race settings, loads the track and
 * bikes through SceneLoader, and gives the AI bikes colours, torque and top speed. It also sets up
 * the UI, camera and optional effects. Each frame Update ranks all six bikes by waypoint progress,
 * then applies the rules of the current play method: knock-out eliminations, the time-trail
 * countdown, or lap completion. Every race end goes through setState(Complete), which also drives
 * pause, resume and menu scene loads, while reset restores per-race state and restarts the
 * three-second countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Length of every per-bike array here; motoRank and getPassedPoint loop over all of them, so
	/// each motoCtrl slot must be filled before Update runs.
	/// </summary>
	public const int motoNum = 6;
	public const int EndCountShowAds = 1;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy so other components reach the live controller through
	/// it.
	/// </summary>
	public static GameController instance;
	public static bool debugMode = false;
	[HideInInspector]
	public Camera mainCamera;
	
    SmoothFollow cameraFollow;
    SmoothLookat cameraLookat;

	[HideInInspector]
	public int trackID;

	[HideInInspector]
	public int playerMotoID;
	[HideInInspector]
	public int playerLoadID;
	[HideInInspector]
	public int[] aiMotoID;

	[HideInInspector]
	public bool startRace = false;
	public int startRaceTime = 3;

	public AnimationCurve gravityControlCurve;
	public AnimationCurve joyControlCurve;
	public int trackIDForDebug;
	public int playerMotoIDForDebug;
	public bool testTrackLength = false;

	[HideInInspector]
	public bool loadAI = true;

	public MotorController[] motoCtrl = new MotorController[motoNum];
	private Transform[] motoTransform = new Transform[motoNum];

	/// <summary>
	/// Per-bike progress copied each frame from MotorController.hasPassedPoint, plus a fractional
	/// part added only when two bikes tie; motoRank compares these values.
	/// </summary>
	float[] hasPassPoint = new float[motoNum];
	/// <summary>
	/// Rank 1 is the leader; bikes with equal progress share a rank.
	/// </summary>
	public int[] rank = new int[motoNum];
	/// <summary>
	/// Marks, within one getPassedPoint pass, which bikes already received their fractional part so
	/// it is never added twice.
	/// </summary>
	private bool[] hasAddFloatPart = new bool[motoNum];

	[HideInInspector]
	public bool hasComplete = false;

	//knock out
	public Transform[] miniPoint;
	public float knockOutPassedTime;
	public float knockOutTime = 10f;
	public float knockOutLeftTime = 10f;
	/// <summary>
	/// Rank removed at the next knock-out interval; starts at last place and drops by one per AI
	/// elimination.
	/// </summary>
	public int nextKnockOutRank = motoNum;
	public bool[] hasKnockOut = new bool[motoNum];

	//time in the level for record
	[HideInInspector]
	public float levelTime = 0f;
	public UIRoot thisRoot;

	public AudioSource engineAudio;

	public static int endCount = 0;

	public static float startTime = 0f;

	public Transform uiCamera;

	[HideInInspector]
	public bool isSwitchVision = false;

	//current palyer motor controller
	[HideInInspector]
	public MotorController playerMoto;

	//time trail
	public float timeTrailTimeLeft = 60f;//in second
	[HideInInspector]
	public int difficulty = 1;//simple = 1;normal = 2;hard = 3;

	/// <summary>
	/// Torque multipliers for load slots 0 to 2; changeAiMotoTorque rotates this array in place, so
	/// reset rebuilds it.
	/// </summary>
	private float[] aiTorqueRatio = new float[]{1.2f,1.1f,1f};

	//ai
	public int aiID = 0;//0,1,2,3,automic generate base on game level

	[HideInInspector]
	public bool isDetectSpeed = false;

	//temp random result
	List<int> colorIndex = new List<int>();

	float aiTorque;
	float aiMaxSpeed;

	[HideInInspector]
	public float timeRewardInTimeTrail;
	/// <summary>
	/// Only index 0 feeds the starting time-trail time; Start overwrites it for some track IDs.
	/// </summary>
	public float[] timeExtraAddAtCount = new float[4];
	/// <summary>
	/// Indexed by difficulty-1, so difficulty must stay within 1 to 3.
	/// </summary>
	public float[] timeExtraAddWithDifficult = new float[3];

	public GameObject speedEffect;

	[HideInInspector]
	public bool isFailed = false;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Losing focus saves all data; regaining it mid-race pauses the game unless the pause UI is
	/// already up or a tutorial is running.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if(!focus)
		{
			GameData.saveAllData();
		}
		else
		{
			if(startRace && !hasComplete && !UIPause.isShowing)
			{
				if(TurtorialManager.instance!=null&&TurtorialManager.instance.isInTurtorial) return;
				setState(GameState.Pause);
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		//1. loading level data and player moto data, set the ai instance ID
		aiID = generateAIid();
		// Quick races replace the level-based AI model with the player's own bike ID.
		if(GlobalData.currentRaceType == RaceType.QuickRace)
		{
			aiID = GlobalData.currentPlayerMotoID;
		}
		isFailed = false;
		//set level difficulty
		if(GlobalData.currentRaceType == RaceType.Normal)
		{
			difficulty = GlobalData.currentLevel.difficulty;
		}
		else
		{
			// Every race type other than Normal is played at the hardest difficulty.
			difficulty = 3;
		}
		
		GlobalData.unlockNextLevelSuccess = false;
		startTime = Time.realtimeSinceStartup;
		// Track-length testing only initialises the play UI and skips all loading below.
		if(testTrackLength)
		{
			UIPlay.instance.init();
			return;
		}
		if(debugMode)
		{
			aiMotoID = new int[motoNum]{0,0,0,0,0,0};
			trackID = trackIDForDebug;
			playerMotoID = playerMotoIDForDebug;
		}
		else
		{
			trackID = GlobalData.currentTrackID;
			playerMotoID = GlobalData.currentPlayerMotoID;
			aiMotoID = new int[motoNum]{aiID,aiID,aiID,aiID,aiID,aiID};
		}		
		// Must run before the slot loop, which reads SceneLoader.aiMoto.
		SceneLoader.loadScene(trackID,playerMotoID,aiMotoID,GlobalData.isGoodDevice);

		//generate AI and player color index
		if(GlobalData.currentColorIndex > 0)
		{
			colorIndex.Add(GlobalData.currentColorIndex - 1);
		}
		else
		{
			colorIndex.Add(GlobalData.currentColorIndex + 1);
		}

		//random another three color
		int addCnt = 0;
		// Draws from 0 to 4 and keeps a value only if it matches neither the player's colour nor
		// any colour already picked; with the player's colour in that range, the four entries end
		// up being all the other colours.
		while(addCnt<3)
		{
			int j = 0;
			int temp = UnityEngine.Random.Range(0,5);
			for(j=0;j<colorIndex.Count;j++)
			{
				if(temp==GlobalData.currentColorIndex||temp==colorIndex[j])
				{
					break;
				}
			}
			if(j==colorIndex.Count)
			{
				colorIndex.Add(temp);
				addCnt++;
			}
		}
		//the last color is same as the first AI
		colorIndex.Add(colorIndex[0]);
		
		uiCamera.position = TrackData.allTrack[GlobalData.currentTrackID].uiCameraPos;
		uiCamera.eulerAngles = TrackData.allTrack[GlobalData.currentTrackID].uiCameraAngle;

		for(int i=0;i<TrackData.allTrack[trackID].motoNum;i++)
		{
			if(TrackData.allTrack[trackID].isAI[i])
			{
				if(loadAI)
				{
					motoTransform[i] = SceneLoader.aiMoto[i].transform;
					motoCtrl[i] = motoTransform[i].GetComponent<MotorController>();
					motoCtrl[i].currentLoadID = i;
					MotoManager manager = motoTransform[i].GetComponent<MotoManager>();
					motoCtrl[i].setMotoAttribute(aiID,true);
					// Overwritten by each AI slot, so the last AI loaded sets the base torque and
					// speed used by every later torque change.
					aiTorque = motoCtrl[i].motoTorque;
					aiMaxSpeed = motoCtrl[i].motoMaxSpeed;
					manager.colorIndex = colorIndex[i];
					manager.init();
					AIControl aiControl = motoCtrl[i].GetComponent<AIControl>();
					// Only slots 0 and 1 get speed changes, at ratio 0.1 for difficulty 1 or 2 and
					// 0.2 otherwise.
					if(i<2)
					{
						aiControl.speedChange = true;
						if(difficulty==1)
						{
							aiControl.speedChangeRatio = 0.1f;
						}
						else if(difficulty==2)
						{
							aiControl.speedChangeRatio = 0.1f;
						}
						else
						{
							aiControl.speedChangeRatio = 0.2f;
						}
					}
				}
			}
			else
			{
				//player's motor
				MotoManager manager = SceneLoader.playerMoto.transform.GetComponent<MotoManager>();
				motoTransform[i] = SceneLoader.aiMoto[i].transform;
				motoCtrl[i] = motoTransform[i].GetComponent<MotorController>();
				motoCtrl[i].currentLoadID = i;
				// Slot of the player's bike, used by the lap, time-trail and knock-out checks in
				// Update.
				playerLoadID = i;
				motoCtrl[i].setMotoAttribute(GlobalData.currentPlayerMotoID,false);
				playerMoto = motoCtrl[i];
				manager.init();
				//calculate the reward time
				if(GlobalData.currentPlayMethod==PlayMethod.TimeTrail)
				{
					// Sums the gaps between consecutive waypoints plus the closing gap from the
					// last back to the first, giving one loop length.
					Vector3[] wayPoints = motoCtrl[i].getMWayPoints();
					int count = wayPoints.Length;
					float dis = 0f;
					for(int j=0;j<count-1;j++)
					{
						dis += Vector3.Distance(wayPoints[j],wayPoints[j+1]);
					}
					dis += Vector3.Distance(wayPoints[0],wayPoints[count-1]);
					// Dividing by a km/h value and multiplying by 3.6 turns this into seconds: a
					// 800 m loop gives 200, and at 72 km/h that is 200/72*3.6 = 10 s.
					float reachTime = dis/4f;
					float playerKMH = MotoData.getCurrentMotoValue(aiID,0,1);
					timeRewardInTimeTrail = reachTime/playerKMH*3.6f;
					
					if(TimeFlagTrack.instance!=null)
					{
						TimeFlagTrack.instance.currentIndex = 0;
						TimeFlagTrack.instance.showTimeFlag(TimeFlagTrack.instance.currentIndex);
					}
					//set time extra add
					if(GlobalData.currentTrackID==2)//City
					{
						timeExtraAddAtCount = new float[4]{12f,9f,9f,9f};
					}
					else if(GlobalData.currentTrackID==5||GlobalData.currentTrackID==7||GlobalData.currentTrackID==8)
					{
						timeExtraAddAtCount = new float[4]{9f,9f,9f,9f};
					}
					else if(GlobalData.currentTrackID==6||GlobalData.currentTrackID==4)
					{
						timeExtraAddAtCount = new float[4]{9f,9f,9f,9f};
					}
					
					// Starting time = loop reward + first extra + difficulty extra + a value from
					// the player's bike at its current upgrade level.
					timeTrailTimeLeft = timeRewardInTimeTrail + timeExtraAddAtCount[0] + timeExtraAddWithDifficult[difficulty-1]
						+ MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,1,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
				}
				else
				{
					if(TimeFlagTrack.instance!=null)
					{
						TimeFlagTrack.instance.timeFlagParent.SetActiveRecursively(false);
					}
				}
			}
		}
		// Slots 0 to 2 get base torque times 1.2, 1.1 and 1.0.
		for(int i=0;i<3;i++)
		{
			motoCtrl[i].motoTorque = aiTorque*aiTorqueRatio[i];
		}
		changeLastTwoAITorque();
		UIPlay.instance.init();
		
		mainCamera = Camera.main;
		cameraFollow = mainCamera.GetComponent<SmoothFollow>();
		cameraLookat = mainCamera.GetComponent<SmoothLookat>();
		cameraFollow.init();
		cameraLookat.init();
		MiniMap.instance.init();
		// Shadow, FX manager and the camera-parented speed effect load only on devices flagged as
		// good.
		if(GlobalData.isGoodDevice)
		{
			Instantiate(Resources.Load("gameResources/motoShadow"));
			if(Shadow.instance!=null)
			{
				Shadow.instance.init();
			}
			Instantiate(Resources.Load("gameResources/FXManager"));
			speedEffect = Instantiate(Resources.Load("gameResources/Effect_Speed")) as GameObject;
			if(speedEffect!=null)
			{
				speedEffect.transform.parent = mainCamera.transform;
				speedEffect.transform.localPosition = new Vector3(0.01f,0.4f,1.9f);
				speedEffect.transform.localEulerAngles = Vector3.zero;
			}
		}
		if(UIBikerShow.instance!=null)
		{
			UIBikerShow.instance.init();
		}
		if(testTrackLength)
		{
			startRace = true;
		}
		
		if(TimeFlagTrack.instance!=null&&TimeFlagTrack.instance.tempTerminal!=null)
		{
			TimeFlagTrack.instance.tempTerminal.SetActiveRecursively(false);
		}

		// Level settings apply only to Normal races: lap counts, or the knock-out interval, which
		// also refills the remaining time.
		if(GlobalData.currentRaceType==RaceType.Normal)
		{
			switch(GlobalData.currentPlayMethod)
			{
				case PlayMethod.Normal:
					GlobalData.laps = GlobalData.currentLevel.lapsInNormal;
					if(GlobalData.currentLevel.levelID==1&&TimeFlagTrack.instance!=null&&TimeFlagTrack.instance.tempTerminal!=null)
					{
						TimeFlagTrack.instance.tempTerminal.SetActiveRecursively(true);
					}
					break;
				case PlayMethod.KnockOut:
					knockOutTime = GlobalData.currentLevel.timePerKnockOut;
					knockOutLeftTime = knockOutTime;
					break;
				case PlayMethod.TimeTrail:
					GlobalData.laps = GlobalData.currentLevel.lapsInTimeTrail;
					break;
			}
		}
	}

	/// <summary>
	/// Slots 3 and 4 start with extra torque and double top speed; setAiTorqueNormal runs 10
	/// seconds later. CancelInvoke keeps a reset from stacking two pending timers.
	/// </summary>
	void changeLastTwoAITorque()
	{
		motoCtrl[3].motoTorque = aiTorque*1.2f;
		motoCtrl[4].motoTorque = aiTorque*1.1f;
		motoCtrl[3].motoMaxSpeed = aiMaxSpeed*2f;
		motoCtrl[4].motoMaxSpeed = aiMaxSpeed*2f;
		CancelInvoke("setAiTorqueNormal");
		Invoke("setAiTorqueNormal",10f);
	}

	void setAiTorqueNormal()
	{
		// After the start boost these two bikes drop below base torque at 0.9 and return to base
		// top speed.
		motoCtrl[3].motoTorque = aiTorque*0.9f;
		motoCtrl[4].motoTorque = aiTorque*0.9f;
		motoCtrl[3].motoMaxSpeed = aiMaxSpeed;
		motoCtrl[4].motoMaxSpeed = aiMaxSpeed;
	}

	/// <summary>
	/// Four levels share each AI model: levels 1 to 4 give 0, 5 to 8 give 1, and level 9 gives 2
	/// (9/4). Level 8 takes the %4 branch: 8/4-1 = 1. The result is clamped to 0 to 9.
	/// </summary>
	int generateAIid()
	{
		int currentLevelID = GlobalData.currentLevel.levelID;
		int aiID = GlobalData.currentPlayerMotoID;
		if(currentLevelID<=4)//for nevbee
		{
			aiID = 0;
		}
		if(currentLevelID%4==0)
		{
			aiID = currentLevelID/4-1;
		}
		else
		{
			aiID = currentLevelID/4;
		}
		if(aiID<0)
		{
			aiID = 0;
		}
		if(aiID>=10)
		{
			aiID = 9;
		}
		return aiID;
	}

	public void showRate()
	{
		if(UIRate.instance==null)
		{
			Instantiate(Resources.Load("UI/UIRate"));
		}
		if(UIRate.instance!=null)
		{
			UIRate.instance.show();
		}
	}

	/// <summary>
	/// With startRaceTime 3, this schedules countTime at 0, 1 and 2 seconds; each call counts down
	/// once.
	/// </summary>
	public void startCountTime()
	{
		for(int i=0;i<startRaceTime;i++)
		{
			Invoke("countTime",i);
		}
	}

	void countTime()
	{
		startRaceTime--;
		UIPlay.instance.showStartTime(startRaceTime);
		// The third call reaches zero, starts the race, enables control and hides the counter half
		// a second later.
		if(startRaceTime<=0)
		{
			startRace = true;
			Invoke("hideCountTime",0.5f);
			UIPlay.instance.enableControl();
			TurtorialManager.instance.onHintAddSpeed();
		}
	}

	/// <summary>
	/// Reactivates every bike, including knocked-out ones, resets the per-bike, camera and map
	/// state, clears progress and knock-out bookkeeping, then replays the countdown.
	/// </summary>
	public void reset()
	{
		isDetectSpeed = false;
		isFailed = false;
		startRace = false;
		Platform.flurryEvent_onRetryTime(GlobalData.currentLevel.levelID);
		GlobalData.unlockNextLevelSuccess = false;
		for(int i=0;i<TrackData.allTrack[trackID].motoNum;i++)
		{
			SceneLoader.aiMoto[i].SetActiveRecursively(true);
			MotoManager manager = motoTransform[i].GetComponent<MotoManager>();
			manager.reset();
		}
		MiniMap.instance.reset();
		cameraFollow.reset();
		cameraLookat.reset();
		if(GlobalData.isGoodDevice)
		{
			BrakeMark.instance.reset();
		}
		aiTorqueRatio = new float[]{1.2f,1.1f,1f};
		for(int i=0;i<3;i++)
		{
			motoCtrl[i].motoTorque = aiTorque*aiTorqueRatio[i];
		}
		changeLastTwoAITorque();
		hasComplete = false;
		levelTime = 0f;
		for(int i=0;i<hasPassPoint.Length;i++)
		{
			hasPassPoint[i] = 0f;
		}
		knockOutPassedTime = 0;
		knockOutLeftTime = knockOutTime;
		nextKnockOutRank = motoNum;
		for(int i=0;i<hasKnockOut.Length;i++)
		{
			hasKnockOut[i] = false;
		}
		// setState(Play) enables control, so disableControl must follow it to keep the bike locked
		// during the countdown.
		setState(GameState.Play);
		startRaceTime = 3;
		UIControlInPlay.instance.reset();
		UIPlay.instance.showStartTime(startRaceTime);
		UIPlay.instance.disableControl();
		UIPlay.instance.btAddSpeed.isEnabled = true;
		startCountTime();
		if(GlobalData.currentPlayMethod==PlayMethod.TimeTrail)
		{
			if(TimeFlagTrack.instance!=null)
			{
				TimeFlagTrack.instance.currentIndex = 0;
				TimeFlagTrack.instance.showTimeFlag(TimeFlagTrack.instance.currentIndex);
			}
			timeTrailTimeLeft = timeRewardInTimeTrail + timeExtraAddAtCount[0]+timeExtraAddWithDifficult[difficulty-1]
					+ MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,1,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		}
	}

	/// <summary>
	/// Each rank is 1 plus the number of bikes strictly ahead; with progress 7.3, 7.8 and 5.0 the
	/// ranks are 2, 1 and 3.
	/// </summary>
	public void motoRank()
	{
		getPassedPoint();
		for(int i=0;i<motoNum;i++)
		{
			rank[i] = 1;
		}
		for(int i=0;i<motoNum;i++)
		{
			for(int j=0;j<motoNum;j++)
			{
				if(i==j) continue;
				if(hasPassPoint[j]>hasPassPoint[i])
				{
					rank[i]++;
				}
			}
		}
	}

	/// <summary>
	/// Ties in the whole-waypoint progress are broken by adding each tied bike's position between
	/// its waypoints; values change in place, so later pairs compare the adjusted numbers.
	/// </summary>
	void getPassedPoint()
	{
		for(int i=0;i<motoNum;i++)
		{
			hasPassPoint[i] = motoCtrl[i].hasPassedPoint;
			hasAddFloatPart[i] = false;
		}
		
		for(int i=0;i<motoNum;i++)
		{
			for(int j=i+1;j<motoNum;j++)
			{
				if(PublicTools.isFloatEqual(hasPassPoint[i],hasPassPoint[j]))
				{
					if(!hasAddFloatPart[i])
					{
						hasPassPoint[i] += getPassedPointFloatPart(i);
						hasAddFloatPart[i] = true;
					}
					if(!hasAddFloatPart[j])
					{
						hasPassPoint[j] += getPassedPointFloatPart(j);
						hasAddFloatPart[j] = true;
					}
				}
			}
		}
	}

	public float getAIPassePoint(int motoLoadID)
	{
		return hasPassPoint[motoLoadID];
	}

	/// <summary>
	/// Ranges from 0 at the previous waypoint toward 1 at the target: 3 m past the previous and 9 m
	/// from the target gives 3/12 = 0.25.
	/// </summary>
	float getPassedPointFloatPart(int motoLoadID)
	{
		float disToPrevious = Vector3.Distance(motoTransform[motoLoadID].position,motoCtrl[motoLoadID].mWayPoints[motoCtrl[motoLoadID].previousTargetCursor]);
		float disToTarget = Vector3.Distance(motoTransform[motoLoadID].position,motoCtrl[motoLoadID].mWayPoints[motoCtrl[motoLoadID].currentTargetCursor]);
		return disToPrevious/(disToPrevious+disToTarget);
	}

	/// <summary>
	/// Rotates the ratios left, so {1.2,1.1,1} becomes {1.1,1,1.2}; it does not touch any bike's
	/// torque.
	/// </summary>
	void changeAiMotoTorque()
	{
		float tempRatio = aiTorqueRatio[0];
		for(int i=0;i<2;i++)
		{
			aiTorqueRatio[i] = aiTorqueRatio[i+1];
		}
		aiTorqueRatio[2] = tempRatio;
	}

	// Update is called once per frame
	void Update () 
	{
		if(hasComplete) return;
		// Ranking also runs during the countdown; only the timers and end checks wait for
		// startRace.
		motoRank();
		if(!startRace) return;//wait the countdown

		levelTime += Time.deltaTime;

		if(GlobalData.currentPlayMethod==PlayMethod.KnockOut)
		{
			knockOutPassedTime += Time.deltaTime;
			knockOutLeftTime = knockOutTime - knockOutPassedTime;
			// Each interval removes the one remaining bike whose rank equals nextKnockOutRank. If
			// ties leave no bike at that rank, nobody is removed and the timer restarts.
			if(knockOutPassedTime>=knockOutTime)
			{
				knockOutPassedTime = 0;
				for(int i=0;i<motoNum;i++)
				{
					if(hasKnockOut[i]) continue;
					if(rank[i]==nextKnockOutRank)
					{
						motoCtrl[i].hasCompleteRace = true;
						if(playerLoadID==i)//show out flag
						{
							UIPlay.instance.showOutFlag("You");
							isFailed = true;
							// The player being knocked out ends the race as a failure.
							setState(GameState.Complete);
						}
						else
						{
							//show AI's name,hide the object
							UIPlay.instance.showOutFlag(SceneLoader.aiInfo[i].name);
							SceneLoader.aiMoto[i].SetActiveRecursively(false);
							nextKnockOutRank--;
							// After five AI eliminations in a six-bike race, only the player
							// remains and the race completes.
							if(nextKnockOutRank<=1)
							{
								setState(GameState.Complete);
							}
						}
						hasKnockOut[i] = true;
						break;
					}
				}
			}
		}
		else if(GlobalData.currentPlayMethod==PlayMethod.TimeTrail)
		{
			// Finishing the laps is checked before the clock, so finishing ends the race even on
			// the frame time runs out.
			if(motoCtrl[playerLoadID].hasPassedLaps>=GlobalData.laps)
			{
				setState(GameState.Complete);
				return;
			}
			timeTrailTimeLeft -= Time.deltaTime;
			// Time left is clamped to zero for display and the race ends as a failure.
			if(timeTrailTimeLeft<0f)
			{
				timeTrailTimeLeft = 0f;
				isFailed = true;
				setState(GameState.Complete);
			}
		}
		else if(GlobalData.currentPlayMethod==PlayMethod.Normal)
		{
			if(motoCtrl[playerLoadID].hasPassedLaps>=GlobalData.laps)
			{
				setState(GameState.Complete);
			}
		}
	}
	
	public int getMotoRank(int motoLoadID)
	{
		return rank[motoLoadID];
	}

	public void hideCountTime()
	{
		UIPlay.instance.hideStartTime();
	}

	public void setToNormalScreen()
	{
		if(UIPlay.instance!=null)
		{
			UIPlay.instance.setToNormalScreen();
		}
	}

	public void setToBlackScreen()
	{
		if(UIPlay.instance!=null)
		{
			UIPlay.instance.setToBlackScreen();
		}
	}

	public void enableCameraControl()
	{
        cameraFollow.enabled = true;
        cameraLookat.enabled = true;
		// Clearing this flag makes initPos recompute the follow camera's normal position.
		cameraFollow.hasInitNormalPos = false;
		mainCamera.fieldOfView = 60f;
		cameraFollow.initPos();
	}

	/// <summary>
	/// Look-at stops while the follow camera shakes around the given transform.
	/// </summary>
	public void disableCameraControl(Transform player)
	{
        cameraLookat.enabled = false;
        enableCameraShake(player);
		mainCamera.fieldOfView = 60f;
	}

	public void enableCameraShake(Transform player)
	{
		cameraFollow.startShake(player);
		mainCamera.fieldOfView = 60f;
	}

	void showCompleteUI()
	{
		AudioController.instance.stopAll();
		UIControlInPlay.instance.showComplete();
	}

	public void setState(GameState state)
	{
		// Records the previous state before switching, even when Complete returns early.
		GlobalData.previousState = GlobalData.gameState;
		GlobalData.gameState = state;
		switch (state)
		{
			case GameState.Play:
				Time.timeScale=1f;
				isSwitchVision = false;
				cameraLookat.enabled = true;
				cameraFollow.hasInitNormalPos = false;
				if(GlobalData.isGoodDevice)
				{
					if(AudioController.instance.audioSources[(int)AudioType.BackGroundMusicInPlay].isPlaying==false)
					{
						AudioController.instance.play(AudioType.BackGroundMusicInPlay);
					}
				}
				UIControlInPlay.instance.showUIPlay();
				UIPlay.instance.enableControl();
				break;
			case GameState.Pause:
				// Zero time scale makes Time.deltaTime zero, freezing levelTime and the knock-out
				// and time-trail timers in Update.
				Time.timeScale=0f;
				GameData.saveData();
				UIControlInPlay.instance.showPause();
				if(engineAudio.isPlaying)
				{
					engineAudio.Stop();
				}
				AudioController.instance.stopAll();
				break;
			case GameState.QuickStart:
				Loading.loadLevel("MainMenu");
				break;
			case GameState.CareerUI:
				Loading.loadLevel("MainMenu");
				break;
			case GameState.Complete:
				// Only the first Complete call acts; the complete UI appears 3 seconds later.
				if(hasComplete) return;
				UIPlay.instance.disableControl();
				UIPlay.instance.gameObject.SetActiveRecursively(false);
				hasComplete = true;
				motoCtrl[playerLoadID].complete();
				Invoke("showCompleteUI",3f);
				break;
			case GameState.SelectMoto:
				Loading.loadLevel("MainMenu");
				break;
		}
	}
}
