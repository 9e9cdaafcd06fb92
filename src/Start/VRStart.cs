/*
 * Registers the two VR scenes and builds the "VRMode" scene in code. It fills three pools of
 * trigger boxes, sets up a kinematic rider that carries the audio, HUD labels and cameras, and
 * adds a game controller with two roadside walls. It then lays a row of road pieces, each ending
 * in a "RoadEnd" trigger. The helpers trigger and pool create every tagged box the rider can meet,
 * so tags and sizes are set in one place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the VR scenes: the loading screen, and the endless road with its riders' pools, its
/// roadsides and the camera that rides it, rendered for two eyes.
/// </summary>
public static class VRStart {
	
	/// <summary>
	/// Scenes are looked up by name in Engine.scenes; "VRLoading" only creates the loading object
	/// and sets its rotate speed to 90.
	/// </summary>
	public static void register(){
		Engine.scenes["VRLoading"] = () => new GameObject("VRLoading", typeof(VRLoading)).GetComponent<VRLoading>().rotateSpeed = 90f;
		Engine.scenes["VRMode"] = vrMode;
	}
	
	/// <summary>
	/// A trigger of the given tag and size, the kind the riding camera meets.
	/// </summary>
	static GameObject trigger(GameObject parent, string name, string tag, Vector3 localPosition, Vector3 size, params Type[] components){
		// The child is placed at localPosition under parent, tagged, then given a BoxCollider of
		// the given size that only reports overlaps and never blocks.
		GameObject go = RacingStart.child(parent, name, localPosition, components);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return go;
	}
	
	/// <summary>
	/// Builds count inactive-free triggers at the parent's origin, named name0, name1 and so on,
	/// and returns their transforms in creation order; a count of 0 gives an empty list.
	/// </summary>
	static List<Transform> pool(GameObject parent, string name, string tag, int count, Vector3 size, params Type[] components){
		List<Transform> list = new List<Transform>();
		for(int i = 0; i < count; i++){
			list.Add(trigger(parent, name + i, tag, Vector3.zero, size, components).transform);
		}
		return list;
	}
	
	static void vrMode(){
		GameObject root = GameStart.uiRoot();
		// The pools fill their lists in Start, before the rider's Start asks them for the first oil.
		new GameObject("VRAiPool", typeof(VRAiPool)).GetComponent<VRAiPool>().carList = pool(GameObject.Find("VRAiPool"), "car", "AICar", 8, new Vector3(2f, 3f, 4f), typeof(VRAiMoveControl));
		// The GameObject on the left is created before the right-hand side runs, so
		// GameObject.Find returns the new pool object as the parent of the coins; the same holds
		// for the car and oil pools.
		new GameObject("VRCoinPool", typeof(VRCoinPool)).GetComponent<VRCoinPool>().coinList = pool(GameObject.Find("VRCoinPool"), "coin", "Coin", 10, new Vector3(2f, 4f, 2f), typeof(VRCoinRotate));
		new GameObject("VROilPool", typeof(VROilPool)).GetComponent<VROilPool>().oilList = pool(GameObject.Find("VROilPool"), "oil", "Oil", 4, new Vector3(2f, 4f, 2f));
		
		// The rider's Rigidbody is what lets the pools' and roads' triggers report their overlaps,
		// since none of those boxes carries a body of its own.
		VRCameraController rider = new GameObject("VRCamera", typeof(Rigidbody), typeof(BoxCollider), typeof(VRCameraController), typeof(VRInputController)).GetComponent<VRCameraController>();
		// An x of 33.5 is halfway between the roadsides at 23 and 44 and matches the x of each
		// RoadEnd trigger.
		rider.transform.position = new Vector3(33.5f, 0, 0);
		// Kinematic, so the physics step never moves the rider by velocity; its motion comes from
		// its own components.
		rider.rigidbody.isKinematic = true;
		rider.height = 1f;
		rider.motorAcc = 5f;
		rider.maxSpeed = 60f;
		rider.brakeAccWhenCollider = 20f;
		rider.engineAudio = RacingStart.child(rider.gameObject, "engineAudio", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		rider.background = RacingStart.child(rider.gameObject, "background", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		foreach(AudioSource source in new AudioSource[]{rider.engineAudio, rider.background}){
			source.loop = true;
			source.playOnAwake = true;
		}
		rider.uiPlay = RacingStart.child(root, "uiPlay", Vector3.zero);
		rider.speedLabel = RacingStart.child(rider.uiPlay, "speedLabel", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
		rider.disLabel = RacingStart.child(rider.uiPlay, "disLabel", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
		rider.coinLabel = RacingStart.child(rider.uiPlay, "coinLabel", Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
		rider.coinObj = RacingStart.child(rider.uiPlay, "coinObj", Vector3.zero, typeof(UISprite)).GetComponent<UISprite>();
		rider.playerCamera = RacingStart.child(rider.gameObject, "playerCamera", Vector3.zero, typeof(Camera), typeof(Eye)).transform;
		// The eye renders into a screen-sized texture with a 16-bit depth buffer.
		rider.playerCamera.GetComponent<Eye>().stereoScreen = new RenderTexture(Screen.width, Screen.height, 16);
		rider.skyCamera = RacingStart.child(rider.gameObject, "skyCamera", Vector3.zero, typeof(Camera)).transform;
		PostRender post = new GameObject("PostRender", typeof(Camera), typeof(PostRender)).GetComponent<PostRender>();
		post.arrCamera = new Camera[]{rider.playerCamera.camera, rider.skyCamera.camera};
		post.postRenderCamDepth = 24;
		
		VRGameController game = new GameObject("VRGameController", typeof(VRGameController), typeof(VRAiControl)).GetComponent<VRGameController>();
		// Maps input from -1..1 onto itself: 0.5 gives 0.5, and values past the ends stay at -1 or
		// 1.
		game.directionCtrl = AnimationCurve.Linear(-1, -1, 1, 1);
		game.maxPosz = 500f;
		game.GetComponent<VRAiControl>().spawnAiCarRate = new float[]{0.3f, 0.5f, 0.7f};
		string[] sides = {"LeftSide", "RightSide"};
		for(int i = 0; i < 2; i++){
			// Left wall at x 23 and right wall at x 44, each 2 wide, 6 high and 40 long, both
			// tracking the rider's transform.
			game.roadSide[i] = trigger(game.gameObject, sides[i], sides[i], new Vector3(i == 0 ? 23f : 44f, 1f, 0), new Vector3(2f, 6f, 40f), typeof(VRRoadsideCollider)).GetComponent<VRRoadsideCollider>();
			game.roadSide[i].playerMoto = rider.transform;
		}
		game.uicomplete = RacingStart.child(root, "VRUIComplete", Vector3.zero, typeof(VRUIComplete)).GetComponent<VRUIComplete>();
		game.uicomplete.downSpeed = 960f;
		// The completion screen starts hidden with all its children.
		game.uicomplete.gameObject.SetActiveRecursively(false);
		
		VRRoadManager roads = new GameObject("VRRoadManager", typeof(VRRoadManager)).GetComponent<VRRoadManager>();
		roads.road = new Transform[roads.visionRoadNum];
		for(int i = 0; i < roads.road.Length; i++){
			// Road i starts at z = roadLength × i, so with a length of 100 the pieces sit at 0,
			// 100, 200 and so on.
			roads.road[i] = RacingStart.child(roads.gameObject, "road" + i, new Vector3(0, 0, roads.roadLength * i), typeof(MeshRenderer)).transform;
			// Each RoadEnd sits at the far end of its piece and is 24 wide around x 33.5, spanning
			// 21.5 to 45.5, so it covers the whole gap between the walls.
			trigger(roads.road[i].gameObject, "RoadEnd", "RoadEnd", new Vector3(33.5f, 1f, roads.roadLength), new Vector3(24f, 6f, 1f));
		}
		new GameObject("sky", typeof(MeshRenderer), typeof(VRSkyRotate));
	}
}
