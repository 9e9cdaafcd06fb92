/*
 * Loads the achievement table from a text resource and parses it into the static achievementItems
 * array. init must run first: it copies the text into achievementData and frees the asset, and
 * getAchievementData then splits that string into rows.
 */
using UnityEngine;

public class AchievementData : MonoBehaviour {
	
	public const int achievementCount = 8;
	public static AchievementStruct[] achievementItems = new AchievementStruct[achievementCount];
	private static TextAsset achievementOriginData;
	private static string achievementData;
	
	public static void init(){
		achievementOriginData = (TextAsset)Resources.Load("gameData/achievementData");
		achievementData = achievementOriginData.text;
		Resources.UnloadAsset(achievementOriginData);
		achievementOriginData = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static void getAchievementData(){
		// Row 0 of the split data is skipped, so achievement i reads row i + 1 and gets id i + 1.
		// Its comma columns are 1 num, 2 target values, 3 content and 4 rewards.
		string[] allData = Util.split_data(achievementData);
		for(int i =0;i < achievementCount;i++){

			string tempData = allData[i + 1];

			achievementItems[i].id = i + 1;
			string tempNum = tempData.Split(new char[]{','})[1];
			achievementItems[i].num = int.Parse(tempNum);
		
			string tempAchieveValue = tempData.Split(new char[]{','})[2];
			string tempReward = tempData.Split(new char[]{','})[4];
		
			// When num is above 1, columns 2 and 4 hold dash-separated lists read in parallel;
			// "10-20-30" and "5-10-15" give achieveValue [10,20,30] and reward [5,10,15].
			if(achievementItems[i].num > 1){
			
				string[] temp_achieveValue = tempAchieveValue.Split(new char[]{'-'});
				string[] temp_reward = tempReward.Split(new char[]{'-'});
				achievementItems[i].reward = new int[temp_reward.Length];
				achievementItems[i].achieveValue = new int[temp_achieveValue.Length];
				for(int t = 0;t < temp_achieveValue.Length;t ++){
					achievementItems[i].achieveValue[t] = int.Parse(temp_achieveValue[t]);
					achievementItems[i].reward[t] = int.Parse(temp_reward[t]);
				}
			}else{
				achievementItems[i].achieveValue = new int[1];
				achievementItems[i].achieveValue[0] = int.Parse(tempAchieveValue);
				achievementItems[i].reward = new int[1];
				achievementItems[i].reward[0] = int.Parse(tempReward);
			}

			achievementItems[i].content = tempData.Split(new char[]{','})[3];
		}
	}

}
