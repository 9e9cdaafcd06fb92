/*
 * Builds a race scene from one TrackData.allTrack entry. loadScene places the track prefab, its
 * optional extra collider and, on capable devices, its optional high-load prefab. It then spawns
 * the bikes and applies lightmap, light probes, sky texture, ambient colour and minimap. A
 * resource name equal to the literal text "null" means that asset is skipped. Results go into
 * static fields (playerMoto, aiMoto, currentTrack, aiInfo), which Shadow, SmoothFollow and
 * SmoothLookat read in their init methods, so loadScene must run before those.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour {
	
	/// <summary>
	/// Sized once from GameController.motoNum when the class is first used. generateAiInfo
	/// overwrites it on each load, and loadMoto then reads it.
	/// </summary>
	static string[] nameList = new string[GameController.motoNum];
	
	public static GameObject playerMoto = null;
	public static GameObject[] aiMoto = null;
	public static GameObject currentTrack = null;
	public static AiInfo[] aiInfo = null;
	
	public static void loadScene(int trackID , int playerMotoID , int[] aiMotoID , bool isGoodDevice)
	{
		
		// The track must exist before the bikes are placed, and lighting is applied after all
		// objects are spawned.
		loadTrack(trackID);
		loadExtraCollider(trackID);
		if(isGoodDevice)
		{
			loadHighLoad(trackID);
		}
		loadMoto(playerMotoID , aiMotoID , trackID);
		
		loadLightMap(trackID);
		loadLightProbes(trackID);
		loadSkyBox(trackID);
		setSceneRenderColor(trackID);
		loadMiniMap(trackID);
		
	}
	
	static void loadTrack(int trackID)
	{
		// Loads "track/<name>", keeps the instance in currentTrack and places it at the track's
		// pos and angle.
		currentTrack = Instantiate(Resources.Load("track/" + TrackData.allTrack[trackID].name)) as GameObject;
		currentTrack.transform.position = TrackData.allTrack[trackID].pos;
		currentTrack.transform.eulerAngles = TrackData.allTrack[trackID].angle;
	}
	
	
	static void loadExtraCollider(int trackID)
	{
		// The field must hold a string, since CompareTo is called on it. The literal "null" means
		// this track has no extra collider.
		if(TrackData.allTrack[trackID].extraCollider.CompareTo("null") == 0)
		{
			return;
		}
		
		GameObject extraObj = Instantiate (Resources.Load("track/" + TrackData.allTrack[trackID].extraCollider)) as GameObject;
		// The as-cast yields null when the loaded asset is not a GameObject, and the method then
		// quits quietly.
		if(extraObj == null)
		{
			return;
		}
		
		// Unlike the main track, this piece always sits at the world origin with no rotation.
		extraObj.transform.position = Vector3.zero;
		extraObj.transform.eulerAngles = Vector3.zero;
		
	}
	
	static void loadHighLoad(int trackID)
	{
		// Only reached when loadScene is told the device is good, so low devices never load this
		// prefab.
		if(TrackData.allTrack[trackID].highLoad.CompareTo("null") == 0)
		{
			return;
		}
		
		GameObject extraObj = Instantiate (Resources.Load("track/" + TrackData.allTrack[trackID].highLoad)) as GameObject;
		if(extraObj == null)
		{
			return;
		}
		
		extraObj.transform.position = Vector3.zero;
		extraObj.transform.eulerAngles = Vector3.zero;
		
	}
	
	static void loadMiniMap(int trackID)
	{
		if(TrackData.allTrack[trackID].miniMapName.CompareTo("null") == 0 )
		{
			return;	
		}
		
		// Minimap prefabs come from a separate "miniMap/" folder and use their own mapPos and
		// mapAngle.
		GameObject miniObj = Instantiate (Resources.Load("miniMap/" + TrackData.allTrack[trackID].miniMapName)) as GameObject;
		
		if(miniObj == null)
		{
			return;	
		}
		miniObj.transform.position = TrackData.allTrack[trackID].mapPos;
		miniObj.transform.eulerAngles = TrackData.allTrack[trackID].mapAngle;
	}
	
	
	/// <summary>
	/// Picks motoNum distinct random indices into BikerData.aiNameList by retrying on duplicates,
	/// so that list must hold at least motoNum names or this loop never ends.
	/// </summary>
	static void generateAiInfo()
	{
		int i;
		
		System.Collections.Generic.List<int> nameIDList = new System.Collections.Generic.List<int>();
		
		
		// i advances only when a new, unused index is accepted, so duplicates just cost another
		// draw.
		for(i = 0; i < GameController.motoNum;)
		{
			int tempNameID = Random.Range(0, BikerData.aiNameList.Length);
			// 在 list 里面查找数，看看是否已经存在，
			int j = 0;
			for(j = 0; j < nameIDList.Count; j ++)
			{
				if(nameIDList[j] == tempNameID)
				{
					break;
				}
				
			}
			// j reaches Count only if the inner loop found no match. With list {3,7} and a draw of
			// 7, the loop breaks at j=1, 1 != 2, and the draw is retried.
			if(j != nameIDList.Count)
			{
				continue;
			}
			
			nameIDList.Add(tempNameID);
			i++;
		}
		for(i = 0; i < GameController.motoNum; i ++)
		{
			nameList[i] = BikerData.aiNameList[nameIDList[i]];
		}
	}
	
	
	/// <summary>
	/// Arrays have GameController.motoNum slots, so a track's motoNum must not exceed it; AI slots
	/// are left null when loadAI is off or GameController is missing.
	/// </summary>
	static void loadMoto(int playerMotoID , int[] aiMotoID , int trackID)
	{
		generateAiInfo();
		// Only the first num start slots are filled. With motoNum 6 and num 4, slots 4 and 5 stay
		// null.
		int num = TrackData.allTrack[trackID].motoNum;
		aiInfo = new AiInfo[GameController.motoNum];
		aiMoto = new GameObject[GameController.motoNum];
		for(int i = 0 ; i < num ; i ++)
		{
			// isAI picks the slot's role. Every false slot spawns the player's bike and overwrites
			// playerMoto.
			if(TrackData.allTrack[trackID].isAI[i] == true)
			{
				if(GameController.instance != null && GameController.instance.loadAI == true)
				{
					// aiMotoID[i] indexes MotoData.allMoto, so aiMotoID needs at least num
					// entries.
					aiMoto[i] = Instantiate (Resources.Load("moto/" + MotoData.allMoto[aiMotoID[i]].name)) as GameObject;
					aiMoto[i].name = "AIMoto";
					
					aiMoto[i].transform.position = TrackData.allTrack[trackID].motoPos[i];
					aiMoto[i].transform.eulerAngles = TrackData.allTrack[trackID].motoAngle[i];
	
					AIControl AI = aiMoto[i].GetComponent<AIControl>();
					if(AI != null)
					{
						AI.currentRoad = TrackData.allTrack[trackID].curRoad[i];
					}
					
					
					// The name comes from nameList at the same slot index, so each slot's name is
					// fixed by the shuffle above.
					aiInfo[i].name = nameList[i];
					// The country is drawn at random, with duplicates allowed, and its index is
					// kept in countryID.
					int tempCountryChoice = Random.Range (0 , BikerData.countryName.Length);
					aiInfo[i].country = BikerData.countryName[tempCountryChoice];
					
					aiInfo[i].countryID = tempCountryChoice;
				}

			}
	
			else
			{
				playerMoto = Instantiate (Resources.Load("moto/" + MotoData.allMoto[playerMotoID].name)) as GameObject;
				playerMoto.name = "playerMoto";
				
				// GetComponentsInChildren includes the root, so every part, the bike itself
				// included, moves to the PlayerMoto layer.
				Transform[] allMotoPart = playerMoto.GetComponentsInChildren<Transform>();
				for(int j = 0 ; j < allMotoPart.Length ; j ++)
				{
					allMotoPart[j].gameObject.layer = LayerMask.NameToLayer("PlayerMoto");
				}
				
				
				MotorController playerCtrl = playerMoto.GetComponent<MotorController>();
				
				
				// The player prefab must carry a MotorController, otherwise this line throws.
				playerCtrl.isAI = false;
				// 禁止 ai 控制的脚本
				AIControl playerAI = playerMoto.GetComponent<AIControl>();
				if(playerAI != null)
				{
					playerAI.enabled = false;
				}
				
				playerMoto.transform.position = TrackData.allTrack[trackID].motoPos[i];
				playerMoto.transform.eulerAngles = TrackData.allTrack[trackID].motoAngle[i];
				
				// The player's bike also goes into aiMoto, so aiMoto lists every bike by start
				// slot.
				aiMoto[i] = playerMoto;
				
				aiInfo[i].name = GameData.playerName;
				Debug.LogError("BikerData.playerBiker[GlobalData.currentColorIndex=" + GlobalData.currentColorIndex);
				// The player's country comes from the biker at GlobalData.currentColorIndex.
				// countryID is not set for this slot here.
				aiInfo[i].country = BikerData.countryName [BikerData.playerBiker[GlobalData.currentColorIndex].countryID];
				
			}
		}
	}
	
	
	
	// 加载光照图
	static void loadLightMap(int trackID)
	{
		// Each track supplies at most one lightmap, so the table always has a single entry.
		LightmapData[] lightmapTank = new LightmapData[ 1 ];
		
		
		// For "null", the first existing far map is cleared and the table is replaced by one empty
		// entry, so the previous track's lighting is dropped.
		if(TrackData.allTrack[trackID].lightMapName.CompareTo("null") == 0)
		{
			if(LightmapSettings.lightmaps.Length > 0) LightmapSettings.lightmaps[0].lightmapFar = null; 
			
			for( int j = 0 ; j < lightmapTank.Length ; j ++ )
			{
				LightmapData lightmapData = new LightmapData();
				
				lightmapData.lightmapFar = null;
				
				lightmapTank [ j ] = lightmapData;
			}
			
			LightmapSettings.lightmaps = lightmapTank;
			
			return;
		}
		
		// If the texture is missing, the method returns and the old lightmap table stays in place.
		Texture2D lightmapPack = Resources.Load("lightMap/" + TrackData.allTrack[trackID].lightMapName) as Texture2D;
        if(lightmapPack == null) { return; }			
		
		
		for( int j = 0 ; j < lightmapTank.Length ; j ++ )
		{
			LightmapData lightmapData = new LightmapData();
			
			lightmapData.lightmapFar = lightmapPack;
			
			lightmapTank [ j ] = lightmapData;
		}
		
		LightmapSettings.lightmaps = lightmapTank;
	}
	
	static void loadLightProbes(int trackID)
	{
		if(TrackData.allTrack[trackID].lightProbes.CompareTo("null") == 0)
		{
			// "null" clears the probes, but a failed load below keeps the previous probes.
			LightmapSettings.lightProbes = null;
			return;
		}
		
		
		LightProbes lightProbe = Resources.Load("lightMap/" + TrackData.allTrack[trackID].lightProbes) as LightProbes;
		if(lightProbe == null)
		{
			return;
		}
		
		LightmapSettings.lightProbes = lightProbe;
		
	}
	
	
	static void loadSkyBox(int trackID)
	{
		// There is no "null" check here. If the load fails, skybox is null and the sky material
		// loses its texture.
		Texture skybox = Resources.Load("skyBox/" + TrackData.allTrack[trackID].skyBoxName) as Texture;
        GameObject obj = GameObject.Find("sky");
        if (obj != null)
        {
            // sharedMaterial changes the material asset itself, so every renderer using it shows
            // the new sky.
            obj.renderer.sharedMaterial.mainTexture = skybox;
        }
	}
	
	
	static void setSceneRenderColor(int trackID)
	{
		RenderSettings.ambientLight = TrackData.allTrack[trackID].renderColor;
	}
	
}
