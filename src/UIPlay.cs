/*
 * Runs the in-race HUD and turns touch or keyboard input into shared driving values. Button
 * listeners set press flags; FixedUpdate converts them into the static speedRatio, directionRatio
 * and isBrake, while Update redraws the speed gauge, timers, rank, countdown hints and the fading
 * black overlay every frame. init must run first, because Update and showLaps read playerMoto;
 * reset and show clear the input flags.
 */
using UnityEngine;

public class UIPlay : MonoBehaviour {
    //rotate
    public GameObject gravity;
    public GameObject joyStick;

    //button
    public UIButton btPause;
    public UIButton btAddSpeed;
    public UIButton btReduceSpeed;
    public UIButton btSwitchVision;
	
    //texture
    public UISprite wrongDirection;
	public UISprite blackScreen;
	
    //label
    public UILabel lapsValue;
    public UILabel speedValue;
    public UILabel timeValue;
	public UILabel rank;
	public UILabel outFlag;
	
	public GameObject finalLapFlag; 

    public GameObject countStartTime;
	public GameObject redLight;
	public GameObject yellowLight;
	public GameObject greenLight;

    public UIDragButtonSpring directionJoy;

    public UISprite speedWatchUp;

	/// <summary>
	/// Each fade setter clears the other flag, so one fade runs at a time; Update drops the flag
	/// when alpha reaches its end.
	/// </summary>
	private bool isSetNormalScreen;
	private bool isSetBlackScreen;
	
	/// <summary>
	/// Alpha change per second: at 2, a full fade from 0 to 1 takes about half a second.
	/// </summary>
	public float alphaChangeSpeed = 2;
	
    /// <summary>
    /// Seconds for speedRatio to ramp from 0 to 1 on touch input; init derives acc from it.
    /// </summary>
    public float addSpeedTime;
	
	public static float speedRatio=0;
	public static float directionRatio=0;
	
	public static bool isBrake=false;
	
	[HideInInspector]
	public MotorController playerMoto;
	
	public UILabel timeHintInTimaTrail;
	
	public GameObject timeHintInKnockOut;
	public UILabel timeHintValueInKnockOut;
	
	/// <summary>
	/// Ramp rate, 1/addSpeedTime; left unchanged (0 at first) when addSpeedTime is 0, in which case
	/// touch throttle never rises.
	/// </summary>
	float acc;
	
    public UILabel addTimeHint;

    public static UIPlay instance;
	
	private float showSpeed;

    private float speedPercent;

    /// <summary>
    /// A press before the start sets only isReadyAddSpeed; FixedUpdate turns isAddSpeed on once
    /// startRace is true while isBtAddSpeedPressed still holds.
    /// </summary>
    private bool isBtAddSpeedPressed;
    public bool isReduceSpeed;
    public bool isAddSpeed;
    public bool isReadyAddSpeed;

    public float directionJoyLeprpSpeed;
	void Awake()
	{
		instance = this;
		
        UIEventListener.Get(btPause.gameObject).onClick = pause;
        UIEventListener.Get(btAddSpeed.gameObject).onPress = addSpeed;
        UIEventListener.Get(btReduceSpeed.gameObject).onPress = reduceSpeed;

        UIEventListener.Get(btSwitchVision.gameObject).onPress = switchVision;
	}
	void OnDestroy()
	{
		instance = null;
	}
	/// <summary>
	/// Clears input flags and shared ratios, snaps the overlay to transparent and restores the grey
	/// timer colour that the time-trial countdown turns red.
	/// </summary>
	public void reset()
	{
        isReduceSpeed = false;
        isAddSpeed = false;
        isBtAddSpeedPressed = false;

        isReadyAddSpeed = false;

		isSetBlackScreen = false;
		isSetNormalScreen = false;
		blackScreen.alpha = 0;
		speedRatio = 0;
		directionRatio = 0;
		isBrake = false;
        timeValue.color = new Color(0.39f,0.39f,0.39f,1);
        

        show();
        
    }
	public void init()
	{
		speedRatio = 0;
        directionRatio = 0;
        isBrake = false;
		Time.timeScale = 1f;//重置游戏时间
		// Requires an active object named playerMoto: Find returns null otherwise, and
		// GetComponent on null would throw.
		GameObject playerMotoObj = GameObject.Find("playerMoto");
		playerMoto = playerMotoObj.GetComponent<MotorController>();
		
		if (!PublicTools.isFloatEqual(0,addSpeedTime))//addSpeedTime != 0
		{
			// Example: addSpeedTime 0.5 gives acc 2, so full throttle after half a second of
			// holding.
			acc = 1/addSpeedTime;
		}

        show();
	}
	public void disableControl()
	{
		
		btPause.isEnabled = false;
		btAddSpeed.isEnabled = false;
		btReduceSpeed.isEnabled = false;
		directionJoy.enabled = false;
        directionJoy.resetPos();
		btSwitchVision.isEnabled = false;
	}
	public void enableControl()
	{
		btPause.isEnabled = true;
        if (!btAddSpeed.isEnabled) {
            btAddSpeed.isEnabled = true;
        }
		btReduceSpeed.isEnabled = true;
        directionJoy.enabled = true;
        btSwitchVision.isEnabled = true;
	}
    public void showAddTimeHint(float addedTime)
    {
        // The "00" format rounds to whole seconds with a leading zero: 5 gives "+ 05s", 12.6 gives
        // "+ 13s". Invoke hides it after one second of scaled time.
        addTimeHint.text = "+ "+addedTime.ToString("00")+"s";
        addTimeHint.gameObject.SetActiveRecursively(true);
        Invoke("hideAddTimeHint", 1);
    }
    public void hideAddTimeHint()
    {
        addTimeHint.gameObject.SetActiveRecursively(false);
    }
	public void setToBlackScreen()
	{
        isSetBlackScreen = true;
		isSetNormalScreen = false;
	}
	public void setToNormalScreen()
	{
        isSetNormalScreen = true;
		isSetBlackScreen = false;
	}
	public void show()
	{
        // Clears the button flags so input starts released; the countdown is hidden if the race
        // has already started.
        isBtAddSpeedPressed = false;
        isAddSpeed = false;
        isReadyAddSpeed = false;
        isReduceSpeed = false;
        gameObject.SetActiveRecursively(true);
        outFlag.gameObject.SetActiveRecursively(false);
        addTimeHint.gameObject.SetActiveRecursively(false);
        timeHintInKnockOut.SetActiveRecursively(false);
		timeHintInTimaTrail.gameObject.SetActiveRecursively(false);
        finalLapFlag.SetActiveRecursively(false);
        showLaps();
        wrongDirection.enabled = false;
        if (GameController.instance.startRace) {
            countStartTime.gameObject.SetActiveRecursively(false);
        }
        

        setControl(GlobalData.isGravityControl);
	}
	private void showOutTimeHint(int timeNum)
	{
		timeHintValueInKnockOut.text = timeNum.ToString(); 
	}
	private void hideOutTimeHint()
	{
		timeHintInKnockOut.SetActiveRecursively(false);
	}
	public void showOutFlag(string name)
	{
		outFlag.gameObject.SetActiveRecursively(true);
		outFlag.text = name+" out";
		Invoke("hideOutFlag",3);
	}
	private void hideOutFlag()
	{
		outFlag.gameObject.SetActiveRecursively(false);
	}
	public void showTimeTrailHint(int timeNum)
	{
		timeHintInTimaTrail.text = timeNum.ToString();
	}
	public void hideTimeTrailHint()
	{
		timeHintInTimaTrail.transform.gameObject.SetActiveRecursively(false);
	}
    private void showFinalLap()
    {
		// Suppresses the final-lap banner before the start, e.g. when show calls showLaps during
		// the countdown.
		if(!GameController.instance.startRace)
		{
			return;
		}
		finalLapFlag.SetActiveRecursively(true);
		Invoke("hideFinalLap",3);
    }
	private void hideFinalLap()
	{
		finalLapFlag.SetActiveRecursively(false);
	}
	private void setControl(bool isGravityControl)
	{
        gravity.gameObject.SetActiveRecursively(isGravityControl);
        joyStick.gameObject.SetActiveRecursively(!isGravityControl); 
		
		
	}
	
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	void Update()
	{
        // Brake tutorial hint fires every frame while detection is on, speed exceeds 90, tutorial
        // 7 is unpassed and the player is not crashed, finished or paused.
        if (GameController.instance.isDetectSpeed && playerMoto.speed > 90 && !GameData.hasPassTutorial[7] && !playerMoto.isCrash && !GameController.instance.hasComplete && GlobalData.gameState != GameState.Pause)
        {
            TurtorialManager.instance.onHintBrake();
        }

		
		// Alpha moves by alphaChangeSpeed per second until it reaches 1 (or 0 in the branch
		// below), then the flag clears and the fade stops.
		if(isSetBlackScreen)
		{
			blackScreen.alpha += Time.deltaTime * alphaChangeSpeed;
			if(blackScreen.alpha >=1)
			{
				isSetBlackScreen = false;
                
			}
		}
		else if(isSetNormalScreen)
		{
			blackScreen.alpha -= Time.deltaTime * alphaChangeSpeed;
			if(blackScreen.alpha <= 0)
			{
                isSetNormalScreen = false;
			}
		}

        // Gauge fill is speed over max speed clamped to 0..1; the label shows speed times 1.5, so
        // 100 becomes "150 km/h" and "000" pads 63.6 to "064".
        speedPercent = Mathf.Clamp01(playerMoto.speed / playerMoto.motoMaxSpeed);
        speedWatchUp.fillAmount = speedPercent;
        showSpeed = playerMoto.speed*1.5f;
		if(showSpeed > GameData.bestSpeed)
		{
			GameData.bestSpeed = (int)showSpeed;
		}
		// Speed achievement ladder: state moves -1→0 at 120, 0→1 at 160, 1→2 at 180, 2→3 at 200,
		// one step per frame and only from the exact previous state. At 210 with state 0 nothing
		// changes, since only the ≥200 branch runs and it expects 2.
		if(showSpeed>=200)
		{
			if(GameData.canGetAchievementIndex[1]==2)
			{
				GameData.canGetAchievementIndex[1]=3;
			}
			
		}
		else if(showSpeed>=180)
		{
			if(GameData.canGetAchievementIndex[1]==1)
			{
				GameData.canGetAchievementIndex[1]=2;
			}

		}
		else if(showSpeed>=160)
		{
			if(GameData.canGetAchievementIndex[1]==0)
			{
				GameData.canGetAchievementIndex[1]=1;
			}
        }
        else if (showSpeed >= 120)
        {
            if (GameData.canGetAchievementIndex[1] == -1)
            {
                GameData.canGetAchievementIndex[1] = 0;
            }
        }

        speedValue.text = showSpeed.ToString("000") + " km/h";
		if(GlobalData.currentPlayMethod != PlayMethod.TimeTrail)
		{
			float curGameTime = GameController.instance.levelTime;
			if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			{
				curGameTime = GameController.instance.knockOutLeftTime;
			}
			// Minutes and whole seconds: 125.7 gives 2 and 5, shown as "02:05". Knockout shows
			// time left instead of elapsed level time.
			int minute=(int)(curGameTime/60);
            int second=(int)(curGameTime%60);
            timeValue.text = minute.ToString("00") + ":" + second.ToString("00");
			if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			{
				// The knockout hint shows in the last six seconds with the truncated value (5.9
				// shows 5), and hides at zero or above six.
				if(GameController.instance.knockOutLeftTime>0 && GameController.instance.knockOutLeftTime<=6)
				{
					if(!timeHintInKnockOut.active)
					{
						timeHintInKnockOut.SetActiveRecursively(true);
					}
					showOutTimeHint((int)GameController.instance.knockOutLeftTime);
				}
				else
				{
					if(timeHintInKnockOut.active)
					{
						hideOutTimeHint();
					}
				}
			}
		}
		else
		{
			float curGameTime = GameController.instance.timeTrailTimeLeft;
			int minute=(int)(curGameTime/60);
			int second=(int)(curGameTime%60);
			timeValue.text = minute.ToString("00") + ":" + second.ToString("00");
			// At six seconds or less the hint shows the seconds part and the timer turns red on
			// first activation; above six both revert.
			if(curGameTime<=6)
			{
				if(!timeHintInTimaTrail.transform.gameObject.active)
				{
					timeHintInTimaTrail.transform.gameObject.SetActiveRecursively(true);
					timeValue.color = new Color(1,0,0,1);
				}
				showTimeTrailHint(second);
			}
			else
			{
				if(timeHintInTimaTrail.transform.gameObject.active)
				{
					hideTimeTrailHint();
					timeValue.color = new Color(0.39f,0.39f,0.39f,1);
				}
			}
            
		}
        
        // Before the start, the rank label shows the total number of racers.
        if (GameController.instance.startRace)
        {
            rank.text = GameController.instance.getMotoRank(GameController.instance.playerLoadID).ToString();
        }
        else {
            rank.text = GameController.motoNum.ToString();
        }
		
		
        if (playerMoto != null)
        {
            if (playerMoto.isWrongDirection)
            {
                wrongDirection.enabled = true;
            }
            else
            {
                wrongDirection.enabled = false;
            }
        }
			
		
	}
    private void switchVision(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            GameController.instance.isSwitchVision = true;
        }
        else {
            GameController.instance.isSwitchVision = false;
        }
    }
    /// <summary>
    /// Releasing clears all three flags, so throttle stops even for a press that began before the
    /// start. The tutorial hook fires on each press until tutorial 3 is passed.
    /// </summary>
    private void addSpeed(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            isBtAddSpeedPressed = true;
            if (GameController.instance.startRace)
            {
                isAddSpeed = true;
            }
            else {
                isReadyAddSpeed = true;
            }
            if (!GameData.hasPassTutorial[3])
            {
                TurtorialManager.instance.onButtonClick();
            }
        }
        else {
            isBtAddSpeedPressed = false;
            isAddSpeed = false;
            isReadyAddSpeed = false;
        }
       
    }
    /// <summary>
    /// FixedUpdate ramps speedRatio toward -1 while this flag holds; the tutorial hook fires until
    /// tutorial 7 is passed.
    /// </summary>
    private void reduceSpeed(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            isReduceSpeed = true;
            if (!GameData.hasPassTutorial[7])
            {
                TurtorialManager.instance.onButtonClick();
            }
        }
        else {
            isReduceSpeed = false;
        }
    }
    
    void pause(GameObject obj)
    {
    	AudioController.instance.play(AudioType.Button_Press);
        GameController.instance.setState(GameState.Pause);
    }
	
	public void showLaps()
	{
		if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
		{
			// Knockout has no lap count, so the label is fixed at "0/0".
			lapsValue.text = "0/0";
		}
		else
		{
			// With 3 laps, 2 passed shows "3/3" and the final-lap banner; 3 passed gives 4,
			// clamped to "3/3" with no banner.
			if(GlobalData.currentPlayMethod != PlayMethod.KnockOut && playerMoto.hasPassedLaps+1==GlobalData.laps)
			{
				showFinalLap();
			}
			int curLaps = playerMoto.hasPassedLaps+1;
			if(curLaps>GlobalData.laps)
			{
				curLaps = GlobalData.laps;
			}
			lapsValue.text = curLaps.ToString()+"/"+GlobalData.laps.ToString();
		}
	}
	public void showStartTime(int time)
	{
		// Plays the 3-2-1 sound while startRaceTime is above 0, otherwise the go sound. time 2
		// hides green and yellow, time 1 hides only green, and any other value changes no light.
		if(GameController.instance.startRaceTime>0)
		{
			AudioController.instance.play(AudioType.CountDown321);
		}
		else
		{
			AudioController.instance.play(AudioType.CountDownGo);
		}
		countStartTime.gameObject.SetActiveRecursively(true);
		if(time == 2)
		{
			greenLight.SetActiveRecursively(false);
			yellowLight.SetActiveRecursively(false);
		}
		else if(time == 1)
		{
			greenLight.SetActiveRecursively(false);
		}
	}
	public void hideStartTime()
	{
		countStartTime.gameObject.SetActiveRecursively(false);
	}
    void FixedUpdate()
    {
        // Turns a press held through the start into acceleration once startRace becomes true.
        if (!isAddSpeed && isBtAddSpeedPressed && GameController.instance.startRace)
        {
            isAddSpeed = true;
        }


        

        // Touch input on Android only; every other platform reads Unity's axes and the Jump
        // button.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GlobalData.isGravityControl)
            {
                directionRatio =GravityControl.instance.inputRatio;
            }
            else {
                directionRatio = directionJoy.joyStickPosX;
            }
            
            // In FixedUpdate, Time.deltaTime is the fixed step: with acc 2 and 0.02 s steps the
            // ratio rises 0.04 per step and reaches 1 after 25. Holding brake as well stops the
            // rise.
            if (isAddSpeed)
            {
                if (!isReduceSpeed)
                {
                    speedRatio += Time.deltaTime * acc;
                    if (speedRatio > 1)
                    {
                        speedRatio = 1;
                    }
                }
                
            }
            else {
                // Releasing throttle drops any positive ratio straight to 0 rather than ramping it
                // down.
                if (speedRatio > 0)
                {
                    speedRatio = 0;
                }
            }
            // Brake ramps down at the same rate to -1, and releasing it clears only negative
            // values; isBrake is not set on this path.
            if (isReduceSpeed)
            {
                speedRatio -= Time.deltaTime * acc;
                if (speedRatio < -1)
                {
                    speedRatio = -1;
                }
            }
            else
            {
                if (speedRatio < 0)
                {
                    speedRatio = 0;
                }
            }
        }
        else
        {
            // Get the horizontal and vertical axis.
            // By default they are mapped to the arrow keys.
            // The value is in the range -1 to 1

            directionRatio = Input.GetAxis("Horizontal");
            speedRatio = Input.GetAxis("Vertical");

            isBrake = Input.GetButton("Jump");
        }


	
	}
}
