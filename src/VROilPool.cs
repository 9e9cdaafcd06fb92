/*
 * Keeps a fixed set of oil pickups from oilList, split between useableList (inactive) and
 * usingList (placed). setOil activates the first free pickup and moves it to usingList. Update
 * recycles a pickup once the rider is more than 1 unit past it. When no pickup is free, setOil
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class VROilPool : MonoBehaviour
{
	public static VROilPool instance;
	public List<Transform> oilList = new List<Transform>();
	[HideInInspector]
	public List<Transform> usingList = new List<Transform>();
	[HideInInspector]
	public List<Transform> useableList = new List<Transform>();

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
		recycleAllOil();
	}
	
	void Update ()
	{
		for(int i = 0; i < usingList.Count;i++)
		{
			if(VRCameraController.instance.transform.position.z > usingList[i].position.z + 1)
			{
				recycleOil(usingList[i]);
			}
		}
	}
	
	public void setOil(Vector3 pos)
	{
		if(useableList.Count < 1)
		{
			return;
		}
		useableList[0].gameObject.SetActiveRecursively(true);
		useableList[0].localPosition = pos;
		usingList.Add(useableList[0]);
		useableList.RemoveAt(0);
	}
	
	public void recycleOil(Transform oil)
	{
		oil.gameObject.SetActiveRecursively(false);
		useableList.Add(oil);
		usingList.Remove(oil);
	}
	
	public void recycleAllOil()
	{
		usingList.Clear();
		useableList.Clear();
		// This rebuilds both lists from oilList, with every pickup inactive and free.
		for(int i = 0; i < oilList.Count;i++)
		{
			oilList[i].gameObject.SetActiveRecursively(false);
			useableList.Add(oilList[i]);
		}
	}
	
	public void setOriginPos(float deltaPosz)
	{
		for(int i = 0; i < usingList.Count; i++)
		{
			usingList[i].position -= Vector3.forward * deltaPosz;
		}
	}
	
	public void reset()
	{
		recycleAllOil();		
	}
}
