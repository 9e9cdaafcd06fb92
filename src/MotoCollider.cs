/*
 * Decides when one motorbike crashes and tracks its lap progress from Unity physics callbacks. It
 * ignores collisions until MotoManager.init assigns motoCtrl, and it finds motoMana itself in
 * Start. Contacts with anything off the Road layer set isInCollision, which Update polls every
 * frame to crash a bike leaning too far while touching something. Every crash path goes through
 * crash, which hands the knock-down to MotoManager.crashAnimation. Trigger entries toggle the
 * willPassHalfWay/willPassTerminal pair so laps are counted, and in time-trail mode they also add
 * time at flags.
 */
using UnityEngine;

public class MotoCollider : MonoBehaviour {

	[HideInInspector]
	public MotorController motoCtrl;
	[HideInInspector]
	public MotoManager motoMana;

	public LayerMask roadLayer;

	private Rigidbody myRigidbody;
	public bool isInCollision = false;
	
	/// <summary>
	/// Used only for contacts with objects that are neither road nor bike: above this speed the
	/// bike crashes whatever its lean.
	/// </summary>
	public float dangerSpeed = 60f;	//速度过快歪斜时会碰撞（10km/s=36km/h）
	/// <summary>
	/// Roll threshold in degrees. eulerAngles.z is in [0,360), so a lean past it shows as z in
	/// (65,90) on one side or (295,360) on the other; z = 300 is a 60° lean and does not crash.
	/// </summary>
	public float collideMaxAngle = 65f;

	void Start(){
		myRigidbody = GetComponent<Rigidbody>();

		motoMana = transform.GetComponent<MotoManager>();
	}

    void OnCollisionEnter (Collision collision) {
        // motoCtrl stays null until MotoManager.init runs, so earlier contacts are ignored.
        if(!motoCtrl) return;

		if(GameController.instance.hasComplete) return;

        if(collision.gameObject.layer != LayerMask.NameToLayer("Road"))
			isInCollision = true;		//碰到道路侧面或至少两个轮子在道路边缘算车子碰到道路，平时容易入弯时在弯外 

        //车子歪曲碰撞护栏，车子摔倒
		if(transform.eulerAngles.z < 90f && transform.eulerAngles.z > collideMaxAngle || transform.eulerAngles.z > 270f && transform.eulerAngles.z < 360f - collideMaxAngle){
            // Only the player is knocked down here, once, and only by a non-road contact while
            // leaning past collideMaxAngle.
            if( !motoCtrl.isAI && !motoCtrl.isCrash && collision.gameObject.layer != LayerMask.NameToLayer("Road") ) {
                crash();
            }
        }

		if(!motoCtrl.isAI && collision.gameObject.CompareTag("AIMoto")) {
			AudioController.instance.play(AudioType.Collider);
		}

		// Contacts between two AI bikes stop here, so the checks below never knock one AI down
		// because of another.
		if(motoCtrl.isAI && collision.gameObject.CompareTag("AIMoto")) {
			return;
		}

		//逆行中撞击到AIMoto，玩家摔倒
		if(!motoCtrl.isAI && !motoCtrl.isCrash && motoCtrl.isWrongDirection && collision.gameObject.CompareTag("AIMoto")) {
			crash();
			
		}

        // Against other bikes, a crash needs a lean past collideMaxAngle. Any other obstacle
        // crashes the bike above dangerSpeed.
        if(!motoCtrl.isCrash && collision.gameObject.layer != LayerMask.NameToLayer("Road")){
			if(collision.gameObject.layer == LayerMask.NameToLayer("Moto") || collision.gameObject.layer == LayerMask.NameToLayer("PlayerMoto")){
				if(transform.eulerAngles.z < 90f && transform.eulerAngles.z > collideMaxAngle || transform.eulerAngles.z > 270f && transform.eulerAngles.z < 360f - collideMaxAngle){
					crash();
				}
			}
			else if(motoCtrl.speed > dangerSpeed) crash();
			else if(motoCtrl.isAI && collision.gameObject.layer == LayerMask.NameToLayer("PlayerMoto") && motoCtrl.speed > GameController.instance.playerMoto.speed){
                crash();
			}
		}

		
	}

	void OnCollisionExit(Collision collision){
		// Leaving any non-road collider clears the flag that Update polls.
		if(collision.gameObject.layer != LayerMask.NameToLayer("Road")){
			isInCollision = false;
		}
	}

    //车子歪曲撞击侧翻
	void Update(){
        // Re-checked every frame because the lean can pass the threshold after first contact. AI
        // bikes also brake while in contact.
        if(isInCollision) {
            if(transform.eulerAngles.z < 90f && transform.eulerAngles.z > collideMaxAngle || transform.eulerAngles.z > 270f && transform.eulerAngles.z < 360f - collideMaxAngle) {
				if(!motoCtrl.isCrash){
					crash();
				}
			}
            //MotoAI摩托车同玩家碰撞刹车缓冲
            if(motoCtrl.isAI) {
                motoCtrl.brake = true;
            }
        }
	}

	/// <summary>
	/// isCrash is set first so the other checks skip a bike that is already down. Half the velocity
	/// is read here, before crashAnimation runs, and is passed on as the rider's knock-back.
	/// </summary>
	void crash(){
        if(!motoCtrl.isAI) {
		    AudioController.instance.play(AudioType.Shuaidao);
            UIPlay.instance.disableControl();
        }

        motoCtrl.isCrash = true;
        motoCtrl.hitPos = transform.position;

        motoMana.crashAnimation(myRigidbody.velocity * 0.5f);
        if(FXManager.instance != null) {
            FXManager.instance.disableDust();
        }
	}
    

	void OnTriggerEnter(Collider other){

		if(GameController.instance.hasComplete){
			return;
		}

		if( (!motoCtrl.isWrongDirection && motoCtrl.currentGear > 0) || (motoCtrl.isWrongDirection && motoCtrl.currentGear == 0) ){		//设置isWrongDirection后会使其在行进时轻蹭墙面也判断为碰撞，从而被判断走过赛道一趟

			//new track
			if(GlobalData.currentLevel.levelID == 1 && other.name.CompareTo("tempColliderTerminal") == 0 && motoCtrl.willPassTerminal){
				motoCtrl.willPassTerminal = false;
				motoCtrl.willPassHalfWay = true;
				
				if(!motoCtrl.isAI){
					GameController.instance.setState(GameState.Complete);
				}else{
					motoCtrl.hasCompleteRace = true;
				}
				
				return;
			}

			// A terminal crossing counts only while willPassTerminal is set, and colliderHalf sets
			// it. Half then terminal adds one lap, but a second terminal crossing adds nothing
			// until colliderHalf is passed again.
			if(other.name.CompareTo("colliderTerminal") == 0){
				if(motoCtrl.willPassTerminal){
					++motoCtrl.hasPassedLaps;
					motoCtrl.willPassTerminal = false;
					motoCtrl.willPassHalfWay = true;

					if(!motoCtrl.isAI){
						UIPlay.instance.showLaps();
					}else{
						// An AI finishes in Normal mode once hasPassedLaps reaches
						// GlobalData.laps. For the player, only the laps display is updated.
						if(GlobalData.currentPlayMethod == PlayMethod.Normal && motoCtrl.hasPassedLaps >= GlobalData.laps){
							motoCtrl.hasCompleteRace = true;
						}
					}
				}
			}else if(other.name.CompareTo("colliderHalf") == 0){
				if(motoCtrl.willPassHalfWay){
					motoCtrl.willPassHalfWay = false;
					motoCtrl.willPassTerminal = true;
				}
			}
        }   
		
		if(!motoCtrl.isAI){
			// On level 1, brake-zone triggers switch speed detection on and off. Detection is
			// switched on only while tutorial step 7 is unpassed.
			if(GlobalData.currentLevel.levelID == 1){
				if(other.name.CompareTo("colliderEndBrake") == 0){
					GameController.instance.isDetectSpeed = false;
				}else if(!GameData.hasPassTutorial[7] && other.name.CompareTo("colliderStartBrake") == 0){
					GameController.instance.isDetectSpeed = true;
				}
			}

			//time trail		//每经过一次timeFlag时间增加
			if(GlobalData.currentPlayMethod == PlayMethod.TimeTrail && other.name.CompareTo("timeFlag") == 0){
				// The reward is the base time plus the extra time for the current flag index.
				GameController.instance.timeTrailTimeLeft += (GameController.instance.timeRewardInTimeTrail + GameController.instance.timeExtraAddAtCount[TimeFlagTrack.instance.currentIndex]);
				UIPlay.instance.showAddTimeHint(GameController.instance.timeRewardInTimeTrail + GameController.instance.timeExtraAddAtCount[TimeFlagTrack.instance.currentIndex]);

				if(TimeFlagTrack.instance != null){
					if(motoCtrl.hasPassedLaps == GlobalData.laps - 1 && TimeFlagTrack.instance.currentIndex == TimeFlagTrack.instance.timeFlags.Length - 2){		//最后一圈倒数第二个旗帜的时间奖励写死
						TimeFlagTrack.instance.timeFlags[TimeFlagTrack.instance.currentIndex].SetActiveRecursively(false);
						return;																								//解决最后一圈通过倒数第二个旗帜隐藏后下个刷新为第一个而再没有第三个刷新导致无限添加时间
					}
					// The index runs 0 to 3 and wraps, so index 3 becomes 4 and then 0.
					TimeFlagTrack.instance.currentIndex += 1;
					if(TimeFlagTrack.instance.currentIndex >= 4){
						TimeFlagTrack.instance.currentIndex = 0;
					}
					TimeFlagTrack.instance.showTimeFlag(TimeFlagTrack.instance.currentIndex);
				}
			}
		}
	}
}
