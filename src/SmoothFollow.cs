/*
 * A chase camera run in LateUpdate. Each frame it chooses a mode. After the race completes, it
 * drifts to a fixed offset. While isShake is set, it jitters. While GameController.isSwitchVision
 * is set, it looks backward from the look target. Otherwise it follows behind, with field of view,
 * distance and height blended by the speed ratio t. hasInitNormalPos and hasInitBackVision make it
 * snap once when entering a mode before smoothing resumes. The SmoothLookat on the same object is
 * on in normal mode and off in back vision.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	
	private float height;
	/// <summary>
	/// Multiplied by deltaTime to give a lerp fraction. At 60 fps, 5 closes about 8% of the gap
	/// each frame.
	/// </summary>
	public float heightDamping = 5.0f;
	public float rotationDamping = 3.0f;
	
	public float stopSpeed = 1;
	public float MaxSpeedScale = 0.4f;
	public float minSpeedScale = 1;
	
	public MotorController myCtrl = null;
	
	public float cameraField = 10.0f;
	
	public float maxView = 100;
	public float minView = 60;
	
	public float minDis;
	public float maxDis;
	public float minHeight;
	public float maxHeight;
	
	/// <summary>
	/// backVisionHeight sets the height of the backward view, and normalHeight the height for
	/// initPos and the completion view.
	/// </summary>
	public float backVisionHeight;
	public float normalHeight;

	
	private float backAngle = 0;
	
	private Transform myTransform;
	
	
	private SmoothLookat thisLook;
	
	void Awake()
	{
		thisLook = GetComponent<SmoothLookat>();
	}
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		backAngle = 0;
		// Start only positions the camera itself in track-length test mode. Otherwise init must be
		// called once the scene is loaded.
		if(GameController.instance.testTrackLength)
		{
			myCtrl = target.GetComponent<MotorController>();
			initPos();
		}
	}
	
	
	public void init()
	{
		target = SceneLoader.playerMoto.transform;
		myCtrl = target.GetComponent<MotorController>();
		initPos();
	}
	
	/// <summary>
	/// Brings the camera back after endShake disabled it. Clearing hasInitNormalPos makes the next
	/// LateUpdate snap through initPos.
	/// </summary>
	public void reset()
	{
		initPos();
		backAngle = 0;
		isShake = false;
		enabled = true;
		thisLook.enabled = true;
		hasInitNormalPos = false;
		GameController.instance.isSwitchVision = false;
	}
	
	
	/// <summary>
	/// Snaps with no damping. With the target at the origin, yaw 0, distance 10 and normalHeight 3,
	/// the camera lands at (0,3,-10) and then faces thisLook.target.
	/// </summary>
	public void initPos()
	{
		
		height = normalHeight;
		
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		currentRotationAngle = wantedRotationAngle;
		currentRotation = Quaternion.Euler(0, wantedRotationAngle, 0);
		
		currentHeight = wantedHeight;
		
		transform.position = target.position;
		
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x , wantedHeight ,transform.position.z);
		
		transform.LookAt(thisLook.target);
		
	}
	
	
	float t;
	void setSpeedRatio()
	{
		// The ratio is clamped to 0..1. Speed 50 with a max of 100 gives t = 0.5, and any
		// overspeed counts as 1.
		t = Mathf.Clamp01(myCtrl.speed / myCtrl.motoMaxSpeed);
	}
	

	float wantedRotationAngle;
	float wantedHeight;
	
	float currentRotationAngle;
	float currentHeight;
	
	Quaternion currentRotation;
	
	
	// speed effect scale
	float speedEffectRatio;
	
	void setSpeedEffectScale()
	{
		if(GlobalData.isGoodDevice && GameController.instance.speedEffect != null)
		{
			// t = 0 gives scale 1 and t = 1 gives scale 0.4, so the effect shrinks as speed rises.
			speedEffectRatio = 1 - 0.6f * t;
			GameController.instance.speedEffect.transform.localScale = Vector3.one * speedEffectRatio;
		}
	}
	
	
	
	bool hasInitBackVision = false;
	/// <summary>
	/// Places the camera at the look target, raised by backVisionHeight, and turns its yaw 180
	/// degrees from the bike's. SmoothLookat is switched off so this rotation stands.
	/// </summary>
	void initBackVision()
	{
		height = backVisionHeight;
		backAngle = 180;
		wantedRotationAngle = target.eulerAngles.y + backAngle;
		wantedHeight = thisLook.target.position.y + height;
		
		currentRotationAngle = wantedRotationAngle;
		currentHeight = wantedHeight;
		
		transform.position = thisLook.target.position;
		transform.position = new Vector3(transform.position.x , currentHeight , transform.position.z);
		
		transform.eulerAngles = new Vector3(0 , currentRotationAngle , 0);
		
	}
	
	void setBackVision()
	{
		height = backVisionHeight;
		backAngle = 180;
		wantedRotationAngle = target.eulerAngles.y + backAngle;
		wantedHeight = thisLook.target.position.y + height;
		// Smoothing starts from the stored current values, not from the transform.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		transform.position = thisLook.target.position;
		transform.position = new Vector3(transform.position.x , currentHeight , transform.position.z);
		
		transform.eulerAngles = new Vector3(0 , currentRotationAngle , 0);
	}
	
	
	void setPos()
	{
		// Example: with views 60 and 100 and t = 0.5, the field of view is 80.
		camera.fieldOfView = Mathf.Lerp(minView , maxView , t);
		distance = Mathf.Lerp(minDis , maxDis , t);
		height = Mathf.Lerp(minHeight , maxHeight , t);
		

		backAngle = 0;
		
		wantedRotationAngle = target.eulerAngles.y + backAngle;
		wantedHeight = target.position.y + height;
		
		// The current yaw and height are read back from the transform each frame, so the rotation
		// SmoothLookat writes feeds into the next step.
		currentRotationAngle = myTransform.eulerAngles.y;
		currentHeight = myTransform.position.y;
	
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// 旋转量
		currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		myTransform.position = target.position;
		
		myTransform.position -= currentRotation * Vector3.forward * distance;
		myTransform.position = new Vector3(myTransform.position.x , currentHeight ,myTransform.position.z);
	}
	
	
	/// <summary>
	/// The position uses wantedRotationAngle directly. The (1,0,1) offset puts the camera ahead and
	/// to the right in the bike's frame, at maxDis along each axis.
	/// </summary>
	public void setCompletePos()
	{
		
		height = normalHeight;
		distance = maxDis;
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		currentRotationAngle = myTransform.eulerAngles.y;
		currentHeight = myTransform.position.y;
		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, 0.3f * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		currentRotation = Quaternion.Euler(0, wantedRotationAngle, 0);
		myTransform.position = target.position;
		myTransform.position += currentRotation * new Vector3(1,0,1) * distance;
		myTransform.position = new Vector3(myTransform.position.x , currentHeight ,myTransform.position.z);
	}

	[HideInInspector]
	public bool hasInitNormalPos = false;
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// Early out if we don't have a target
		if (!target)
			return;
		
		// When the controller is missing, it is fetched and this frame is skipped.
		if(!myCtrl)
		{
			myCtrl = target.GetComponent<MotorController>();
			Debug.Log("there is no moto controller!");
			return;
		}
		
		
		// Checked before shaking, so a finished race always shows the completion view.
		if(GameController.instance.hasComplete)
		{
			if(!hasInitNormalPos)
			{
				hasInitNormalPos = true;
				thisLook.enabled = true;
			}
			setCompletePos();
			return;
		}
		
		
		// Shaking returns before the speed ratio and speed effect are updated.
		if(isShake)
		{
			shake();
			return;
		}
		
		
		setSpeedRatio();
		
		if(GameController.instance.isSwitchVision)
		{
			if(!hasInitBackVision)
			{
				initBackVision();
				hasInitBackVision = true;
				hasInitNormalPos = false;
				thisLook.enabled = false;
			}
			else
			{
				setBackVision();
			}
		}
		else
		{
			if(!hasInitNormalPos)
			{
				initPos();
				hasInitNormalPos = true;
				hasInitBackVision = false;
				thisLook.enabled = true;
			}
			else
			{
				setPos();
			}
		}
		
		// 吉光片羽的调整
		setSpeedEffectScale();
		
	}
	
	
	
	public float shakeDistance;
	public float shakeEuler;
	public float shakeTime = 1;
	public bool isShake = false;
	
	public void shake()
	{
		// Moves in a random direction inside the unit sphere, scaled by frame time, so the jitter
		// amount does not depend on frame rate.
		myTransform.position += Random.insideUnitSphere * Time.deltaTime * shakeDistance;
		myTransform.eulerAngles += Random.insideUnitSphere *Time.deltaTime * shakeEuler;
	}
	
	public float forwardSpeed;
	
	/// <summary>
	/// Parents the camera to the player so it moves along during the shake. endShake is scheduled
	/// after shakeTime seconds.
	/// </summary>
	public void startShake(Transform player)
	{
		transform.parent = player;
		isShake = true;
		Invoke("endShake" , shakeTime);
	}
	
	/// <summary>
	/// Disables this component, so LateUpdate stops until reset enables it again.
	/// </summary>
	public void endShake()
	{
		transform.parent = null;
		isShake = false;
		enabled = false;
		
		
		GameController.instance.setToBlackScreen();
		
	}
}
