/*
 * Registers the Racing scene builder, the prefab builders for each bike and each track, and the
 * shared effects and race panels. racing builds on GameStart.common and GameStart.uiRoot. It then
 * adds the follow camera, the brake marks, the GameController and the UIPlay panel with its start
 * lights, knockout hint, tilt control and joystick. trackPrefab reads the track's waypoints and
 * places a large road box, trigger gates across the loop, brake zones, end walls and four time
 * flags. Each world position is turned into the track's local frame using the track's pos and
 * angle.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start of the Racing scene and of the prefabs a race loads: bikes, tracks, minimaps, effects
/// and the race's UI panels. A track takes its shape from its waypoint data.
/// </summary>
public static class RacingStart {
	
	public static void register(){
		Engine.scenes["Racing"] = racing;
		foreach(MotoInfo moto in MotoData.allMoto){
			// Every bike path maps to the same builder, so all bikes have the same parts and
			// figures.
			Engine.prefabs["moto/" + moto.name] = motoPrefab;
		}
		foreach(TrackInfo track in TrackData.allTrack){
			// Each lambda captures this per-iteration copy, so each track's prefabs are built from
			// that track's own info.
			TrackInfo info = track;
			Engine.prefabs["track/" + info.name] = () => trackPrefab(info);
			Engine.prefabs["miniMap/" + info.miniMapName] = () => new GameObject(info.miniMapName, typeof(MiniMap));
			Engine.prefabs["track/" + info.highLoad] = () => scenery(info);
			Engine.prefabs["track/" + info.extraCollider] = () => new GameObject(info.extraCollider, typeof(MeshRenderer), typeof(ArrowUVOffset));
		}
		Engine.prefabs["gameResources/FXManager"] = () => new GameObject("FXManager", typeof(FXManager));
		Engine.prefabs["gameResources/motoShadow"] = () => new GameObject("motoShadow", typeof(Shadow), typeof(MeshRenderer));
		Engine.prefabs["gameResources/Effect_Speed"] = () => new GameObject("Effect_Speed", typeof(ParticleSystem));
		Engine.prefabs["gameResources/Particle_win"] = () => new GameObject("Particle_win", typeof(ParticleSystem));
		Engine.prefabs["UI/UIPause"] = () => new GameObject("UIPause", typeof(UIPause));
		Engine.prefabs["UI/UIComplete"] = complete;
		Engine.prefabs["UI/UIRate"] = () => new GameObject("UIRate", typeof(UIRate));
	}
	
	public static GameObject child(GameObject parent, string name, Vector3 localPosition, params Type[] components){
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = localPosition;
		return go;
	}
	
	static GameObject complete(){
		UIComplete complete = new GameObject("UIComplete", typeof(UIComplete)).GetComponent<UIComplete>();
		complete.rewardMoneyObj = child(complete.gameObject, "rewardMoneyObj", Vector3.zero);
		complete.rewardMoney = child(complete.rewardMoneyObj, "rewardMoney", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
		return complete.gameObject;
	}
	
	static void racing(){
		GameObject camera = GameStart.common();
		camera.AddComponent<SmoothFollow>();
		camera.AddComponent<SmoothLookat>().cameraChild = child(camera, "cameraChild", Vector3.zero).transform;
		// One cull distance per layer, 32 in all, each left at zero.
		camera.AddComponent<CameraLayerCullDistance>().layerCullDis = new float[32];
		SmoothFollow follow = camera.GetComponent<SmoothFollow>();
		follow.normalHeight = 2f;
		follow.backVisionHeight = 2f;
		follow.minDis = 4f;
		follow.maxDis = 6f;
		follow.minHeight = 1.5f;
		follow.maxHeight = 2.5f;
		new GameObject("sky", typeof(MeshRenderer));
		// The left side of the assignment is evaluated first, so the BrakeMark object already
		// exists when GameObject.Find looks it up. It then gets four children, brakeMark0 to
		// brakeMark3.
		new GameObject("BrakeMark", typeof(BrakeMark)).GetComponent<BrakeMark>().brakeMark = Enumerable.Range(0, 4)
			.Select(i => child(GameObject.Find("BrakeMark"), "brakeMark" + i, Vector3.zero, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>()).ToArray();
		
		GameObject root = GameStart.uiRoot(typeof(UIControlInPlay));
		child(root, "FakeLoading", Vector3.zero, typeof(FakeLoading));
		GameController game = new GameObject("GameController", typeof(GameController)).GetComponent<GameController>();
		game.thisRoot = root.GetComponent<UIRoot>();
		game.engineAudio = child(game.gameObject, "engineAudio", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		game.engineAudio.loop = true;
		// Both curves map -1 to -1 and 1 to 1 in a straight line, so tilt or joystick input passes
		// through unchanged.
		game.gravityControlCurve = AnimationCurve.Linear(-1, -1, 1, 1);
		game.joyControlCurve = AnimationCurve.Linear(-1, -1, 1, 1);
		game.timeExtraAddAtCount = new float[]{10f, 10f, 10f, 10f};
		game.timeExtraAddWithDifficult = new float[]{20f, 15f, 10f};
		
		UIPlay play = child(root, "UIPlay", Vector3.zero, typeof(UIPlay)).GetComponent<UIPlay>();
		play.addSpeedTime = 1f;
		play.directionJoyLeprpSpeed = 5f;
		play.countStartTime = child(play.gameObject, "countStartTime", Vector3.zero);
		play.redLight = child(play.countStartTime, "redLight", Vector3.zero);
		play.yellowLight = child(play.countStartTime, "yellowLight", Vector3.zero);
		play.greenLight = child(play.countStartTime, "greenLight", Vector3.zero);
		play.timeHintInKnockOut = child(play.gameObject, "timeHintInKnockOut", Vector3.zero);
		play.timeHintValueInKnockOut = child(play.timeHintInKnockOut, "timeHintValueInKnockOut", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
		play.gravity = child(play.gameObject, "gravity", Vector3.zero, typeof(GravityControl));
		play.joyStick = child(play.gameObject, "joyStick", Vector3.zero, typeof(UIDragButtonSpring));
		play.directionJoy = play.joyStick.GetComponent<UIDragButtonSpring>();
		play.directionJoy.target = child(play.joyStick, "joyStickButton", Vector3.zero).transform;
		// A single rest position at the origin, with movement only along x, so the joystick works
		// as a left and right steer.
		play.directionJoy.wantedPos = new Vector2[]{Vector2.zero};
		play.directionJoy.currentAxis = UIDragButtonSpring.AxisType.OnlyX;
		child(root, "UIBikerShow", Vector3.zero, typeof(UIBikerShow));
	}
	
	/// <summary>
	/// The good devices' scenery: trees that face the camera, and the sea or water of the coast tracks.
	/// </summary>
	static GameObject scenery(TrackInfo info){
		GameObject scenery = new GameObject(info.highLoad);
		child(scenery, "tree", Vector3.zero, typeof(MeshRenderer), typeof(TreeLookCamera));
		// The extra water depends on the waypoint name. The AGT coast gets sea and water, the Mala
		// coast gets sea, and every other track gets only the trees.
		if(info.wayPointName == "WayPointAGT"){
			child(scenery, "sea", Vector3.zero, typeof(MeshRenderer), typeof(SeaMaterial)).GetComponent<SeaMaterial>().currentSea = SeaMaterial.SeaType.SeaAGT;
			child(scenery, "water", Vector3.zero, typeof(MeshRenderer), typeof(SeaMaterial)).GetComponent<SeaMaterial>().currentSea = SeaMaterial.SeaType.WaterAGT;
		}else if(info.wayPointName == "WaypointMala"){
			child(scenery, "sea", Vector3.zero, typeof(MeshRenderer), typeof(SeaMaterial)).GetComponent<SeaMaterial>().currentSea = SeaMaterial.SeaType.SeaMala;
		}
		return scenery;
	}
	
	/// <summary>
	/// A bike: body, handlebar glass, wheels on their axles, steer, the rider, the upright collider
	/// and the camera's look target.
	/// </summary>
	static GameObject motoPrefab(){
		GameObject moto = new GameObject("moto", typeof(Rigidbody), typeof(MotorController), typeof(MotoManager), typeof(MotoCollider), typeof(AIControl));
		moto.tag = "AIMoto";
		moto.layer = LayerMask.NameToLayer("Moto");
		moto.rigidbody.mass = 200f;
		moto.rigidbody.drag = 0.1f;
		MotorController motor = moto.GetComponent<MotorController>();
		// The axles sit 0.3 units up, matching the 0.3 wheel radius, so the wheels' lowest points
		// are at the bike's origin height. They are 0.7 units ahead of and behind the centre.
		motor.axleFront = child(moto, "axleFront", new Vector3(0, 0.3f, 0.7f)).transform;
		motor.axlelBack = child(moto, "axleBack", new Vector3(0, 0.3f, -0.7f)).transform;
		motor.wheelFront = child(motor.axleFront.gameObject, "wheelFront", Vector3.zero, typeof(MeshRenderer)).transform;
		motor.wheelBack = child(motor.axlelBack.gameObject, "wheelBack", Vector3.zero, typeof(MeshRenderer)).transform;
		motor.motoSteer = child(moto, "motoSteer", new Vector3(0, 0.9f, 0.5f)).transform;
		motor.dustPlayPoint = child(moto, "dustPlayPoint", new Vector3(0, 0, -1f)).transform;
		motor.AutomaticWheelRadius = false;
		motor.wheelRadius = 0.3f;
		motor.lowSpeedSteerAngle = 20f;
		motor.highSpeedSteerAngle = 15f;
		motor.maxRotationAngle = 30f;
		child(moto, "chain", new Vector3(0, 0.3f, -0.35f), typeof(RearFollowWheel)).GetComponent<RearFollowWheel>().target = motor.axlelBack;
		child(moto, "engineFan", new Vector3(0, 0.5f, 0), typeof(WingRotate)).GetComponent<WingRotate>().rotateSpeed = 720f;
		
		MotoManager manager = moto.GetComponent<MotoManager>();
		manager.motoBody = child(moto, "body", new Vector3(0, 0.6f, 0), typeof(MeshRenderer));
		manager.rendersObj = new GameObject[]{manager.motoBody};
		manager.boli = child(moto, "boli", new Vector3(0, 1f, 0.5f), typeof(MeshRenderer));
		manager.wheels = new GameObject[]{motor.wheelFront.gameObject, motor.wheelBack.gameObject};
		GameObject rider = child(moto, "player", new Vector3(0, 0.8f, -0.2f), typeof(Animation));
		manager.playerCtrl = rider.AddComponent<PlayerControl>();
		manager.playerCtrl.bonesRoot = child(rider, "bonesRoot", Vector3.zero, typeof(Rigidbody)).transform;
		manager.playerCtrl.playerMesh = child(rider, "playerMesh", Vector3.zero, typeof(SkinnedMeshRenderer)).transform;
		GameObject freeze = child(moto, "freezeCollider", Vector3.zero, typeof(FreezeCollider), typeof(BoxCollider));
		// The freeze collider takes the bike's layer and tag, so layer masks and tag checks treat
		// it as part of the bike.
		freeze.layer = moto.layer;
		freeze.tag = moto.tag;
		manager.freezeCol = freeze.GetComponent<FreezeCollider>();
		manager.freezeCol.motor = moto.transform;
		manager.freezeCol.boxCol = freeze.GetComponent<BoxCollider>();
		manager.freezeCol.boxCol.center = new Vector3(0, 0.6f, 0);
		child(moto, "cameraLookTarget", Vector3.zero, typeof(CameraLookTarget)).GetComponent<CameraLookTarget>().cameraLookHeight = 1f;
		
		AIControl ai = moto.GetComponent<AIControl>();
		// Each mask sets the bit of its layer. motoLayer sets both the Moto and PlayerMoto bits,
		// so the AI sees AI bikes and the player's bike alike.
		ai.roadLayer = 1 << LayerMask.NameToLayer("Road");
		ai.brakeLayer = 1 << LayerMask.NameToLayer("Brake");
		ai.motoLayer = (1 << LayerMask.NameToLayer("Moto")) | (1 << LayerMask.NameToLayer("PlayerMoto"));
		ai.boxCol = freeze.transform;
		moto.GetComponent<MotoCollider>().roadLayer = ai.roadLayer;
		return moto;
	}
	
	/// <summary>
	/// A track: the ground under its waypoint loop, the lap triggers across it at points of the
	/// loop, brake zones before the turns, and the four time flags.
	/// </summary>
	static GameObject trackPrefab(TrackInfo info){
		// The waypoint data is read under the track's waypoint name prefixed with "M".
		Vector3[] points = AIWayPointReader.getWayPoints("M" + info.wayPointName);
		int count = points.Length;
		GameObject track = new GameObject(info.name);
		// local subtracts the track's position and then undoes its rotation. With pos (100, 0, 0)
		// and angle zero, world point (110, 0, 5) becomes (10, 0, 5).
		Quaternion toLocal = Quaternion.Inverse(Quaternion.Euler(info.angle));
		Func<Vector3, Vector3> local = world => toLocal * (world - info.pos);
		// The bounds start as a zero-size box at the first point and grow to cover every waypoint.
		Bounds area = new Bounds(points[0], Vector3.zero);
		foreach(Vector3 point in points){
			area.Encapsulate(point);
		}
		GameObject road = child(track, "road", local(area.center - Vector3.up * 0.55f), typeof(BoxCollider));
		road.layer = LayerMask.NameToLayer("Road");
		// The road box is one unit high and centred 0.55 below the waypoints' middle height, so
		// its top lies 0.05 below it. It reaches 100 units past the waypoints on each side.
		road.GetComponent<BoxCollider>().size = new Vector3(area.size.x + 200f, 1f, area.size.z + 200f);
		
		// A gate stands at a waypoint and faces the next one, wrapping from the last point back to
		// the first. Its trigger box is width wide, 6 high and 2 deep. The rotation is the track's
		// rotation applied to the local direction.
		Func<GameObject, string, int, float, GameObject> across = (parent, name, index, width) => {
			Vector3 direction = points[(index + 1) % count] - points[index];
			GameObject gate = child(parent, name, local(points[index]), typeof(BoxCollider));
			gate.transform.rotation = Quaternion.Euler(info.angle) * Quaternion.LookRotation(toLocal * direction);
			gate.GetComponent<BoxCollider>().isTrigger = true;
			gate.GetComponent<BoxCollider>().size = new Vector3(width, 6f, 2f);
			return gate;
		};
		// With 80 waypoints, the gates fall at these indexes: terminal 0, half 40, start brake 12,
		// end brake 20, brake zones 14 and 54, time flags 10, 30, 50 and 70, and the temporary
		// terminal 60. The start-brake index count / 4 - 8 needs at least 32 points to stay in
		// range.
		across(track, "colliderTerminal", 0, 60f);
		across(track, "colliderHalf", count / 2, 60f);
		across(track, "colliderStartBrake", count / 4 - 8, 60f);
		across(track, "colliderEndBrake", count / 4, 60f);
		// The Brake layer is set on the gate that across returns, which is what AIControl's
		// brakeLayer mask looks for.
		across(track, "brakeZone", count / 4 - 6, 30f).layer = LayerMask.NameToLayer("Brake");
		across(track, "brakeZone", count * 3 / 4 - 6, 30f).layer = LayerMask.NameToLayer("Brake");
		
		// Walls across both ends of the loop's straights, for a bike that does not turn.
		Vector3 along = (points[1] - points[0]).normalized, side = Vector3.Cross(Vector3.up, along);
		// reach is each point's distance along the direction of the first segment from points[0],
		// and width is its sideways offset on the level perpendicular.
		float[] reach = points.Select(point => Vector3.Dot(point - points[0], along)).ToArray();
		float[] width = points.Select(point => Vector3.Dot(point - points[0], side)).ToArray();
		// Starting from points[0], this moves sideways to halfway between the loop's widest
		// offsets on either side.
		Vector3 middle = points[0] + side * (width.Max() + width.Min()) / 2;
		// One wall stands 25 units past the farthest point in each direction along the first
		// segment. Each is 100 units wider than the loop's full width.
		foreach(float end in new float[]{reach.Max() + 25f, reach.Min() - 25f}){
			GameObject wall = child(track, "wall", local(middle + along * end), typeof(BoxCollider));
			wall.transform.rotation = Quaternion.LookRotation(along);
			wall.GetComponent<BoxCollider>().size = new Vector3(width.Max() - width.Min() + 100f, 6f, 2f);
		}
		
		TimeFlagTrack flags = track.AddComponent<TimeFlagTrack>();
		flags.timeFlagParent = child(track, "timeFlags", Vector3.zero);
		flags.timeFlags = new GameObject[4];
		flags.timeGlares = new GameObject[4];
		for(int i = 0; i < 4; i++){
			// The four flags fall at the odd eighths of the loop, for example 10, 30, 50 and 70
			// for 80 points.
			flags.timeFlags[i] = across(flags.timeFlagParent, "timeFlag", count * (2 * i + 1) / 8, 60f);
			flags.timeFlags[i].AddComponent<TimeFlagRotate>();
			flags.timeGlares[i] = child(flags.timeFlags[i], "timeGlare", Vector3.zero);
		}
		// The temporary terminal crosses the loop three quarters of the way round.
		flags.tempTerminal = across(track, "tempColliderTerminal", count * 3 / 4, 60f);
		return track;
	}
}
