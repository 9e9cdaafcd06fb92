/*
 * Builds the 40 level records once when the class is first used. Tracks repeat every 9 levels,
 * race types every 3, and reward money rises by 100 per level.
 */
using UnityEngine;

/// <summary>
/// The 40 career levels. raceType follows PlayMethod: 1 Normal, 2 KnockOut, 3 TimeTrail.
/// </summary>
public class LevelData {
	
	public static LevelStruct[] levels = createLevels();
	
	static LevelStruct[] createLevels(){
		LevelStruct[] result = new LevelStruct[40];
		for(int i = 0; i < result.Length; i++){
			result[i].levelID = i + 1;
			result[i].trackID = i % 9;
			result[i].raceType = i % 3 + 1;
			// Integer division gives difficulty 1 for levels 1 to 14, 2 for levels 15 to 27 and 3
			// for levels 28 to 40, so knockout time is 35, 30 or 25.
			result[i].difficulty = 1 + i * 3 / result.Length;
			result[i].lapsInNormal = i < 9 ? 1 : 2;
			result[i].timePerKnockOut = 40 - result[i].difficulty * 5;
			result[i].lapsInTimeTrail = i < 18 ? 1 : 2;
			result[i].rewardMoney = 500 + i * 100;
		}
		return result;
	}
}
