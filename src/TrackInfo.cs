/*
 * Holds one track's settings as SceneLoader reads them: Resources names, where "null" marks an
 * absent extra collider, high-load prefab, minimap, lightmap or probe asset, plus placements,
 * lighting, and per-start-slot arrays. The arrays are stored as given, so the struct shares them
 * with the caller.
 */
using UnityEngine;

public struct TrackInfo
{
	public string name;
	public string extraCollider;
	public string highLoad;
	public string miniMapName;
	
	public Vector3 pos;
	public Vector3 angle;
	
	public string lightMapName;
	public string lightProbes;
	
	public string skyBoxName;
	
	public Color renderColor;
	
	public string wayPointName;
	
	public Vector3 mapPos;
	public Vector3 mapAngle;
	
	public Vector3 uiCameraPos;
	public Vector3 uiCameraAngle;
	
	/// <summary>
	/// Sets how many start slots loadMoto fills. motoPos, motoAngle, isAI and curRoad need at least
	/// this many entries, and it must not exceed GameController.motoNum.
	/// </summary>
	public int motoNum;
	public Color motoMainColor;
	
	public Vector3[] motoPos;
	public Vector3[] motoAngle;
	public bool[] isAI;
	
	public CurrentRoad[] curRoad;
	
	public TrackInfo(
	string tempName,
	string tempExtra,
	string tempHigh,
	string tempMiniMap,
	
	Vector3 tempPos,
	Vector3 tempAngle,
	
	string tempLightMap,
	string tempLightProbes,
	
	string tempSky,
	
	Color tempRenderColor,
	
	string tempWayPointName,
	
	Vector3 tempMapPos,
	Vector3 tempMapAngle,
	
	Vector3 tempCameraPos,
	Vector3 tempCameraAngle,
	
	int tempMotoNum,
	Color tempColor,
	
	Vector3[] tempMotoPos,
	Vector3[] tempMotoAngle,
	
	bool[] tempIsAI,
	
	CurrentRoad[] tempCurRoad
	)
	{
		name			= tempName;
		
		extraCollider = tempExtra;
		highLoad = tempHigh;
		miniMapName		= tempMiniMap;
		
		pos				= tempPos;
		angle			= tempAngle;
		
		lightMapName	= tempLightMap;
		lightProbes = tempLightProbes;
		
		skyBoxName		= tempSky;
		
		renderColor		= tempRenderColor;
		
		wayPointName	= tempWayPointName;
		mapPos			= tempMapPos;
		mapAngle		= tempMapAngle;
		
		uiCameraPos		=tempCameraPos;
		uiCameraAngle	=tempCameraAngle;
		
		motoNum			= tempMotoNum;
		motoMainColor	= tempColor;
		
		motoPos			= tempMotoPos;
		motoAngle		= tempMotoAngle;
		
		isAI			= tempIsAI;
		
		curRoad			= tempCurRoad;
		
	}
	
}
