/*
 * Cycles a ring of road segments. Each setRoad call, which fires when the rider hits a RoadEnd
 * trigger, moves the current segment ahead by roadLength * visionRoadNum and advances the index
 * with wraparound. With 50 and 4, that is 200 units. Start records the original positions for
 * reset.
 */
using UnityEngine;

public class VRRoadManager : MonoBehaviour
{
	[HideInInspector]
	public int currentIndex;
	public Transform[] road;
	private Vector3[] originPos;
	public float roadLength = 50;
	public int visionRoadNum = 4;
	public static VRRoadManager instance;
	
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
		originPos = new Vector3[road.Length];
		for(int i = 0; i < originPos.Length; i++)
		{
			originPos[i] = road[i].position;
		}
	}

	public void setRoad()
	{
		if(currentIndex < road.Length)
		{
			road[currentIndex].position += Vector3.forward * roadLength * visionRoadNum;
			currentIndex++;
			if(currentIndex >= road.Length)
				currentIndex = 0;
		}
	}
	
	/// <summary>
	/// This keeps segments aligned with the rider when the world is shifted back by maxPosz.
	/// </summary>
	public void setOriginPos(float deltaPosz)
	{
		for(int i = 0; i < road.Length; i++)
		{
			road[i].position -= Vector3.forward * deltaPosz;
		}
	}

	public void reset()
	{
		for(int i = 0; i < originPos.Length; i++)
		{
			road[i].position = originPos[i];
		}
		currentIndex = 0;
	}
}
