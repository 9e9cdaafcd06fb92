/*
 * Each frame, reads the centered child from the UICenterOnChild on this object and logs "slide"
 * when it differs from the last frame's.
 */
using UnityEngine;

public class UITestCenterScale : MonoBehaviour {

	UICenterOnChild currentCenter;
	GameObject previousCenterGo;
	GameObject currentCenterGo;

	// Use this for initialization
	void Start () {
		currentCenter = transform.GetComponent<UICenterOnChild>();
		currentCenterGo = currentCenter.centeredObject;
		Debug.Log(currentCenter.centeredObject);
	}
	
	void Update () {
		currentCenterGo = currentCenter.centeredObject;
		// previousCenterGo starts null, so the first non-null centered object also logs.
		if(currentCenterGo != previousCenterGo)
		{
			Debug.Log("slide");
			previousCenterGo = currentCenterGo;
		}


	
	}

}
