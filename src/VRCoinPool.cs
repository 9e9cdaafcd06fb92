/*
 * Keeps a fixed set of coin transforms from coinList, split between useableList (inactive) and
 * usingList (placed). setCoin activates the first free coin at the given position and moves it to
 * usingList. Update sends a coin back once the rider's z is more than coinLenth past it.
 */
using UnityEngine;
using System.Collections.Generic;

public class VRCoinPool : MonoBehaviour
{
	public static VRCoinPool instance;
	public List<Transform> coinList = new List<Transform>();
	[HideInInspector]
	public List<Transform> usingList = new List<Transform>();
	[HideInInspector]
	public List<Transform> useableList = new List<Transform>();
	
	public float coinLenth = 30;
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
		recycleAllCoin();
	}

	void Update ()
	{
		for(int i = 0; i < usingList.Count;i++)
		{
			if(VRCameraController.instance.transform.position.z > usingList[i].position.z + coinLenth)
			{
				recycleCoin(usingList[i]);
			}
		}
	}

	public void setCoin(Vector3 pos)
	{
		// When every coin is in use, the request is dropped.
		if(useableList.Count < 1)
		{
			return;
		}
		useableList[0].gameObject.SetActiveRecursively(true);
		useableList[0].localPosition = pos;
		usingList.Add(useableList[0]);
		useableList.RemoveAt(0);
	}

	public void recycleCoin(Transform coin)
	{
		coin.gameObject.SetActiveRecursively(false);
		useableList.Add(coin);
		usingList.Remove(coin);
	}

	public void recycleAllCoin()
	{
		usingList.Clear();
		useableList.Clear();
		// This rebuilds both lists from coinList, leaving every coin inactive and free.
		for(int i = 0; i < coinList.Count;i++)
		{
			coinList[i].gameObject.SetActiveRecursively(false);
			useableList.Add(coinList[i]);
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
		recycleAllCoin();		
	}
}
