/*
 * Reads AI waypoint text files from Resources/AIWayPoints. The first line holds the point count,
 * and each following line holds comma-separated x, y, z values with an optional fourth max-speed
 * field. Every public read reloads the text through getWayPointsCount into the static originData,
 * which releaseOriginData clears.
 */
using System;
using UnityEngine;

public class AIWayPointReader : MonoBehaviour {

	static Vector3[] wayPoints;
	
	static string originData;

	public static float[] getMaxSpeed (string fileName)
	{
		int count = AIWayPointReader.getWayPointsCount (fileName);
		
		float[] maxSpeed = new float[count];
		
		string[] lines = Util.split_data (AIWayPointReader.originData);
		
		for (int i = 0; i < count; i++) {			
			string[] point = lines [i + 1].Split (new char[] {','});
			// Lines with fewer than four fields leave that point's speed at 0.
			if (point.Length >= 4) {
				maxSpeed [i] = float.Parse (point [3]);
			}
		}
		
		return maxSpeed;
		
	}

	public static Vector3[] getWayPoints (string fileName)
	{
		int count = AIWayPointReader.getWayPointsCount (fileName);
		
		// The static array is replaced on every call, so earlier callers keep their own copy.
		AIWayPointReader.wayPoints = new Vector3[count];
		
		string[] lines = Util.split_data (AIWayPointReader.originData);
		
		for (int i = 0; i < count; i++) {
			string pos_x = lines [i + 1].Split (new char[] {','}) [0];
			string pos_y = lines [i + 1].Split (new char[] {','}) [1];
			string pos_z = lines [i + 1].Split (new char[] {','}) [2];
			
			AIWayPointReader.wayPoints [i] = new Vector3 (float.Parse (pos_x), float.Parse (pos_y), float.Parse (pos_z));
		}
		
		return AIWayPointReader.wayPoints;

	}

	public static int getWayPointsCount (string fileName)
	{
		AIWayPointReader.getOriginData (fileName);

		string[] lines = Util.split_data (AIWayPointReader.originData);
		// int.Parse throws if the first line is not an integer.
		return int.Parse (lines [0]);
	}

	private static void getOriginData (string fileName)
	{
		TextAsset ta = Resources.Load ("AIWayPoints/"+fileName) as TextAsset;
		
		AIWayPointReader.originData = ta.text;
		
		// The text string stays in originData after the asset is unloaded.
		Resources.UnloadAsset (ta);
	}

	public static void releaseOriginData ()
	{
		AIWayPointReader.originData = null;
	}

	public static float getRoadLength (string fileName)
	{
		AIWayPointReader.wayPoints = AIWayPointReader.getWayPoints(fileName);

		float distance = 0.0f;

		for (int i = 0; i < AIWayPointReader.wayPoints.Length; i++)
		{
			// Wrapping to 0 closes the loop. With three points, the sum is 0→1, 1→2 and 2→0.
			int next = i+1;
			if (next >= AIWayPointReader.wayPoints.Length)
			{
				next = 0;
			}

			distance += Vector3.Distance(AIWayPointReader.wayPoints[i], AIWayPointReader.wayPoints[next]);
		}

		return distance;
	}
}
