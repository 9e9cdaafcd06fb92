/*
 * Holds the static race-track table: trackName lists nine display names and allTrack nine
 * TrackInfo entries in the same order, each giving one track's resource names (model, loading
 * image, atlas, lightmap, light probes, skybox, waypoints), two offsets, control and camera
 * placement, colours and a six-slot starting grid. Nothing here runs at play time; both arrays are
 * filled when the class is first used and are read through the static fields, so no TrackData
 * component has to exist in a scene. A new track goes into both arrays at the same index.
 */
using UnityEngine;

/// <summary>
/// In every TrackInfo the sixteenth argument, 6, equals the length of each of the four per-slot
/// arrays after it, and index i in one matches index i in the others. All nine tracks mark slots 0
/// to 4 as taken and slot 5 as free, give all six slots one rotation, and repeat roads Left, Mid,
/// Right for slots 0–2 and 3–5. The second argument is the text "null", not a null reference,
/// except on the two Brazil entries, which share model, loading image, lighting, sky and grid and
/// differ only in arrow, atlas, waypoint names and joystick z.
/// </summary>
public class TrackData : MonoBehaviour {

	//赛道名
	public static string[] trackName = {"Mountain Track","Holland Track","Argentina Track","Indiana Track", 
		"Brazil Track 01","Brazil Track 02","Japan Track","Malaysia Track","Italy Track"};

	//赛道
	public static TrackInfo[] allTrack = { 
		new TrackInfo("trackForMountains",
		              "null",
		              "highLoadMountain",
		              "mountain_map",Vector3.zero,Vector3.zero,
		              "LightmapFarMountain",
		              "LightProbesMountain",
		              "sky",
		              new Color(0,0,0,1),
		              "WayPoints",
		              new Vector3(-2.16f,0,-1.5f),	//摇杆
		              Vector3.zero,		//直行1按钮
		              new Vector3(0,0.5f,2),
		              new Vector3(30,180,0),
		              6,	//出生点个数
		              new Color(0.62f,0.62f,0.62f,1),//	Color color,
		              new Vector3[]{//出生点
				new Vector3(-72.73f,5.4f,268.5f),
				new Vector3(-77.1f,5.4f,268.7f),
				new Vector3(-82.2f,5.4f,269.3f),
				new Vector3(-75.2f,5.4f,273.1f),
				new Vector3(-79.9f,5.4f,274f),
				new Vector3(-86.2f,5.4f,276.8f)
			},
		    new Vector3[]{//出生旋转度
				new Vector3(0,151.72f,0),
				new Vector3(0,151.72f,0),
				new Vector3(0,151.72f,0),
				new Vector3(0,151.72f,0),
				new Vector3(0,151.72f,0),
				new Vector3(0,151.72f,0)
			},
			new bool[]{//3是否有人占据该位置
				true,true,true,true,true,false},
		
			new CurrentRoad[]{//人物开始处在哪条路上
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right
				}

	),
		new TrackInfo("speedwayForHolland",
		              "null",
		              "highloadHolland",
		              "map02_hl",
		              new Vector3(0,0,67.32f),
		              Vector3.zero,
		              "LightmapFarHolland",
		              "LightProbesHolland",
		              "sky_hl",
		              new Color(0,0,0,1),
		              "WayPointsHolland",
		              new Vector3(-2.16f,0,-1.5f),
		              new Vector3(0,0,0),
		              new Vector3(-7.2f,2,1.2f),
		              new Vector3(30,90,0),
		              6,	//出生点个数
		              new Color(0.47f,0.47f,0.47f,1),
		              new Vector3[]{
				new Vector3(-255.05f,0.2f,-57.52f),
				new Vector3(-257.8f,0.2f,-63.12f),
				new Vector3(-262.2f,0.2f,-67.95f),
				new Vector3(-262.2f,0.2f,-57.52f),
				new Vector3(-266.5f,0.2f,-63.12f),
				new Vector3(-271.6f,0.2f,-67.95f)
			},
		    new Vector3[]{//出生旋转度
				new Vector3(0,90,0),
				new Vector3(0,90,0),
				new Vector3(0,90,0),
				new Vector3(0,90,0),
				new Vector3(0,90,0),
				new Vector3(0,90,0)
			},
			new bool[]{//3是否有人占据该位置
				true,true,true,true,true,false},
		
			new CurrentRoad[]{//人物开始处在哪条路上
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right
				}
	),
		new TrackInfo("SpeedwayForAGT",//赛道模型名字
		              "null",//选择赛道箭头的名字
		              "highloadAGT",//加载界面高清图片名字
		              "agt_map",//我们用到的图集的名字
		              Vector3.zero,//自己给赛道添加的Y轴上的高度
		              Vector3.zero,
		              "LightmapFarAGT",//远光贴图
		              "LightProbesAGT",//远光探子
		              "sky",//天空盒名字
		              new Color(0,0,0,1),
		              "WayPointAGT",
		              new Vector3(-2.19f,0,-1.25f),
		              Vector3.zero,
		              new Vector3(-7.2f,2,1.2f),//镜头位置
		              new Vector3(30,90,0),
		              6,
		              new Color(0.52f,0.52f,0.52f,1),
		              new Vector3[]{
				new Vector3(-114.16f,-2.4f,-126.8f),
				new Vector3(-110.16f,-2.4f,-130.82f),
				new Vector3(-106.45f,-2.4f,-135.93f),
				new Vector3(-115.57f,-2.4f,-134.34f),
				new Vector3(-111.86f,-2.4f,-139.81f),
				new Vector3(-108.12f,-2.4f,-144.76f)
			},
		    new Vector3[]{
				new Vector3(0,10.7f,0),	//出生点旋转角度
				new Vector3(0,10.7f,0),
				new Vector3(0,10.7f,0),
				new Vector3(0,10.7f,0),
				new Vector3(0,10.7f,0),
				new Vector3(0,10.7f,0)
			},
			new bool[]{true,true,true,true,true,false},//是否有人占据出生点
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}
	),

		new TrackInfo("speedwayForIndiana",
		              "null",
		              "highLoadIndiana",
		              "map_indiana",new Vector3(182.79f,72.27f,-330.19f),
		              Vector3.zero,
		              "LightmapFarIndiana",
		              "LightProbesIndiana",
		              "skybox_yd",
		              new Color(0,0,0,1),
		              "WayPointIndiana",
		              new Vector3(-2.66f,0,-1.03f),
		              Vector3.zero,
		              new Vector3(-0.07f,0.23f,1),
		              new Vector3(30,180,0),
		              6,
		              new Color(0.52f,0.52f,0.52f,1),
		              new Vector3[]{
				new Vector3(47.52f,-13.2f,-33.2f),
				new Vector3(52.53f,-13.2f,-37.19f),
				new Vector3(57.03f,-13.2f,-41.86f),
				new Vector3(47.52f,-13.2f,-41.86f),
				new Vector3(52.53f,-13.2f,-45.9f),
				new Vector3(57.03f,-13.2f,-51.5f)
			},
		    new Vector3[]{
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}

	),
		new TrackInfo("speedWayForBrazil",
		              "arrow1Brazil",
		              "highloadBrazil",
		              "map01_br",
		              Vector3.zero,
		              Vector3.zero,
		              "LightmapFarBrazil",
		              "LightProbesBrazil",
		              "sky",
		              new Color(0,0,0,1),
		              "WayPointBrazil1",
		              new Vector3(-2.5f,0,-0.8f),
		              Vector3.zero,
		              new Vector3(-0.07f,0.05f,1),
		              new Vector3(30,180,0),
		              6,
		              new Color(0.52f,0.52f,0.52f,1),
		              new Vector3[]{
				new Vector3(140.61f,0.2f,-193.9f),
				new Vector3(144.25f,0.2f,-197.58f),
				new Vector3(147.27f,0.2f,-201.57f),
				new Vector3(140.61f,0.2f,-201.57f),
				new Vector3(144.25f,0.2f,-205.9f),
				new Vector3(147.27f,0.2f,-210.39f)
			},
		    new Vector3[]{
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}
	),
		new TrackInfo("speedWayForBrazil",
		              "arrow2Brazil",
		              "highloadBrazil",
		              "map02_br",
		              Vector3.zero,
		              Vector3.zero,
		              "LightmapFarBrazil",
		              "LightProbesBrazil",
		              "sky",
		              new Color(0,0,0,1),
		              "WayPointBrazil2",
		              new Vector3(-2.5f,0,-0.9f),
		              Vector3.zero,
		              new Vector3(-0.07f,0.05f,1),
		              new Vector3(30,180,0),
		              6,
		              new Color(0.52f,0.52f,0.52f,1),
		              new Vector3[]{
				new Vector3(140.61f,0.2f,-193.9f),
				new Vector3(144.25f,0.2f,-197.58f),
				new Vector3(147.27f,0.2f,-201.57f),
				new Vector3(140.61f,0.2f,-201.57f),
				new Vector3(144.25f,0.2f,-205.9f),
				new Vector3(147.27f,0.2f,-210.39f)
			},
		    new Vector3[]{
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}
	),
		new TrackInfo("speedWayForJapan",
		              "null",
		              "highloadJapan",
		              "map_jp",
		              Vector3.zero,
		              Vector3.zero,
		              "LightmapFarJapan",
		              "LightProbesJapan",
		              "sky",
		              new Color(0,0,0,1),
		              "WayPointJapan",
		              new Vector3(-2.2f,0,-1f),
		              Vector3.zero,
		              new Vector3(-4.2f,0.07f,1.3f),
		              new Vector3(30,90,0),
		              6,
		              new Color(0.62f,0.62f,0.62f,1),
		              new Vector3[]{
				new Vector3(83.8f,0.05f,264.4f),
				new Vector3(87.65f,0.05f,268.64f),
				new Vector3(91.45f,0.05f,272.93f),
				new Vector3(91.5f,0.05f,264.4f),
				new Vector3(95.6f,0.05f,268.58f),
				new Vector3(100.0f,0.05f,272.93f)
			},
		    new Vector3[]{
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0)
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}
	),
		new TrackInfo("speedWayForMalaysia",
		              "null",
		              "highloadMala",
		              "map_mala",
		              Vector3.zero,
		              Vector3.zero,
		              "LightmapFarMala",
		              "LightProbesMala",
		              "sky",
		              new Color(0,0,0,1),
		              "WaypointMala",
		              new Vector3(-2.4f,0,-1f),
		              Vector3.zero,
		              new Vector3(-4.2f,-0.13f,1.3f),
		              new Vector3(30,90,0),
		              6,
		              new Color(0.62f,0.62f,0.62f,1),
		              new Vector3[]{
				new Vector3(-18.87f,0.05f,100.80f),
				new Vector3(-22.0f,0.05f,96.1f),
				new Vector3(-25.07f,0.05f,91.30f),
				new Vector3(-27.27f,0.05f,97.97f),
				new Vector3(-30.8f,0.05f,93.3f),
				new Vector3(-34.6f,0.05f,87.96f)
			},
		    new Vector3[]{
				new Vector3(0,70.8f,0),
				new Vector3(0,70.8f,0),
				new Vector3(0,70.8f,0),
				new Vector3(0,70.8f,0),
				new Vector3(0,70.8f,0),
				new Vector3(0,70.8f,0)
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}

	),
		new TrackInfo("speedWayForMugello",
		              "null",
		              "highLoadMugo",
		              "Italy_map",
		              Vector3.zero,
		              Vector3.zero,
		              "LightmapFarMugo",
		              "LightProbesMugo",
		              "sky",new Color(0,0,0,1),
		              "WaypointMugo",
		              new Vector3(-2.26f,0,-1.5f),
		              Vector3.zero,
		              new Vector3(-0.12f,0.07f,-4.09f),
		              new Vector3(30,270,0),
		              6,
		              new Color(0.62f,0.62f,0.62f,1),
		              new Vector3[]{
				new Vector3(21.76f,0.1f,-4.70f),
				new Vector3(25.1f,0.1f,-1.95f),
				new Vector3(28.73f,0.1f,0.88f),
				new Vector3(28.62f,0.1f,-4.7f),
				new Vector3(32.4f,0.1f,-1.95f),
				new Vector3(36.55f,0.1f,0.88f)
			},
		    new Vector3[]{
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0),
				new Vector3(0,270,0)
			},
			new bool[]{
			    true,true,true,true,true,false},
			new CurrentRoad[]{
			    CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right,
				CurrentRoad.Left,
				CurrentRoad.Mid,
				CurrentRoad.Right}

	)
	};
}
