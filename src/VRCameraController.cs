/*
 * Drives the rider in an endless-road game. Each frame it speeds up or brakes currentSpeed and
 * steers from VRInputController.ratioX through VRGameController's curve. It then moves the
 * transform and adds the distance to the score. Distance and time counters ask the coin and oil
 * pools to place pickups ahead and raise canSpawnAiCar. Trigger contacts set the roadside flags,
 * recycle road segments, collect coins, start an oil boost and, on hitting an AI car, run a crash
 * spin that halts the controller after 1 s and opens the completion UI after 2 s. LateUpdate rolls
 * the cameras and back UI toward the turn, and reset restores the start state for another run.
 */
using UnityEngine;
using System.Collections;

public class VRCameraController : MonoBehaviour
{
	private Transform thisTransform;	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. Other controllers reach the rider through this.
	/// </summary>
	public static VRCameraController instance;
	public float height;
	public Transform moveDirTrans;
	public float motorAcc;
	public float maxSpeed;
	public float brakeAccWhenCollider;
	public float minSpeed = 20;
	private Vector3 moveDirection = Vector3.forward;
	Vector3 originPos;
	[HideInInspector]
	public float currentSpeed;
	[HideInInspector]public Vector3 deltaMove = Vector3.zero;
	[HideInInspector]public bool isCollideLeftSide;
	[HideInInspector]public bool isCollideRightSide;
	public float maxAngleY = 20;
	public float motoMaxAnglez = 10.0f;
	public float motoAngleLerpzSpeed = 5.0f;
	public Transform motoBackUI;
	public UILabel speedLabel;
	public UILabel disLabel;
	public UILabel coinLabel;
	public float maxSpeedWhenAddOil = 100;
	private float pitchK;
	private float pitchB;
	public float maxPitch = 1.2f;
	public float minPitch = 0.6f;
	public bool canSpawnAiCar;
	public float spawnAiDis = 20;
	public float[] spawnAiDisDiffStage = new float[]{20,15,10};
	private float hasPassDis;
	[HideInInspector]
	public bool isPlayCrashAnim;
	[HideInInspector]
	public bool hasStop;
	public float cameraRotateSpeedWhenCrash = 10.0f;
	public float shakeTime = 0.5f;
	private float hasShakeTime;
	private float anglex;
	private float angleyz;
	private float setCoinDisCount;
	public float setCoinDis = 200;
	
	/// <summary>
	/// Four lane x positions. Random.Range(0,4) uses the int overload, so it picks indices 0 to 3.
	/// </summary>
	private float[] roadPos = new float[]{26,31,36,41};
	public float leftOffsetSpeed = 1.0f;
	public float setOilTime = 10;
	private float hasPassSetOilTime;
	
	public AudioSource background;
	public AudioSource engineAudio;
	public GameObject speedEffect;
	public Transform playerCamera;
	public Transform skyCamera;
	private float wantedAnglez;
	private float wantedMotoAnglez;
	private float currentAnglez;
	private float currentMotoAnglez;
	public float shakeDistance = 10;
	public float shakeEuler = 10;
	public float rotateDamping = 5;
	public float maxOffsetAnglz = 10;
	public float oilMaxSpeedTime = 5;
	private bool isOilReduceSpeed;

	private float wantedAngle;
	public Transform fakeTransForTurn;
	public float turnSpeed = 10;
	public AudioSource crashAudio;

	private bool isAddOilSpeed;
	public UISprite coinObj;
	private float hideCoinTime;
	public AudioSource coinSound;
	public GameObject uiPlay;
	private int currentCoin;
	
	void Awake()
	{

		instance = this;
	}
	void OnDestroy()
	{
		instance = null;
	}
	void Start ()
	{
		thisTransform = transform;
		currentSpeed = minSpeed;
		// originPos is taken after the height is applied, so reset returns the rider to this
		// height.
		transform.position = new Vector3(transform.position.x,height,transform.position.z);
		originPos = transform.position;
		coinLabel.text = currentCoin.ToString();
		coinObj.gameObject.SetActiveRecursively(false);
		// The first oil is placed 1050 to 1100 units ahead of the rider.
		VROilPool.instance.setOil(new Vector3(roadPos[Random.Range(0,4)],0,thisTransform.position.z+1000 + Random.Range(50f,100f)));
		// This maps speed linearly to engine pitch. With minSpeed 20, maxSpeedWhenAddOil 100,
		// minPitch 0.6 and maxPitch 1.2: K = 0.6/80 = 0.0075 and B = 1.2 - 0.75 = 0.45, so speed
		// 20 gives pitch 0.6 and speed 100 gives 1.2.
		pitchK = (maxPitch - minPitch)/(maxSpeedWhenAddOil - minSpeed);
		pitchB = maxPitch - pitchK * maxSpeedWhenAddOil;
		speedEffect.SetActiveRecursively(false);
		spawnAiDis = spawnAiDisDiffStage[0];
	}

	void Update ()
	{
		if(hasStop)
			return;
		// During the crash the rider drifts forward at 10 units/s and spins. The roll and yaw spin
		// five times faster than the pitch. The shake runs only for the first shakeTime seconds.
		if(isPlayCrashAnim)
		{
			if(hasShakeTime < shakeTime)
			{
				shake();
				hasShakeTime += Time.deltaTime;
			}
			thisTransform.position += Vector3.forward * Time.deltaTime * 10;
			anglex = cameraRotateSpeedWhenCrash * Time.deltaTime;
			angleyz = cameraRotateSpeedWhenCrash * Time.deltaTime * 5;
			thisTransform.localEulerAngles += new Vector3(anglex,angleyz,angleyz);
			skyCamera.localEulerAngles += new Vector3(anglex,angleyz,angleyz);
			return;
		}
		if(isCollideLeftSide || isCollideRightSide)
		{
			colliderBrake();
		}
		else
		{
			addSpeed();
		}
		directionControl();
		// fakeTransForTurn holds the smoothed yaw, and moveDirTrans carries only that yaw as the
		// heading.
		moveDirTrans.localEulerAngles = Vector3.up * fakeTransForTurn.localEulerAngles.y;
		// While touching a side and still steering into it, the rider moves straight forward, so
		// it slides along the barrier instead of crossing it.
		if(isCollideLeftSide && (moveDirTrans.localEulerAngles.y < 0 || moveDirTrans.localEulerAngles.y > 300) || isCollideRightSide && moveDirTrans.localEulerAngles.y > 0 && moveDirTrans.localEulerAngles.y < 90)
		{
			moveDirection = Vector3.forward;
		}
		else
		{
			moveDirection = moveDirTrans.forward;
		}
		deltaMove = currentSpeed * Time.deltaTime * moveDirection;
		thisTransform.position += deltaMove;
		// With no steering input and no left-side contact, the rider slowly drifts left at
		// leftOffsetSpeed.
		if(!isCollideLeftSide && Mathf.Abs(VRInputController.ratioX)<0.001f)
			thisTransform.position += Time.deltaTime * leftOffsetSpeed * Vector3.left;
		hasPassDis += currentSpeed * Time.deltaTime;
		VRGameController.instance.currentScore += currentSpeed * Time.deltaTime;
		setCoinDisCount += currentSpeed * Time.deltaTime;
		disLabel.text = ((int)VRGameController.instance.currentScore).ToString();
		// The shown km/h is currentSpeed times 1.5; for example, 60 shows as "090km/h".
		speedLabel.text = (currentSpeed * 1.5f).ToString("000") + "km/h";
		// Every spawnAiDis units travelled this raises canSpawnAiCar and restarts the count.
		if(hasPassDis >= spawnAiDis)
		{
			hasPassDis = 0;
			canSpawnAiCar = true;
		}
		if(setCoinDisCount >= setCoinDis)
		{
			setCoinDisCount = 0;
			// Every setCoinDis units a coin is placed 200 units ahead in a random lane.
			VRCoinPool.instance.setCoin(new Vector3(roadPos[Random.Range(0,4)],0,thisTransform.position.z+200));
		}
		hasPassSetOilTime += Time.deltaTime;
		// Every setOilTime seconds another oil is placed 1050 to 1100 units ahead.
		if(hasPassSetOilTime > setOilTime)
		{
			hasPassSetOilTime = 0;
			VROilPool.instance.setOil(new Vector3(roadPos[Random.Range(0,4)],0,thisTransform.position.z+1000 + Random.Range(50f,100f)));
		}
		// This counts down the 3 seconds set on coin pickup, then hides the coin icon.
		if(hideCoinTime > 0)
		{
			hideCoinTime -= Time.deltaTime;
			if(hideCoinTime <= 0)
			{
				hideCoinTime = 0;
				coinObj.gameObject.SetActiveRecursively(false);
			}
		}
		engineAudio.pitch = pitchK * currentSpeed + pitchB;
	}

	void LateUpdate()
	{
		if(hasStop)
			return;
		if(isPlayCrashAnim)
		{
			return;
		}
		// A yaw between 0 and 90 means turning right, which gives a negative roll. A yaw above 300
		// means turning left, which gives a positive roll. Between those values the previous
		// targets are kept, and the steering magnitude scales the roll.
		if(moveDirTrans.localEulerAngles.y > 0 && moveDirTrans.localEulerAngles.y < 90)
		{
			wantedAnglez = -Mathf.Abs(VRInputController.ratioX) * maxOffsetAnglz;
			wantedMotoAnglez = -Mathf.Abs(VRInputController.ratioX) * motoMaxAnglez;
		}
		else if(moveDirTrans.localEulerAngles.y < 0 || moveDirTrans.localEulerAngles.y > 300)
		{
			wantedAnglez = Mathf.Abs(VRInputController.ratioX) * maxOffsetAnglz;
			wantedMotoAnglez = Mathf.Abs(VRInputController.ratioX) * motoMaxAnglez;
		}
		// LerpAngle eases toward the target roll each frame, so the tilt follows steering
		// smoothly.
		currentAnglez = Mathf.LerpAngle(currentAnglez,wantedAnglez,Time.deltaTime * rotateDamping);
		currentMotoAnglez = Mathf.LerpAngle(currentMotoAnglez,wantedMotoAnglez,Time.deltaTime * motoAngleLerpzSpeed);
		playerCamera.eulerAngles = new Vector3(playerCamera.eulerAngles.x,playerCamera.eulerAngles.y,currentAnglez);
		skyCamera.eulerAngles = playerCamera.eulerAngles;
		motoBackUI.localEulerAngles = new Vector3(0,0,currentMotoAnglez);
	}

	public void shake()
	{
		// The offsets are random and scaled by deltaTime. They add up frame after frame and are
		// only cleared by reset. The back UI moves sideways by 1000 times the x offset.
		Vector3 shakeDis = Random.insideUnitSphere * Time.deltaTime * shakeDistance;
		Vector3 shakeAngle = Random.insideUnitSphere * Time.deltaTime * shakeEuler;

		playerCamera.localPosition += shakeDis;
		playerCamera.localEulerAngles += shakeAngle;
		skyCamera.localPosition += shakeDis;
		skyCamera.localEulerAngles += shakeAngle;
		motoBackUI.localPosition += new Vector3(shakeDis.x * 1000,0,0);
	}

	/// <summary>
	/// any directions can be break.
	/// </summary>
	void colliderBrake()
	{
		// Speed never drops below minSpeed from scraping a side, and it is never raised here
		// either.
		if(currentSpeed <= minSpeed)
			return;

		currentSpeed -= Time.deltaTime * brakeAccWhenCollider;
		if(currentSpeed < minSpeed)
			currentSpeed = minSpeed;
	}

	IEnumerator startReduceSpeed()
	{
		// After oilMaxSpeedTime seconds the boost ends and the ramp back down toward maxSpeed
		// begins.
		yield return new WaitForSeconds(oilMaxSpeedTime);
		isAddOilSpeed = false;
		isOilReduceSpeed = true;
		speedEffect.SetActiveRecursively(false);
	}

	void addSpeed()
	{
		if(isAddOilSpeed)
		{
			// The boost climbs at (maxSpeedWhenAddOil - maxSpeed) per second, so going from
			// maxSpeed to the cap takes about one second. Once clamped, the speed holds at the cap
			// until the coroutine starts the ramp down.
			currentSpeed += Time.deltaTime * (maxSpeedWhenAddOil - maxSpeed);
			if(currentSpeed > maxSpeedWhenAddOil)
			{
				currentSpeed = maxSpeedWhenAddOil;
				isAddOilSpeed = false;
			}
		}
		else if(isOilReduceSpeed && currentSpeed > maxSpeed)
		{
			// The ramp down uses the same rate as the climb. It ends at maxSpeed and clears the
			// flag.
			currentSpeed -= Time.deltaTime * (maxSpeedWhenAddOil - maxSpeed);
			if(currentSpeed < maxSpeed)
			{
				currentSpeed = maxSpeed;
				isOilReduceSpeed = false;
			}
		}
		else
		{
			// Normal acceleration at motorAcc applies only below maxSpeed.
			if(currentSpeed >= maxSpeed)
				return;

			currentSpeed += Time.deltaTime * motorAcc;
			if(currentSpeed > maxSpeed)
			{
				currentSpeed = maxSpeed;
			}
		}
	}

	void directionControl()
	{
		// The curve reshapes ratioX, which lies in -1 to 1, before scaling by maxAngleY. The yaw
		// then eases toward that target at turnSpeed.
		wantedAngle = VRGameController.instance.directionCtrl.Evaluate(VRInputController.ratioX) * maxAngleY;
		fakeTransForTurn.localEulerAngles = Vector3.up * Mathf.LerpAngle(fakeTransForTurn.localEulerAngles.y,wantedAngle,turnSpeed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("LeftSide"))
		{
			isCollideLeftSide = true;
		}
		else if(other.CompareTag("RightSide"))
		{
			isCollideRightSide = true;
		}
		if(other.CompareTag("RoadEnd"))
		{
			VRRoadManager.instance.setRoad();
		}
		// The flags limit a run to one crash. The string-named Invoke calls halt the rider at 1 s
		// and show the results at 2 s.
		if(other.CompareTag("AICar") && !isPlayCrashAnim && !hasStop)
		{
			engineAudio.Stop();
			background.Stop();
			crashAudio.Play();
			isPlayCrashAnim = true;
			currentSpeed = 0;
			speedLabel.text = "0km/h";
			Invoke("stopPlayCrash",1.0f);
			Invoke("showComplete",2f);
		}
		if(other.CompareTag("Coin"))
		{
			coinObj.gameObject.SetActiveRecursively(true);
			GameData.currentGold++;
			GameData.setGold(GameData.currentGold);
			coinSound.Play();
			currentCoin++;
			coinLabel.text = currentCoin.ToString();
			hideCoinTime = 3;
		}
		if(other.CompareTag("Oil"))
		{
			coinSound.Play();
			speedEffect.SetActiveRecursively(true);
			isAddOilSpeed = true;
			StartCoroutine(startReduceSpeed());
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("LeftSide"))
		{
			isCollideLeftSide = false;
		}
		else if(other.CompareTag("RightSide"))
		{
			isCollideRightSide = false;
		}
	}

	public void setOriginPos(float deltaPosz)
	{
		// Called by VRGameController when z passes maxPosz, so the rider moves back together with
		// the world.
		transform.position -= Vector3.forward * deltaPosz;
	}

	void stopPlayCrash()
	{
		isPlayCrashAnim = false;
		// hasStop makes Update and LateUpdate return at once until reset.
		hasStop = true;
		uiPlay.gameObject.SetActiveRecursively(false);
	}

	public void reset()
	{
		// This cancels any pending oil coroutine so it cannot change speed in the new run.
		StopAllCoroutines();
		hasPassSetOilTime = 0;
		background.Play();
		setCoinDisCount = 0;
		currentCoin = 0;
		currentSpeed = minSpeed;
		moveDirection = Vector3.forward;
		isCollideLeftSide = false;
		isCollideRightSide = false;
		deltaMove = Vector3.zero;
		transform.position = originPos;
		canSpawnAiCar = false;
		hasPassDis = 0;
		isPlayCrashAnim = false;
		hasStop = false;
		hasShakeTime = 0;
		thisTransform.eulerAngles = Vector3.zero;

		skyCamera.localEulerAngles = Vector3.zero;
		skyCamera.localPosition = Vector3.zero;
		playerCamera.localPosition = Vector3.zero;
		playerCamera.localEulerAngles = Vector3.zero;
		anglex = 0;
		angleyz = 0;
		motoBackUI.localEulerAngles = Vector3.zero;
		motoBackUI.localPosition = new Vector3(0,-166,0);
		hideComplete();
		coinLabel.text = currentCoin.ToString();
		disLabel.text = VRGameController.instance.currentScore.ToString();
		coinObj.gameObject.SetActiveRecursively(false);
		isAddOilSpeed = false;
		isOilReduceSpeed = false;
		engineAudio.Play();
		speedEffect.SetActiveRecursively(false);
		spawnAiDis = spawnAiDisDiffStage[0];
	}

	void showComplete()
	{
		uiPlay.gameObject.SetActiveRecursively(false);
		VRGameController.instance.uicomplete.gameObject.SetActiveRecursively(true);
		VRGameController.instance.uicomplete.show();
	}

	void hideComplete()
	{
		uiPlay.gameObject.SetActiveRecursively(true);
		VRGameController.instance.uicomplete.gameObject.SetActiveRecursively(false);
	}
}
