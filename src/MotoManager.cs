/*
 * Sets up and drives one motorbike and its rider animation. Start calls init only when
 * testTrackLength is set. init wires MotorController into MotoCollider and AIControl, applies
 * materials and colour, and configures the rider's animation clips. Each FixedUpdate after the
 * race starts, and unless the bike is crashed, input from the UI or AIControl is copied into
 * motoCtrl and the rider animation is chosen. On a crash, crashAnimation freezes the bike and
 * schedules renewDrive, which restores it, blinks the body and ignores bike-versus-bike collisions
 * for three seconds. reset restores the same state at once.
 */
using UnityEngine;

public class MotoManager : MonoBehaviour {

	[HideInInspector]
	public MotorController motoCtrl;
	[HideInInspector]
	public MotoCollider motoCol;
	[HideInInspector]
	public AIControl motoAI;

	public PlayerControl playerCtrl;
	private Transform player;

	public FreezeCollider freezeCol;

	public GameObject[] rendersObj;
	public GameObject boli;
	public GameObject[] wheels;

	public GameObject motoBody;
	
	/// <summary>
	/// Records which animation was last cross-faded, so animationControl does not restart the same
	/// clip every physics step.
	/// </summary>
	private enum PlayerState{Stop, NormalRide, TurnLeft, Back, TurnRight};
	/// <summary>
	/// Clips are used by index. Indices 0 to 7 sit on layer 1 and blend; 8 and 9 sit on layer 2 and
	/// play additively. Indices 4 and 5 loop at double speed.
	/// </summary>
	private string[] animationName = new string[]{"qibu", "tingche", "youzhuan", "zuozhuan", "daoche_you", "daoche_zuo", 
		"guding", "tingche_zhanli", "jiasu", "jiansu"};

	public float crashAnimationTime = 2f;

	public int colorIndex;

	/// <summary>
	/// hasGo records whether the start clip has played since the last stop. isAddSpeed and
	/// isReduceSpeed mark which additive clip, 8 or 9, is active; they are never both true after a
	/// change.
	/// </summary>
	private bool hasGo = false;
	private bool isAddSpeed = false;
	private bool isReduceSpeed = false;

	private PlayerState playerAnimState;

	private Material motoSpecialMat;

	void Start(){
		if(GameController.instance.testTrackLength){
			init();
		}
	}

	//初始化moto
	public void init(){
		motoCtrl = transform.GetComponent<MotorController>();
		motoCol = transform.GetComponent<MotoCollider>();
		motoCol.motoCtrl = motoCtrl;


		if(motoCtrl != null){
			motoCtrl.init();
			if(motoCtrl.isAI){
				motoAI = transform.GetComponent<AIControl>();
				motoAI.motoCtrl = motoCtrl;
				motoAI.init();
			}
		}

		//颜色设定
		if(!motoCtrl.isAI){
			colorIndex = GlobalData.currentColorIndex;
		}

		playerCtrl.setPlayerTexture(colorIndex);

		if(GlobalData.isGoodDevice){
			int index = GlobalData.currentPlayerMotoID;

			if(motoCtrl.isAI)
				index = GameController.instance.aiID;
			
			// The file suffix is ID+1, so moto ID 0 loads motoNormalShader1. AI bikes use
			// GameController.aiID instead.
			motoSpecialMat = Resources.Load("materials/motoNormalShader" + (index + 1).ToString()) as Material;

			for(int i = 0; i < rendersObj.Length; i++){
				rendersObj[i].renderer.sharedMaterial = motoSpecialMat;
			}

			if(boli != null){
				boli.renderer.material = Resources.Load("materials/boli") as Material;
			}

			Material specialWheelMat = Resources.Load("materials/motoWheelShader" + (index + 1).ToString()) as Material; 
			
			for(int i = 0; i < wheels.Length; i++){
				wheels[i].renderer.material = specialWheelMat;
			}
		}
		
		// In Unity, renderer.material gives each renderer its own material copy, so this tint
		// affects only this bike.
		for(int i = 0; i < rendersObj.Length; i++){
			rendersObj[i].renderer.material.SetColor("_Color", GlobalData.motoColor[colorIndex]);
		}

		player = playerCtrl.transform;


		for(int i = 0; i < animationName.Length; i++){
			if(i != 4 && i != 5){
				player.animation[animationName[i]].wrapMode = WrapMode.ClampForever;
			}else{
				player.animation[animationName[i]].wrapMode = WrapMode.Loop;
				player.animation[animationName[i]].speed = 2f;
			}
			
			if(i > 7){
				player.animation[animationName[i]].layer = 2;
				player.animation[animationName[i]].blendMode = AnimationBlendMode.Additive;
			}else{
				player.animation[animationName[i]].layer = 1;
				player.animation[animationName[i]].blendMode = AnimationBlendMode.Blend;
			}
		}
		
		// The bike starts in the stopped clip with the slow-down overlay marked active, so the
		// first fast run triggers clip 8.
		player.animation.CrossFade(animationName[1], 0.5f);
		isReduceSpeed = true;
	}

	//重置
	public void reset(){

		//controller
		if(motoCtrl != null){
			motoCtrl.reset();
			if(motoCtrl.isAI){
				motoAI.reset();
			}
		}

		freezeCol.reset();

		//player
		playerCtrl.reset();

		player.animation.CrossFade(animationName[1], 0.5f);
		isReduceSpeed = true;
		isAddSpeed = false;
		
		// Cancels any pending renewDrive, blink or collider re-enable from an earlier crash. The
		// state is then restored immediately, without renewDrive's blinking or its three-second
		// collision gap.
		CancelInvoke();
		motoCtrl.isCrash = false;
		freezeCol.setColliderSize(false);
		player.animation.enabled = true;
		playerCtrl.renewDrive();
		freezeCol.enabled = true;
		motoCtrl.enabled = true;

		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();

		motoCol.isInCollision = false;

		if(motoCtrl.isAI){
			if(motoAI != null)
			motoAI.enabled = true;
		}else{
			GameController.instance.enableCameraControl();
			GameController.instance.setToNormalScreen();
		}

		activeCollider();
		activeBody();

		motoCol.isInCollision = false;
	}

	void FixedUpdate(){

		// Runs once the race has started, or at any time in track-length test mode.
		if(!GameController.instance.testTrackLength && !GameController.instance.startRace) return;

		if(!motoCtrl.isCrash){
			setMotoCtrlData();

			//player
			animationControl();
		}
	}

	void animationControl(){
		// player turns.
		if(motoCtrl.speed > 2f){
			if(motoCtrl.currentGear > 0){
				if(motoCtrl.speed > 50f){
					if(motoCtrl.steer > 0.05f){
						if (playerAnimState != PlayerState.TurnRight){
							player.animation.CrossFade(animationName[2], 0.5f);
							playerAnimState = PlayerState.TurnRight;
						}
					}else if(motoCtrl.steer < -0.05f){
						if (playerAnimState != PlayerState.TurnLeft){
							player.animation.CrossFade(animationName[3], 0.5f);
							playerAnimState = PlayerState.TurnLeft;
						}
					}else{
						if (playerAnimState != PlayerState.NormalRide){
							player.animation.CrossFade(animationName[6], 1f);
							playerAnimState = PlayerState.NormalRide;
						}
					}
					
					if(!isAddSpeed){
						player.animation.CrossFade(animationName[8], 0.5f);
						isAddSpeed = true;
						isReduceSpeed = false;
					}
				}else{
					if(!hasGo){
						hasGo = true;

						player.animation.CrossFade(animationName[0], 0.5f);
						
						if(playerAnimState == PlayerState.Stop) 
							playerAnimState = PlayerState.NormalRide;
					}else if(playerAnimState != PlayerState.NormalRide){
						player.animation.CrossFade(animationName[6], 1f);
						playerAnimState = PlayerState.NormalRide;
					}
					
					if(!isReduceSpeed){
						player.animation.CrossFade(animationName[9], 0.5f);
						isReduceSpeed = true;
						isAddSpeed = false;
					}
				}
			}else{
				if(motoCtrl.speed > 1f && playerAnimState != PlayerState.Back){
					if(motoCtrl.steer > 0){
						player.animation.CrossFade(animationName[4], 0.5f);
					}else{
						player.animation.CrossFade(animationName[5], 0.5f);
					}
					playerAnimState = PlayerState.Back;
				}
			}
		}else{
			// After the Back state, the standing clip plays and the state becomes Stop, so the
			// block below is skipped on this step.
			if(playerAnimState == PlayerState.Back){
				player.animation.CrossFade(animationName[7], 0.5f);
				playerAnimState = PlayerState.Stop;
			}

			if(playerAnimState != PlayerState.Stop){
				player.animation.CrossFade(animationName[1], 0.5f);
				playerAnimState = PlayerState.Stop;
				hasGo = false;
			}
		}
	}

	void setMotoCtrlData(){
		//赋值
		motoCtrl.steer = 0;
		motoCtrl.accel = 0;
		motoCtrl.brake = false;
		
		if(!motoCtrl.isAI){
			if(GlobalData.isGravityControl){
				// Steering goes through a response curve, chosen by whether gravity or joystick
				// control is active.
				motoCtrl.steer = GameController.instance.gravityControlCurve.Evaluate(UIPlay.directionRatio);
			}else{
				motoCtrl.steer = GameController.instance.joyControlCurve.Evaluate(UIPlay.directionRatio);
			}
			
			motoCtrl.accel = UIPlay.speedRatio;
			motoCtrl.brake = UIPlay.isBrake;

			// A slow-down request from the UI forces braking, but only in forward gears.
			if(UIPlay.instance.isReduceSpeed && motoCtrl.currentGear > 0){
				motoCtrl.brake = true;
			}
		}else{
			if(motoAI == null){
				motoAI = transform.GetComponent<AIControl>();
				return;
			}
			motoCtrl.steer = motoAI.steer;
			motoCtrl.accel = motoAI.accel;
			motoCtrl.brake = motoAI.isBrake;
		}
	}

	//车子碰撞摔倒动画
	public void crashAnimation(Vector3 relativeVelocity){
		// Velocity and control data are cleared before MotorController is disabled. The rider's
		// animation is turned off so crashStrike can throw it with relativeVelocity.
		freezeCol.enabled = false;
		freezeCol.setColliderSize(true);
		motoCtrl.rigidbody.velocity = Vector3.zero;
		motoCtrl.resetControlData();
		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();
		motoCtrl.enabled = false;
		
		AudioController.instance.stop(AudioType.Shatu);

		if(motoCtrl.engineAudio != null)
			motoCtrl.engineAudio.Stop();
		
		if(motoCtrl.isAI){
			motoAI.enabled = false;
		}else{
			GameController.instance.disableCameraControl(transform);
		}

		player.animation.enabled = false;
		playerCtrl.crashStrike(relativeVelocity);

		// Invoke calls by method name, so renaming renewDrive would silently stop the bike from
		// recovering.
		Invoke("renewDrive", crashAnimationTime);
	}

	public void renewDrive(){
		motoCtrl.isCrash = false;
		freezeCol.setColliderSize(false);
		player.animation.enabled = true;
		playerCtrl.renewDrive();
		freezeCol.enabled = true;
		motoCtrl.enabled = true;

		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();
		
		motoCtrl.resetAfterCrash();
		motoCol.isInCollision = false;

		if(motoCtrl.isAI){
			if(motoAI != null)
			motoAI.enabled = true;
		}else{
			GameController.instance.enableCameraControl();
			GameController.instance.setToNormalScreen();
			UIPlay.instance.enableControl();
		}

		// Collisions between bikes stay off for three seconds, covering the blinking below.
		// Physics.IgnoreLayerCollision acts on whole layers, so this affects every bike on the
		// Moto and PlayerMoto layers.
		setCollider();

		// With i from 1 to 3, the body hides at 0.5, 1.5 and 2.5 seconds and reappears at 1, 2 and
		// 3 seconds.
		for(int i = 1; i <= 3; i++){	//恢复后身体闪烁3次
			Invoke("hideBody",  i - 0.5f);
			Invoke("activeBody", i);
		}
	}

	void setCollider(){
		//暂时取消碰撞
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Moto"), LayerMask.NameToLayer("PlayerMoto"), true);
		Invoke("activeCollider", 3f);
	}

	public void activeCollider(){
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Moto"), LayerMask.NameToLayer("PlayerMoto"), false);
	}

	//闪烁
	void hideBody(){
		// Hides the bike and rider meshes. For the player, the shared shadow object is hidden too.
		motoBody.gameObject.SetActiveRecursively(false);
		playerCtrl.playerMesh.gameObject.active = false;

		//shadow
		if(!motoCtrl.isAI && Shadow.instance != null){
			Shadow.instance.gameObject.SetActiveRecursively(false);
		}
	}

	void activeBody(){
		motoBody.gameObject.SetActiveRecursively(true);
		playerCtrl.playerMesh.gameObject.active = true;

		//shadow
		if(!motoCtrl.isAI && Shadow.instance != null){
			Shadow.instance.gameObject.SetActiveRecursively(true);
		}
	}
}
