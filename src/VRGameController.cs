/*
 * Holds shared run state: the steering curve, the score, the road stage index and the completion
 * UI. When the rider's z reaches maxPosz, it shifts the rider, the roadside colliders, the pools
 * and the road back by maxPosz so coordinates stay bounded. It then advances the stage, which
 * tightens AI spawn spacing. reset restores every subsystem for a new run, and Escape returns to
 * the main menu.
 */
using UnityEngine;

public class VRGameController : MonoBehaviour
{
	public static VRGameController instance;
	public AnimationCurve directionCtrl;
	public float aiMoveSpeed = 15;

	private Transform moto;
	[HideInInspector]
	public int currentRoadIndex;
	public VRRoadsideCollider[] roadSide = new VRRoadsideCollider[2];
	[HideInInspector]
	public float currentScore;
	public float maxPosz = 10000;
	public VRUIComplete uicomplete;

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
		moto = VRCameraController.instance.transform;
		currentScore = 0;
	}
	
	
	void Update ()
	{
		if(moto.position.z >= maxPosz)
		{
			VRCameraController.instance.setOriginPos(maxPosz);
			roadSide[0].setOriginPos(maxPosz);
			roadSide[1].setOriginPos(maxPosz);
			VRCoinPool.instance.setOriginPos(maxPosz);
			VRRoadManager.instance.setOriginPos(maxPosz);
			VRAiPool.instance.setOriginPos(maxPosz);
			VROilPool.instance.setOriginPos(maxPosz);
			currentRoadIndex++;
			// With {20,15,10}, stages 1 and 2 set spacing to 15 and then 10. Past the end of the
			// array the last value is kept.
			if(currentRoadIndex < VRCameraController.instance.spawnAiDisDiffStage.Length)
			{
				VRCameraController.instance.spawnAiDis = VRCameraController.instance.spawnAiDisDiffStage[currentRoadIndex];
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenuGameControl.isVrBack = true;
			VRLoading.loadLevel("MainMenu");
		}
	}

	public void reset()
	{
		currentRoadIndex = 0;
		currentScore = 0;
		VRAiControl.instance.reset();
		VRAiPool.instance.reset();
		VRCameraController.instance.reset();
		VRRoadManager.instance.reset();
		roadSide[0].reset();
		roadSide[1].reset();
		VRCoinPool.instance.reset();
		VROilPool.instance.reset();
	}
}
