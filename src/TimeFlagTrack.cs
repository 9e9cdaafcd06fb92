/*
 * showTimeFlag turns off everything under timeFlagParent, turns the parent back on, then turns on
 * flag i with its children. On lower devices it hides glare i, so i must be valid in timeFlags,
 * and also in timeGlares there.
 */
using UnityEngine;

public class TimeFlagTrack : MonoBehaviour {
	
	public GameObject timeFlagParent;
	
	public GameObject[] timeFlags;
	public GameObject[] timeGlares;
	
	public GameObject tempTerminal;
	
	
	public static TimeFlagTrack instance;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public int currentIndex = 0;
	
	public void showTimeFlag(int i)
	{
		timeFlagParent.SetActiveRecursively(false);
		
		timeFlagParent.gameObject.SetActive (true);
		
		timeFlags[i].SetActiveRecursively(true);
		
		if(!GlobalData.isGoodDevice)
		{
			timeGlares[i].SetActiveRecursively(false);
		}
		
	}
}
