/*
 * Drives a two-wheeled Rigidbody vehicle, under player input or an AIControl component, and tracks
 * where it is on a looped waypoint path. init loads centre, left and right waypoint arrays and
 * marks bend points. Start caches components and builds one WheelCollider per wheel. Update
 * measures speed, distance and time and moves the waypoint cursors, while FixedUpdate runs drive,
 * which shifts gears, sets torque, brake and steer on the colliders, lays the wheel meshes on the
 * ground and sets engine pitch. The public steer, accel and brake fields hold the control input
 * between frames. reset destroys the colliders and rebuilds them a frame later, and the
 * wheelsReady flag keeps drive idle until then.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 摩托车控制器
/// </summary>
public class MotorController : MonoBehaviour
{
	#region 声明变量
	/// <summary>摩托车音调最小值</summary>
	private const float minPitch = 0.5f;
	/// <summary>摩托车音调最大值</summary>
	private const float maxPitch = 1.5f;
	
	/// <summary>
	/// When true, drive skips the player-only speed cap, dust, brake marks and sand audio, and
	/// steers with a fixed 30 degree limit; Update skips the wrong-direction check.
	/// </summary>
	public bool isAI = true;
	/// <summary>
	/// Copied from isAI in init so that reset can restore the starting mode after complete() has
	/// switched the vehicle to AI.
	/// </summary>
	[HideInInspector]
	public bool originIsAI;
	#region 控制和轮胎
	/// <summary>轮胎前置</summary>
	public Transform wheelFront;
	/// <summary>轮胎后置</summary>
	public Transform wheelBack;
	/// <summary>前轮对轮子</summary>
	public Transform axleFront;
	/// <summary>后轮对轮子</summary>
	public Transform axlelBack;
	/// <summary>摩托车转向</summary>
	public Transform motoSteer;
	/// <summary>摩托车声音组件</summary>
	public AudioSource engineAudio;
	#endregion
	#region 变速器
	/// <summary>摩托车扭力</summary>
	[HideInInspector]
	public float curTorque = 0f;
	/// <summary>当前时间</summary>
	private float shiftDelay = 0f;
	/// <summary>马达的RPM</summary>
	[HideInInspector]
	public float motorRPM = 0f;
	/// <summary>速度</summary>
	[HideInInspector]
	public float speed = 0f;
	/// <summary>转向值</summary>
	[HideInInspector]
	public float steer2 = 0f;
	/// <summary>想得到的RPM</summary>
	private float wantedRPM = 0f;
	/// <summary>当前的旋转角</summary>
	private float curRotation = 0f;
	/// <summary>
	/// Cached in Start before drive first runs; Update and drive use it every frame.
	/// </summary>
	private Transform myTransform;
	private Rigidbody myRigidbody;
	/// <summary>悬挂的每个标尺</summary>
	public float suspensionDis = 0.05f;
	/// <summary>标尺弹簧</summary>
	public float springs = 7000f;
	/// <summary>标尺阻尼器数量</summary>
	public float damperNum = 10f;
	/// <summary>是否自动轮半径</summary>
	public bool AutomaticWheelRadius = true;
	/// <summary>轮子的半径</summary>
	public float wheelRadius = 0.25f;
	/// <summary>马达的扭力</summary>
	public float motoTorque = 200f;
	/// <summary>刹车的扭力</summary>
	public float brakeTorque = 500f;
	/// <summary>轮胎的重量</summary>
	public float wheelWeight = 3f;
	/// <summary>旋转中心</summary>
	public Vector3 shiftCentre = new Vector3(0, -0.6f, 0);
	/// <summary>最大的旋转角度</summary>
	public float maxSteerAngle = 35f;
	/// <summary>最大方向盘旋转角度</summary>
	public float maxRotationAngle = 1.5f;
	/// <summary>哪个轮子是摩托车的驱动器？</summary>
	public WheelDriver currentDriver = WheelDriver.Back;
	/// <summary>当前的换挡</summary>
	[HideInInspector]
	public int currentGear = 1;
	/// <summary>减档RPM</summary>
	public float gearDownRPM = 1500f;
	/// <summary>增档RPM</summary>
	public float gearUpRpm = 4000f;
	/// <summary>倒滑RPM</summary>
    public float backOffRpm = 100;
	/// <summary>最大的RPM</summary>
	public float maxRPM = 5500f;
	/// <summary>排挡】速度</summary>
	public float idleRPM = 700f;
	/// <summary>摩擦力</summary>
	public float stiffness = 0.1f;
	/// <summary>横摩擦</summary>
	public float swyStiffness = 0.1f;
	/// <summary>实际车速快慢限制</summary>
	public float sandMaxSpeed = 30f;
	#endregion
	#region AI路径
	/// <summary>所有挡位</summary>
	public float[] gears = new float[] { -5, 9, 4, 3, 2 };
	/// <summary>自动变速</summary>
	public bool automaticGear = true;
	/// <summary>引擎的扭力曲线表</summary>
	private float[] efficiencyTable = new float[] { 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1.0f, 1.0f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.30f, 0.20f, 0.1f, 0.05f };
	/// <summary>效率表的RPM</summary>
	private float efficiencyTableStep = 250f;
	/// <summary>汽车轮子</summary>
	private WheelData[] wheels = new WheelData[2];
	/// <summary>
	/// In degrees. init marks a waypoint as a bend when the angle between the directions to its two
	/// neighbours is below this value. A straight run gives 180, so 173 allows 7 degrees of
	/// deviation.
	/// </summary>
	[HideInInspector]
	/// <summary>急弯道的角度值判定</summary>
	public float bendRoadAngleValue = 173;
	#endregion
	#region 玩家控制的角度值和方向盘值
	/// <summary>摩托车的最大速度</summary>
	public float motoMaxSpeed = 150f;
	[HideInInspector]
	public float currentMaxSpeed;
	/// <summary>每五个点换一次当前的比赛道路</summary>
	private int changeRoadCount = 5;
	[HideInInspector]
	public int hasPassedLaps = 0;
	private Vector3 steerRot;
	/// <summary>
	/// Index into mWayPoints of the point ahead. previousTargetCursor always holds the index just
	/// before it, and after index 0 that is the last index.
	/// </summary>
	[HideInInspector]
	public int currentTargetCursor;
	[HideInInspector]
	public int previousTargetCursor;
	[HideInInspector]
	public Vector3[] mWayPoints;
	[HideInInspector]
	public int wayPointsCount;
	[HideInInspector]
	public Vector3[] lWayPoints;
	[HideInInspector]
	public Vector3[] rWayPoints;
	/// <summary>
	/// One flag per waypoint, in the same order as mWayPoints, filled by init.
	/// </summary>
	[HideInInspector]
	public bool[] isBendRoad;
	/// <summary>
	/// Set for the player each Update by recogniseDirection. Together with currentGear it decides
	/// whether getTarget moves the cursors forward or backward.
	/// </summary>
	[HideInInspector]
	public bool isWrongDirection;
	[HideInInspector]
	public bool willPassTerminal;
	[HideInInspector]
	public bool willPassHalfWay;
	[HideInInspector]
	public int currentLoadID;
	[HideInInspector]
	public int currentMotoID;
	[HideInInspector]
	public bool hasCompleteRace = false;
	/// <summary>
	/// Taken from this object in init; getTarget calls it every changeRoadCount waypoints when isAI
	/// is set.
	/// </summary>
	private AIControl thisAi;
	private Vector3 originPos;
	private Vector3 originAngle;
	/// <summary>车的方向</summary>
	private Vector2 targetToPreviousDirection;
	/// <summary>目标方向</summary>
	private Vector2 targetToMotoDirection;
	/// <summary>上一个目标方向</summary>
	private Vector2 previousTotargetDirection;
	/// <summary>上一个摩托车</summary>
	private Vector2 previousToMotodirection;
	#endregion
	#region 其他
	/// <summary>
	/// While set, Update stops adding time and distance, the engine audio stops, and setAngularDrag
	/// and setMassCenter pick their crash values.
	/// </summary>
	[HideInInspector]
	public bool isCrash;
	/// <summary>车已经行过的路线点数比eg：想到20个点</summary>
	[HideInInspector]
	public float hasPassedPoint = 0;
	/// <summary>没五个点换路 计数</summary>
	private int changeRoadHasCount = 0;
	#endregion
	#region 特效
	/// <summary>
	/// Signed steering input: drive treats values within 0.02 of zero as straight, and the sign
	/// sets the lean direction and the steer angle.
	/// </summary>
	[HideInInspector]
	/// <summary>方向盘位置</summary>
	public float steer;
	/// <summary>
	/// Throttle input. Negative values brake in forward gears and drop into reverse near
	/// standstill; positive values drive.
	/// </summary>
	[HideInInspector]
	/// <summary>速度</summary>
	public float accel = 0;
    [HideInInspector]
    /// <summary>刹车</summary>
	public bool brake = false;
	/// <summary>英里</summary>
	[HideInInspector]
	public float distance;
	/// <summary>比赛的时间</summary>
	[HideInInspector]
	public float hasPassedTime;
	/// <summary>
	/// Position at the last counted Update, used to compute deltamove.
	/// </summary>
	private Vector3 oldPos;
	private Vector3 deltamove = Vector3.zero;
	private Vector3 dustAngle = Vector3.zero;
	/// <summary>转弯减速的比率</summary>
	[HideInInspector]
	public float benRoadSpeedRatio = 0.8f;
	/// <summary>拐弯指向目标的速度</summary>
	public float colTurnSpeed = 3f;
	/// <summary>观察对象是否转</summary>
	private bool isTurn;
	/// <summary>正常时间</summary>
	private float now;
	/// <summary>
	/// Where the player's dust particle is moved to each Update.
	/// </summary>
	public Transform dustPlayPoint;
	/// <summary>
	/// Speed in km/h above which sand dust starts playing under a driven wheel.
	/// </summary>
	public float showDustSpeed = 10f;
    [HideInInspector]
    public Vector3 hitPos;
	#endregion
	#region 碰撞之后重生相关
	/// <summary>碰方向</summary>
	private float isoToPreviousDis;
	/// <summary>碰撞点</summary>
	private Vector3 tempPos;
	private RaycastHit resetHit;
	/// <summary>AI下一个点</summary>
	private int nextCursor;
	#endregion
    #region 降低马达扭力并淡出值
    /// <summary> 降低马达的扭力速度</summary>
    private float motorTorqueReduceSpeed = 1;
    /// <summary> 摩托车音量大小控制</summary>
    public float volumn = 0.6f;
    #endregion
	/// <summary>
	/// The fields from here down are scratch values that drive overwrites on each call, kept as
	/// members instead of locals.
	/// </summary>
	private float fixedTimeDelta;
	private float timeDelta;
	private Vector3 motorRotation;
	private float speedRpm;
	private int driverWheels;
	private WheelCollider currentWheelCol;
	private WheelHit hit;
	private float newTorque;
	private int efficiencyIndex;
	private float curTorqueCol;
	private Vector3 wheelLocalPos;
	// 轮子碰接触点
	private Vector3 brakePoint;
	/// <summary>
	/// Fraction of the gap closed per drive call when leaning the body (roll). Start uses 0.005 for
	/// AI and 0.01 for the player, and reset uses 0.002 for AI.
	/// </summary>
	private float motoAngleZLerpSpeed = 5f;
	/// <summary>
	/// False from reset until rebuildWheels finishes, so drive returns at once instead of touching
	/// destroyed colliders.
	/// </summary>
	private bool wheelsReady;
	private bool addPitch = false;
	/// <summary>轮子打滑判断为刹车的距离值</summary>
    private float deltaMoveForBrakeMark;
    //小角度转弯的速度
    public float smallSteerAngleSpeed = 150f;
    //低速度小角度值
    public float lowSpeedSteerAngle;
    //高速度小角度值
    public float highSpeedSteerAngle;
    //摩托车转弯时速度损失比率
    public float steerRatio = 0.75f;
	#endregion
	#region 控制和基础设置
	/// <summary>
	/// 唤醒
	/// </summary>
	void Awake()
	{
		// Caps the render frame rate. Update and the audio code run per frame, while drive runs on
		// every FixedUpdate.
		Application.targetFrameRate = 45;
	}
	/// <summary>
	/// 路径初始化
	/// </summary>
	public void init()
	{
		// Needs GameController.instance.trackID to index TrackData. The same waypoint name is
		// loaded three times with prefixes M, L and R for the centre, left and right paths.
		string fileName = TrackData.allTrack[GameController.instance.trackID].wayPointName;
		wayPointsCount = AIWayPointReader.getWayPointsCount("M" + fileName);
		mWayPoints = AIWayPointReader.getWayPoints("M" + fileName);
		lWayPoints = AIWayPointReader.getWayPoints("L" + fileName);
		rWayPoints = AIWayPointReader.getWayPoints("R" + fileName);
		// Each point's neighbours wrap around, so point 0 uses the last point as its previous
		// point and the last point uses point 0 as its next point.
		isBendRoad = new bool[wayPointsCount];
		for (int i = 0; i < wayPointsCount; i++)
		{
			isBendRoad[i] = false;
			int previousIndex = i - 1;
			int nextIndex = i + 1;
			if (previousIndex < 0)
			{
				previousIndex = wayPointsCount - 1;
			}
			if (nextIndex >= wayPointsCount)
			{
				nextIndex = 0;
			}
			Vector2 nextDirection = PublicTools.vector3ToVector2ExceptY(mWayPoints[nextIndex] - mWayPoints[i]);
			Vector2 previousDirection = PublicTools.vector3ToVector2ExceptY(mWayPoints[previousIndex] - mWayPoints[i]);
			// Angle between the vectors from point i to its next and previous points, on the
			// ground plane. A 90 degree corner gives 90, which is below 173, so the point is
			// marked as a bend.
			float angle = Vector2.Angle(nextDirection, previousDirection);
			if (angle < bendRoadAngleValue)
			{
				isBendRoad[i] = true;
			}
		}
		// The first waypoint is the first target; previousTargetCursor wraps to the last point so
		// the first segment closes the loop.
		currentTargetCursor = 0;
        //当前目标为第一个，上一个目标只能是最后一个
		previousTargetCursor = wayPointsCount - 1;
        originIsAI = isAI;
        hasCompleteRace = false;
        // Must run before an AI vehicle enters getTarget, which calls thisAi every changeRoadCount
        // points.
        thisAi = GetComponent<AIControl>();
	}
	#endregion
	#region 画AI路径中心点和左右边界点
	/// <summary>
	/// 返回得到的AI路径：中心
	/// </summary>
	public Vector3[] getMWayPoints()
	{
		return mWayPoints;
	}
	#endregion
	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
		// The original position and angles are kept so reset can put the vehicle back at the
		// start.
		myTransform = transform;
		myRigidbody = rigidbody;
		originPos = myTransform.position;
		originAngle = myTransform.eulerAngles;
		oldPos = transform.position;
        setAngularDrag();
		hasPassedLaps = 0;
		willPassTerminal = false;
		willPassHalfWay = true;
		isWrongDirection = false;
		wheels = new WheelData[2];
		steerRot = motoSteer.localEulerAngles;
		// WheelDriver.All makes both wheels driven. drive steers only wheels whose motor flag is
		// false.
		bool frontDriver = currentDriver == WheelDriver.Front || currentDriver == WheelDriver.All;
		bool backDriver = currentDriver == WheelDriver.Back || currentDriver == WheelDriver.All;
		// The front wheel gets maxSteerAngle as its limit and the back wheel gets 0.
		wheels[0] = SetWheelParams(wheelFront, axleFront, maxSteerAngle, frontDriver, axleFront.localPosition.y);
		wheels[1] = SetWheelParams(wheelBack, axlelBack, 0, backDriver, axlelBack.localPosition.y);
		if (isAI)
		{
			motoAngleZLerpSpeed = 0.005f;
		}
		else
		{
			motoAngleZLerpSpeed = 0.01f;
		}
		if (!isAI)
		{
			// The player's engine sound comes from GameController, not from the inspector field.
			engineAudio = GameController.instance.engineAudio;
		}
		wheelsReady = true;
		// Runs one drive step at once, now that the wheels exist.
		drive();
	}
	/// <summary>
	/// 设置摩托车属性
	/// </summary>
	public void setMotoAttribute(int motoID,bool ai)
	{
		// The upgrade level is read for the player's current moto, then combined with motoID in
		// each MotoData lookup. Indices 0, 4 and 2 give the values stored as max speed, brake
		// torque and motor torque.
		int currentLevel = GameData.motoLevel[GlobalData.currentPlayerMotoID];
		motoMaxSpeed = MotoData.getCurrentMotoValue(motoID, 0, currentLevel);
		brakeTorque = MotoData.getCurrentMotoValue(motoID, 4, currentLevel);
		motoTorque = MotoData.getCurrentMotoValue(motoID, 2, currentLevel);
        // currentMaxSpeed is the working limit that drive lowers while the player leans, so it
        // starts equal to the new top speed.
        currentMaxSpeed = motoMaxSpeed;
	}
	#region 转角和轮胎设置
	/// <summary>
	/// 悬挂的设置
	/// </summary>
	WheelCollider setCol(WheelCollider currentCol)
	{
		// Applies the inspector suspension and friction settings to a collider and returns the
		// same collider.
		currentCol.suspensionDistance = suspensionDis;
		JointSpring jointSpring = currentCol.suspensionSpring;
		jointSpring.spring = springs;
		jointSpring.damper = damperNum;
		currentCol.suspensionSpring = jointSpring;
		// With AutomaticWheelRadius on, the collider keeps the radius SetWheelParams copied from
		// the wheel, and that radius is written back into wheelRadius.
		if (!AutomaticWheelRadius)
		{
			currentCol.radius = wheelRadius;
		}
		wheelRadius = currentCol.radius;
		currentCol.mass = wheelWeight;
		// Forward and sideways friction curves are read, edited and assigned back.
		// WheelFrictionCurve is a struct, so editing the copy alone would have no effect.
		WheelFrictionCurve wcFriction = currentCol.forwardFriction;
		wcFriction.asymptoteValue = 5000;
		wcFriction.extremumSlip = 2;
		wcFriction.asymptoteSlip = 20;
		wcFriction.stiffness = stiffness;
		currentCol.forwardFriction = wcFriction;
		wcFriction = currentCol.sidewaysFriction;
		wcFriction.asymptoteValue = 7500;
		wcFriction.asymptoteSlip = 2;
		wcFriction.stiffness = swyStiffness;
		currentCol.sidewaysFriction = wcFriction;
		return currentCol;
	}
	/// <summary>
	/// 转角的设置
	/// </summary>
	WheelData SetWheelParams(Transform wheel, Transform axle, float maxSteer, bool motor, float curY)
	{
		WheelData wheelData;
		wheelData = new WheelData();
		// The collider lives on a new child object at the wheel's position, aligned with the body,
		// while the wheel mesh object stays free for visual rotation.
		GameObject colliderObject = new GameObject("WheelCollider");
		colliderObject.transform.parent = transform;
		colliderObject.transform.position = wheel.position;
		colliderObject.transform.eulerAngles = transform.eulerAngles;
		// The curY argument is replaced by the axle's local Y here, so callers' values are not
		// used.
		curY = axle.localPosition.y;
		// A temporary collider added to the wheel object supplies the radius; it is copied and
		// then destroyed, which Unity does at the end of the frame.
		WheelCollider fittedCol = wheel.gameObject.AddComponent<WheelCollider>();
		WheelCollider wheelCol = colliderObject.AddComponent<WheelCollider>();
		wheelCol.transform.localScale = wheel.localScale;
		wheelCol.radius = fittedCol.radius;
		Destroy(fittedCol);
		wheelCol.motorTorque = 0;
		wheelCol = setCol(wheelCol);
		wheelData.wheelTransform = wheel;
		// startPos is where the axle hangs from when the wheel is in the air, and curLocalPosY is
		// the highest local Y the axle may rise to.
		wheelData.startPos = axle.transform.localPosition;
		wheelData.wheelRotationX = 0;
		wheelData.axle = axle;
		wheelData.maxSteer = maxSteer;
		wheelData.motor = motor;
		wheelData.curLocalPosY = curY;
		wheelData.wheelCol = wheelCol;
		return wheelData;
	}
	/// <summary>
	/// 完成比赛
	/// </summary>
	public void complete()
	{
		// Hands control to AIControl at the end of a race; reset later restores isAI from
		// originIsAI and disables AIControl again for a player.
		AIControl aiControl = GetComponent<AIControl>();
		aiControl.enabled = true;
		aiControl.init();
		isAI = true;
	}
	#endregion

	#region 驱动和重演计算

	/// <summary>
	/// 重演
	/// </summary>
	public void reset()
	{
		// Blocks drive() until rebuildWheels() has rebuilt the wheels.
		wheelsReady = false;
		// Puts the vehicle back at its start pose with gear 1, zero counters and cursors at the
		// loop start.
		if (isAI)
		{
			motoAngleZLerpSpeed = 0.002f;
		}
		else
		{
			motoAngleZLerpSpeed = 0.01f;
		}
		currentMaxSpeed = motoMaxSpeed;
		hasCompleteRace = false;
		isCrash = false;
		curTorque = 0;
        isAI = originIsAI;
        if (!isAI)
        {
            // complete() may have turned AIControl on; a player vehicle needs it off again.
            GetComponent<AIControl>().enabled = false;
        }
        //摩托车挡位归零
		currentGear = 1;
		//速度以及转弯角度归零
		motorRPM = 0;
		speedRpm = 0;
		newTorque = 0;
		curTorqueCol = 0;
		hasPassedPoint = 0;
		changeRoadHasCount = 0;
		speed = 0;
		steer2 = 0;
		curRotation = 0;
		wantedRPM = 0;
		//摩托车已经跑过的位置篇数
		hasPassedLaps = 0;
		//重置下一个目标
        currentTargetCursor = 0;
		// As in init: the target is waypoint 0 and the previous point wraps to the last.
		previousTargetCursor = wayPointsCount - 1;
		isWrongDirection = false;
		willPassTerminal = false;
		willPassHalfWay = true;
        //重置运动量计算距离,跑道上的距离从新计算
        myTransform.position = originPos;
		myTransform.eulerAngles = originAngle;
        setAngularDrag();
		steerRot = motoSteer.localEulerAngles;
		// The old collider objects are destroyed, and rebuildWheels() builds new ones one frame
		// later. Until then wheels[] still refers to the destroyed colliders, and wheelsReady stays
		// false so drive() does nothing.
		Destroy(wheels[0].wheelCol.gameObject);
		Destroy(wheels[1].wheelCol.gameObject);
		// The new colliders are built one frame later, after Destroy has removed the old ones.
		StartCoroutine(rebuildWheels());
		steer = 0;
		steer2 = 0;
		accel = 0;
		brake = false;
		// Velocity is cleared so the body does not carry speed into the new spawn.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		// These writes go to the old colliders that are about to be destroyed. The replacements
		// built in rebuildWheels() start with zero motor torque from SetWheelParams.
		wheels[0].wheelCol.motorTorque = 0;
		wheels[1].wheelCol.motorTorque = 0;
		// drive replaces centerOfMass with shiftCentre on its next call.
		myRigidbody.centerOfMass = new Vector3(0, -0.25f, 0);
		deltamove = Vector3.zero;
		distance = 0;
        hasPassedTime = 0;
	}
    /// <summary>
    /// 设置角阻力值
    /// </summary>
    public void setAngularDrag()
    {
        // A crashed body spins freely; otherwise a drag of 10 keeps it from tumbling.
        if (isCrash)
        {
            myRigidbody.angularDrag = 0;
        }
        else
        {
            myRigidbody.angularDrag = 10;
        }
    }
    /// <summary>
    /// 设置重心
    /// </summary>
    public void setMassCenter()
    {
        // In a crash the centre of mass is raised directly. Otherwise only shiftCentre is set, and
        // drive applies it on its next call.
        if (isCrash)
        {
            myRigidbody.centerOfMass = Vector3.up * 0.5f;
        }
        else
        {
            shiftCentre = new Vector3(0, -0.25f, 0);
        }
    }
    /// <summary>
    /// 重新生成轮子
    /// </summary>
	IEnumerator rebuildWheels()
	{
		// Waits one frame so the destroyed collider objects are gone before new ones are added,
		// then clears the wheelsReady gate.
		yield return 1;
		bool frontDriver = currentDriver == WheelDriver.Front || currentDriver == WheelDriver.All;
		bool backDriver = currentDriver == WheelDriver.Back || currentDriver == WheelDriver.All;
		wheels[0] = SetWheelParams(wheelFront, axleFront, maxSteerAngle, frontDriver, axleFront.localPosition.y);
		wheels[1] = SetWheelParams(wheelBack, axlelBack, 0, backDriver, axlelBack.localPosition.y);
		wheelsReady = true;
		drive();
	}

	/// <summary>
	/// 得到路径曲线
	/// </summary>
	void getTarget()
	{
		// Moves the cursors along the waypoint loop to follow the vehicle, counting each point
		// crossed in hasPassedPoint.
		previousTargetCursor = currentTargetCursor - 1;
		if (previousTargetCursor < 0)
		{
			previousTargetCursor = wayPointsCount - 1;
		}
		targetToPreviousDirection = PublicTools.vector3ToVector2ExceptY(mWayPoints[previousTargetCursor] - mWayPoints[currentTargetCursor]);
		previousTotargetDirection = -targetToPreviousDirection;
		
            // Forward progress means riding the right way in a forward gear, or the wrong way in
            // reverse (gear 0); the opposite pairs use the backward branch below.
            if ((!isWrongDirection && currentGear>0) || (isWrongDirection && currentGear == 0))
            {
                // The reference point lies 80% of the way from the previous to the current
                // waypoint. Example: previous (0,0), current (10,0), vehicle at x=9 gives
                // dot((-10,0),(1,0)) = -10 < 0, so the cursor advances.
                targetToMotoDirection = PublicTools.vector3ToVector2ExceptY(myTransform.position-Vector3.Lerp(mWayPoints[previousTargetCursor],mWayPoints[currentTargetCursor],0.8f));
                // Inside the loop the test is made against the new current point itself, so one
                // call can skip several points the vehicle has already passed.
                while (Vector2.Dot(targetToPreviousDirection, targetToMotoDirection) < 0)
                {
                    currentTargetCursor++;
                    if (isAI)
                    {
                        // An AI vehicle asks AIControl to choose a road again after every
                        // changeRoadCount points.
                        changeRoadHasCount++;
                        if (changeRoadHasCount >= changeRoadCount)
                        {
                            thisAi.getCurrentRoad();
                            changeRoadHasCount = 0;
                        }
                    }
                    //代表车已经过了一个点了
                    hasPassedPoint++;
                    if (currentTargetCursor >= wayPointsCount)
                    {
                        currentTargetCursor = 0;
                    }
                    previousTargetCursor = currentTargetCursor - 1;
                    if (previousTargetCursor < 0)
                    {
                        previousTargetCursor = wayPointsCount - 1;
                    }
                    targetToPreviousDirection = PublicTools.vector3ToVector2ExceptY(mWayPoints[previousTargetCursor] - mWayPoints[currentTargetCursor]);
                    targetToMotoDirection = PublicTools.vector3ToVector2ExceptY(myTransform.position - mWayPoints[currentTargetCursor]);
                    previousTotargetDirection = -targetToPreviousDirection;
                }
            }
            
            else if ((isWrongDirection && currentGear > 0) || (!isWrongDirection && currentGear == 0))
            {
                previousToMotodirection = PublicTools.vector3ToVector2ExceptY(myTransform.position - mWayPoints[previousTargetCursor]);
                // previousTotargetDirection runs from the previous point to the current point. A
                // negative dot with the vehicle's offset from the previous point means the vehicle
                // is behind it, so the cursor steps back.
                while (Vector2.Dot(previousTotargetDirection, previousToMotodirection) < 0)
                {
                    currentTargetCursor--;
                    hasPassedPoint--;
                    if (currentTargetCursor < 0)
                    {
                        currentTargetCursor = wayPointsCount - 1;
                    }
                    previousTargetCursor = currentTargetCursor - 1;
                    if (previousTargetCursor < 0)
                    {
                        previousTargetCursor = wayPointsCount - 1;
                    }
                    previousTotargetDirection = PublicTools.vector3ToVector2ExceptY(mWayPoints[currentTargetCursor] - mWayPoints[previousTargetCursor]);
                    previousToMotodirection = PublicTools.vector3ToVector2ExceptY(myTransform.position - mWayPoints[previousTargetCursor]);
                }
            }
	}
	/// <summary>
	/// 是否是逆行
	/// </summary>
	bool recogniseDirection()
	{
		// Projects the vehicle's forward axis onto the ground. It counts as wrong-way when that
		// axis is more than 90 degrees from the current segment's direction.
		return Vector2.Dot(PublicTools.vector3ToVector2ExceptY(myTransform.forward), previousTotargetDirection) < 0;
	}
	#endregion
	#region 控制部分
    /// <summary>
    /// 实时计算目标点
    /// </summary>
	void Update()
	{
		// While the track length is being measured, no timing, effects or cursor updates happen.
		if (GameController.instance.testTrackLength) return;
		//计算汽车行车距离
		if (GameController.instance.startRace && !hasCompleteRace && !GameController.instance.hasComplete&&!isCrash)
		{
			//行走时间计算
			hasPassedTime += Time.deltaTime;
			//计算距离
			distance += myRigidbody.velocity.magnitude * Time.deltaTime;
			//计算方向 记录旧的位置
			deltamove = myTransform.position - oldPos;
			// Distance adds up the speed along the path; deltamove is only the change in position
			// since the last counted frame.
			oldPos = myTransform.position;
		}
		//设置灰尘
		if (!isAI)
		{
			if (FXManager.instance != null)
			{
				if (FXManager.instance.dustParticle != null)
				{
					dustAngle = FXManager.instance.dustParticle.transform.eulerAngles;
					FXManager.instance.dustParticle.transform.position = dustPlayPoint.position;
					FXManager.instance.dustParticle.transform.eulerAngles = new Vector3(dustAngle.x, myTransform.eulerAngles.y + 180, dustAngle.z);
				}
				// Brake dust starts when braking (accel < 0) while moving in a forward gear above
				// first, and stops once the throttle is released or the vehicle has nearly
				// stopped.
				if (!FXManager.instance.isPlayingBrakeDust && accel < 0 && speed > 0.1f && currentGear > 1)
				{
					FXManager.instance.play(FXManager.ParticleType.BrakeDust);
				}
				else if (FXManager.instance.isPlayingBrakeDust)
				{
					if ((PublicTools.isFloatEqual(0f, accel) || speed < 0.1f))
					{
						FXManager.instance.stop(FXManager.ParticleType.BrakeDust);
					}
				}
			}
		}
		// 计算速度
		speed = myRigidbody.velocity.magnitude * 3.6f;
		// The speed just above is the velocity in metres per second times 3.6, so it is in km/h;
		// all speed limits in this class compare against that unit.
		getTarget();
		//判断是否逆行
		if (!isAI)
		{
			// Only the player's direction is measured; AI vehicles keep whatever isWrongDirection
			// was last set to.
			isWrongDirection = recogniseDirection();
		}
	}
	
	/// <summary>
	/// 挡位向上加
	/// </summary>
	public void gearUp()
	{
		// Shifts are blocked until Time.timeSinceLevelLoad passes shiftDelay. An upshift blocks
		// the next shift for 1 second, a downshift for 0.1 seconds.
		now = Time.timeSinceLevelLoad;
		if (now < shiftDelay)
		{
			return;
		}
		// Speed limit exceeded? if not go to next gear
		if (currentGear < gears.Length - 1)
		{
			// gears has 5 ratios, so the top gear is index 4; index 0 is reverse, with a negative
			// ratio.
			currentGear++;
			shiftDelay = now + 1;
			// 弹出灰尘
			if (!isAI && FXManager.instance != null)
			{
				FXManager.instance.play(FXManager.ParticleType.ChangeGearDust);
			}
		}
		
	}
	/// <summary>
	/// 挡位向下减
	/// </summary>
	public void gearDown()
	{
		now = Time.timeSinceLevelLoad;
		if (now < shiftDelay)
		{
			return;
		}
		// Gear 0 is the floor, and shifting down from gear 1 lands in reverse.
		if (currentGear > 0)
		{
			currentGear--;
			shiftDelay = now + 0.1f;
			if (!isAI && FXManager.instance != null && currentGear > 1)
			{
				FXManager.instance.play(FXManager.ParticleType.ChangeGearDust);
			}
		}
	}
	/// <summary>
	/// Clears the input fields without touching physics or gear state.
	/// </summary>
	public void resetControlData()
	{
		steer = 0;
		accel = 0;
		brake = false;
	}
	#endregion
	#region 碰撞重生方法
	/// <summary>
	/// 碰撞之后重生
	/// </summary>
	public void resetAfterCrash()
	{
		// 转弯角度和当前目标方向  角度值转弧度
		isoToPreviousDis = Mathf.Cos(Vector2.Angle(previousToMotodirection, targetToPreviousDirection) * Mathf.Deg2Rad) * previousToMotodirection.magnitude;
		// Vector3.Lerp clamps its fraction to 0..1, so the respawn point always lies on the
		// segment between the previous and current waypoints.
		tempPos = Vector3.Lerp(mWayPoints[previousTargetCursor], mWayPoints[currentTargetCursor], isoToPreviousDis / targetToPreviousDirection.magnitude);
		tempPos = tempPos + Vector3.up * 0.2f;
        // The body is placed 0.4 above the path point in total, after two 0.2 lifts.
        myRigidbody.position = tempPos + Vector3.up * 0.2f;
		nextCursor = currentTargetCursor + 1;
		if (nextCursor >= wayPointsCount)
		{
			nextCursor = 0;
		}
		// Faces the waypoint after the current target so the vehicle restarts pointing along the
		// track.
		myTransform.LookAt(mWayPoints[nextCursor]);
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;
		steer = 0;
		// brake is left on; FixedUpdate clears it only before the race and otherwise waits for new
		// input.
		brake = true;
		accel = 0;
	}
	#endregion
	#region 摩托车核心部分
	/// <summary>
	/// 变速控制和汽车的变速区域控制
	/// </summary>
	void drive()
	{
        // Called every FixedUpdate, and once from Start and rebuildWheels. It does nothing until
        // the wheels exist.
        if (!wheelsReady)
        {
            return;
        }
		fixedTimeDelta = Time.fixedDeltaTime;
		timeDelta = Time.deltaTime;
		myRigidbody.centerOfMass = shiftCentre;
        // The handlebar mesh turns gradually toward the front collider's steer angle, at
        // colTurnSpeed times the frame time per call.
        motoSteer.localEulerAngles = new Vector3(steerRot.x, Mathf.LerpAngle(motoSteer.localEulerAngles.y,
			wheels[0].wheelCol.steerAngle, timeDelta * colTurnSpeed), steerRot.z);
		//调整摩托车的欧拉角，使它左右转的时候不要老是直走
        motorRotation = myTransform.eulerAngles;
		// The roll target grows with speed. Example: maxRotationAngle 1.5 at 75 of 150 km/h gives
		// 0.75 degrees, and each call closes motoAngleZLerpSpeed of the gap.
		if (steer < -0.02f)
		{
            motorRotation.z = Mathf.LerpAngle(motorRotation.z, maxRotationAngle * Mathf.Clamp(speed / motoMaxSpeed, 0, 1), motoAngleZLerpSpeed);
		}
		else if (steer > 0.02f)
		{
            motorRotation.z = Mathf.LerpAngle(motorRotation.z, -maxRotationAngle * Mathf.Clamp(speed / motoMaxSpeed, 0, 1), motoAngleZLerpSpeed);
		}
		else
		{
			motorRotation.z = Mathf.LerpAngle(motorRotation.z, 0, motoAngleZLerpSpeed);
		}
        myTransform.eulerAngles = motorRotation;
        //判断转弯，玩家玩的情况下，急转弯不能跑的太快
		if (!isAI)
		{
            // A roll between 10 and 90 degrees, or between 300 and 350, counts as a turn for the
            // player. It caps speed at motoMaxSpeed times benRoadSpeedRatio, e.g. 150 * 0.8 = 120
            // km/h.
            if ((myTransform.eulerAngles.z < 90 && myTransform.eulerAngles.z > 10) ||
                (myTransform.eulerAngles.z > 300 && myTransform.eulerAngles.z < 350))
            {
                currentMaxSpeed = motoMaxSpeed * benRoadSpeedRatio;
                isTurn = true;
            }
            else
            {
                currentMaxSpeed = motoMaxSpeed;
				isTurn = false;
            }
		}
        #region 挡位变换处理
        // Automatic shifting: braking in first below 1 km/h drops to reverse; throttle in reverse
        // below 5 km/h returns to first; otherwise engine RPM above gearUpRpm shifts up and RPM
        // below gearDownRPM shifts down from gears above first.
        if (automaticGear && currentGear == 1 && accel < 0)
		{
			if (speed < 1)                      //跳到倒挡
			{
				gearDown();
			}
		}
		else if (automaticGear && currentGear == 0 && accel > 0)
		{
			if (speed < 5)
			{
				gearUp();
			}
		}
		else if (automaticGear && motorRPM > gearUpRpm && accel > 0 && !brake)
		{
			gearUp();
		}
		else if (automaticGear && motorRPM < gearDownRPM && currentGear > 1)
		{
			gearDown();
		}
        #endregion
        #region 倒车档的处理
        // The z offset of the centre of mass follows the throttle, and in forward gears it shrinks
        // with the gear: accel 1 in gear 2 gives -0.1.
        if (currentGear == 0)
		{
			shiftCentre.z = -accel * 0.2f;
			// With gears[0] at -5 the threshold is 50 km/h. Below it, the stored accel changes
			// sign on each call while in reverse.
			if (speed < gears[0] * -10f)
			{
				accel = -accel;
			}
		}
		else
		{
			shiftCentre.z = -(accel / currentGear) * 0.2f;
		}
        #endregion

		// wantedRPM moves 10% of the way toward maxRPM * accel each call. From 0 at full throttle
		// with maxRPM 5500 it goes 550, 1045, 1490.5 and so on toward 5500.
		wantedRPM = maxRPM * accel * 0.1f + wantedRPM * 0.9f;
		speedRpm = 0;
		driverWheels = 0;
		float steerDivisor = 0;
        #region 除非操作的位置
        // First pass: add up the rpm of the driven wheels, set brake torque, and spin the visual
        // wheels.
        for (int j = 0; j < wheels.Length; j++)
		{
			currentWheelCol = wheels[j].wheelCol;
			//如果轮是摩托车的驱动轮
			if (wheels[j].motor)
			{
				// Holding brake in first gear replaces the measured rpm with accel * idleRPM.
				// Above 1 rpm the centre of mass then oscillates back and forth through
				// Mathf.PingPong.
				if (brake && currentGear == 1)
				{
					speedRpm += accel * idleRPM;
					if (speedRpm > 1)
					{
						shiftCentre.z = Mathf.PingPong(Time.time * (accel * 10f), 1f) - 0.5f;
					}
					else
					{
						shiftCentre.z = 0;
					}
				}
				else
				{
					speedRpm += currentWheelCol.rpm;
				}
				driverWheels++;
			}
			// Negative throttle brakes every wheel; brake alone brakes only wheels[1], the back
			// wheel. Either case zeroes wantedRPM.
			if (brake || accel < 0)
			{
				if (accel < 0 || (brake && j == 1))
				{
					wantedRPM = 0f;
					currentWheelCol.brakeTorque = brakeTorque;
					// While braking, each wheel's visual angle is reset to curRotation before the
					// increment below, so it barely turns. Without braking, curRotation follows
					// the wheel's angle instead.
					wheels[j].wheelRotationX = curRotation;
				}
			}
			else
			{
				// With no throttle a coasting drag of 200 brake torque slows the wheel; with
				// throttle only 1 remains.
				currentWheelCol.brakeTorque = accel == 0f ? 200 : 1;
				curRotation = wheels[j].wheelRotationX;
			}
			curTorque = motoTorque;
			shiftCentre.y = -0.25f;
			// The visual spin is derived from speed, not from the collider rpm.
			wheels[j].wheelRotationX += fixedTimeDelta * speed * 10;
			// The wheel collider is not very good at  visual wheel rotation so we set it manualy
			wheels[j].wheelTransform.localRotation = Quaternion.Euler(wheels[j].wheelRotationX, 0, 0);
		}
        #endregion
		// set wheel rpm
		if (driverWheels > 1)
		{
			// With both wheels driven, the two rpms are averaged.
			speedRpm = speedRpm / driverWheels;
		}
		// Engine RPM is wheel rpm times the gear ratio, made positive and capped at maxRPM.
		// Example: 300 rpm in gear 1 (ratio 9) gives 2700.
		motorRPM = Mathf.Abs(speedRpm * gears[currentGear]);
		// 检查 RPM值，速度值
		if (motorRPM > maxRPM)
		{
			motorRPM = maxRPM;
		}
		// Each table entry covers 250 RPM. 2000 RPM gives index 8, where the efficiency is 1.0;
		// 5500 gives 22, which is clamped to the last index, 21, with efficiency 0.05.
		efficiencyIndex = (int)(motorRPM / efficiencyTableStep);
		if (efficiencyIndex >= efficiencyTable.Length)
		{
			efficiencyIndex = efficiencyTable.Length - 1;
		}
		if (efficiencyIndex < 0)
		{
			efficiencyIndex = 0;
		}
		// Target torque is motoTorque times the gear ratio times efficiency, e.g. 200 * 9 * 1.0 =
		// 1800; reverse gives a negative value.
		newTorque = (curTorque * gears[currentGear]) * efficiencyTable[efficiencyIndex];
        #region 转弯操作
        // Second pass: driven wheels get motor torque and ground contact, and the other wheels get
        // steering.
        for (int k = 0; k < wheels.Length; k++)
		{
			currentWheelCol = wheels[k].wheelCol;
			#region 发动机驱动
			if (wheels[k].motor)
			{
				// In reverse, wantedRPM becomes backOffRpm while the throttle is held, and zero
				// otherwise.
				if (currentGear == 0)
				{
					if (PublicTools.isFloatEqual(accel, 0))
					{
						wantedRPM = 0;
					}
					else
					{
						wantedRPM = backOffRpm;
					}
				}
                // Once a driven wheel spins faster than wanted, forward torque bleeds off slowly
                // under a held throttle instead of being cut, so RPM holds steady.
                if (Mathf.Abs(currentWheelCol.rpm) > Mathf.Abs(wantedRPM))
				{
					if (currentGear > 0 && accel > 0)
					{
						// 没有转矩添加 所以这样RMP是常数
                        currentWheelCol.motorTorque -= timeDelta * motorTorqueReduceSpeed;
					}
					else
					{
						// In reverse, or without throttle, torque is cut once the wheel spins
						// faster than wanted.
						currentWheelCol.motorTorque = 0;
					}
				}
				else
				{
					// 玩家操作最大速度
					if (speed >= currentMaxSpeed)
					{
						// At or above currentMaxSpeed no torque is applied, which is how both the
						// top speed and the lean speed cap take effect.
						currentWheelCol.motorTorque = 0;
					}
					else
					{
						curTorqueCol = currentWheelCol.motorTorque;
						if (!brake)
						{
							// Torque closes 0.6% of the gap to newTorque per call, so it builds up
							// over many physics steps; while braking the current torque is kept.
							currentWheelCol.motorTorque = Mathf.Lerp(curTorqueCol, newTorque, 0.006f);
						}
					}
				}
				wheelLocalPos = wheels[k].axle.localPosition;
				// Ground following, sand handling, brake marks and dust run only on devices
				// flagged as good. Otherwise the axle position below is written back unchanged.
				if (GlobalData.isGoodDevice)
				{
					if (currentWheelCol.GetGroundHit(out hit))
					{
						if (speed > 1)
						{
							// 在沙滩上的细节
							if (hit.collider.tag.Equals("Sand") || hit.collider.tag.Equals("Grass"))
							{
								// On sand or grass, torque is cut above sandMaxSpeed, while the
								// sand sound flag keeps the clip from being restarted each frame.
								if (speed > sandMaxSpeed)
								{
									currentWheelCol.motorTorque = 0;
								}
								if (!isAI && !AudioController.instance.isPlayingShatu)
								{
									AudioController.instance.play(AudioType.Shatu);
									AudioController.instance.isPlayingShatu = true;
								}
							}
							else if (!isAI && AudioController.instance.isPlayingShatu)
							{
								AudioController.instance.isPlayingShatu = false;
								AudioController.instance.stop(AudioType.Shatu);
							}
						}
						else if (!isAI && AudioController.instance.isPlayingShatu)
						{
							AudioController.instance.isPlayingShatu = false;
							AudioController.instance.stop(AudioType.Shatu);
						}
						//设置轮子紧贴地面
						if (wheels[k].motor)
						{
                            // Brake marks are added only for the player while brake is held. The
                            // mesh is started only above 10 km/h, and is stopped once brake is
                            // released.
                            if (!isAI && BrakeMark.instance != null)
                            {
                                if (brake)
                                {
                                    if (!BrakeMark.instance.hasInitMesh)
                                    {
                                        if (speed > 10)
                                        {
                                            BrakeMark.instance.initMesh();
                                        }
                                        deltaMoveForBrakeMark = 0;
                                    }
                                    // Speed in km/h times 0.278 is roughly metres per second, so
                                    // this sums the metres covered since the last mark point.
                                    deltaMoveForBrakeMark += timeDelta * speed * 0.278f;
                                    if (deltaMoveForBrakeMark >= BrakeMark.instance.markSectionLength)
                                    {
                                        deltaMoveForBrakeMark = 0;
                                        // Each new mark point is placed ahead of the contact by
                                        // 3.8 physics steps of velocity.
                                        brakePoint = hit.point + 3.8f * myRigidbody.velocity * fixedTimeDelta;
                                        BrakeMark.instance.addPoint(brakePoint, hit.sidewaysDir);
                                        BrakeMark.instance.updateMesh();
                                        BrakeMark.instance.markSectionCount++;
                                    }
                                }
                                else if (BrakeMark.instance.hasInitMesh)
                                {
                                    BrakeMark.instance.stopUpdate();
                                }
                            }
							if (!isAI && FXManager.instance != null)
							{
								if (!FXManager.instance.isPlayingSandDust)
								{
									if (speed > showDustSpeed && hit.collider.tag.Equals("Sand"))
									{
										FXManager.instance.play(FXManager.ParticleType.SandDust);
									}
								}
								else if (speed < showDustSpeed || (!hit.collider.tag.Equals("Sand") && !hit.collider.tag.Equals("Grass")))
								{
									FXManager.instance.stop(FXManager.ParticleType.SandDust);
								}
							}
							// Lowers the axle by the gap between the wheel's bottom and the
							// ground: a wheel centre 0.35 above the hit point with radius 0.25
							// moves down by 0.1.
							wheelLocalPos.y -= Vector3.Dot(wheels[k].wheelTransform.position - hit.point, Vector3.up) - currentWheelCol.radius;
							// The axle never rises above its starting local height.
							wheelLocalPos.y = Mathf.Clamp(wheelLocalPos.y, -10, wheels[k].curLocalPosY);
						}
					}
					else
					{
						// With no ground contact a downward force is added and the wheel hangs
						// suspensionDis below its start position.
						myRigidbody.AddForce(0, -1000, 0);
						// 轮子随着悬空掉下来
						wheelLocalPos.y = wheels[k].startPos.y - suspensionDis;
					}
				}
				wheels[k].axle.localPosition = wheelLocalPos;
			}
			else
			{
                //刹车 轮子转向
				if (brake)
				{
					// Braking AI sets this wheel's stored maxSteer to 30, and the value stays in
					// WheelData afterwards.
					if (isAI)
					{
						// 急刹车情况轮子的最大转向角会变大
						wheels[k].maxSteer = 30;
					}
					// While braking, the steer angle closes 10% of the gap to the target each
					// call, so it changes gradually.
					currentWheelCol.steerAngle = Mathf.Lerp(currentWheelCol.steerAngle, steer * wheels[k].maxSteer * steerRatio, 0.1f);
				}
				else
				{
                    if (!isAI)
                    {
                        // The player's limit switches between the low- and high-speed angles at
                        // smallSteerAngleSpeed. This overwrites maxSteerAngle, which rebuildWheels
                        // later uses for the front wheel.
                        if (speed <= smallSteerAngleSpeed)
                        {
                            maxSteerAngle = lowSpeedSteerAngle;
                        }else
                        {
                            maxSteerAngle = highSpeedSteerAngle;   
                        }
                    }
                    else
                    {
                        maxSteerAngle = 30;
                    }
                    // The allowed angle shrinks as speed rises: with a limit of 30 at 90 km/h the
                    // divisor is 3, so full steer gives 10 * 0.75 = 7.5 degrees.
                    steerDivisor = Mathf.Clamp(speed / maxSteerAngle, 1, maxSteerAngle);
					currentWheelCol.steerAngle = steer * (maxSteerAngle / steerDivisor) * steerRatio;
				}
			}
			#endregion
		}
        #endregion
		#region 声音的处理

		// Engine sound plays only during a race that is not finished and while not crashed; before
		// the start the player's engine starts once Loading.hasGet100 is set and sound is on.
		if (engineAudio != null)
		{
			if (GameController.instance.startRace)
			{
				if (!GameController.instance.hasComplete)
				{
					if (!isCrash)
					{
						if (!engineAudio.isPlaying)
						{
							if (GameData.isSoundOn)
							{
								engineAudio.Play();
							}
						}
						if (accel > 0)
						{
							// Pitch maps RPM between idle and the upshift point onto 0.5 to 1.5:
							// with idle 700 and upshift 4000, 2350 RPM gives 0.5 + 1650/3300 =
							// 1.0.
							engineAudio.pitch = Mathf.Clamp(minPitch + (motorRPM - idleRPM) / (gearUpRpm - idleRPM), minPitch, maxPitch);
							// Volume moves at most 0.02 per call toward volumn while accelerating.
							engineAudio.volume = Mathf.MoveTowards(engineAudio.volume, volumn, 0.02f);
						}
						else
						{
							// Without throttle, pitch follows the share of top speed instead of
							// RPM.
							engineAudio.pitch = Mathf.Clamp(minPitch + speed / motoMaxSpeed, minPitch, maxPitch);
						}
					}
					else if(engineAudio.isPlaying)
					{
						engineAudio.Stop();
					}
				}
				else if(engineAudio.isPlaying)
				{
					engineAudio.Stop();
				}
			}
			else
			{
				if (!isAI && Loading.hasGet100 && !engineAudio.isPlaying && GameData.isSoundOn)
				{
					engineAudio.Play();
				}
			}
		}
		#endregion
	}
	/// <summary>
	/// 物理计算
	/// </summary>
	void FixedUpdate()
	{
        // Before the race starts the input is forced to zero throttle with brake held, unless the
        // track length test is running.
        if (!GameController.instance.startRace && !GameController.instance.testTrackLength)
        {
            accel = 0;
            brake = true;
        }
		drive();
	}
	#endregion
	/// <summary>
	/// A struct, so fields are changed through the array element (wheels[j].field = ...), which
	/// edits the stored value in place; reading an element into a local would give a copy.
	/// </summary>
	private struct WheelData
	{
		public Transform wheelTransform;
		/// <summary>
		/// Axle local position at creation, used as the hanging point when the wheel leaves the
		/// ground.
		/// </summary>
		public Vector3 startPos;
		/// <summary>
		/// Accumulated visual spin in degrees, applied to wheelTransform by drive.
		/// </summary>
		public float wheelRotationX;
		public WheelCollider wheelCol;
		public Transform axle;
		/// <summary>
		/// Steering limit used while braking; 0 for the back wheel unless braking AI overwrites it.
		/// </summary>
		public float maxSteer;
		public bool motor;
		/// <summary>
		/// Highest local Y the axle may reach when following the ground.
		/// </summary>
		public float curLocalPosY;
	}
}
