using UnityEngine;

public struct MotoInfo
{
	public string name;
}

/// <summary>
/// The 10 bikes and their figures for upgrade levels 1 to 6.
/// </summary>
public class MotoData {
	
	public const int maxLevel = 6;
	
	public static MotoInfo[] allMoto = {
		new MotoInfo{name = "moto1"}, new MotoInfo{name = "moto2"}, new MotoInfo{name = "moto3"}, new MotoInfo{name = "moto4"},
		new MotoInfo{name = "moto5"}, new MotoInfo{name = "moto6"}, new MotoInfo{name = "moto7"}, new MotoInfo{name = "moto8"},
		new MotoInfo{name = "moto9"}, new MotoInfo{name = "moto10"}
	};
	
	/// <summary>
	/// Per attribute: the first bike at level 1, what each next bike adds, and what the five
	/// upgrades add in all. Attributes: 0 top speed (km/h), 1 time from 0 to 100 km/h (s),
	/// 2 motor torque, 3 braking distance (m), 4 brake torque.
	/// </summary>
	static float[] baseValue = {150f, 5.5f, 300f, 48f, 600f};
	static float[] stepPerMoto = {12f, -0.3f, 40f, -2.5f, 60f};
	static float[] upgradeGain = {30f, -1.0f, 150f, -10f, 250f};
	
	public static float getCurrentMotoValue(int motoID, int attribute, int level){
		level = Mathf.Clamp(level, 1, maxLevel);
		return getBaseValue(motoID, attribute) + upgradeGain[attribute] * (level - 1) / (maxLevel - 1);
	}
	
	public static float getBaseValue(int motoID, int attribute){
		return baseValue[attribute] + stepPerMoto[attribute] * motoID;
	}
	
	public static float getMaxValue(int motoID, int attribute){
		return getCurrentMotoValue(motoID, attribute, maxLevel);
	}
	
	/// <summary>
	/// Money for reaching the given level.
	/// </summary>
	public static int getUpGradePrice(int motoID, int level){
		return (motoID + 1) * (level - 1) * 500;
	}
	
	/// <summary>
	/// Seconds of waiting for reaching the given level.
	/// </summary>
	public static long getUpGradeTime(int motoID, int level){
		return (motoID + 1) * (level - 1) * 60L;
	}
}
