using UnityEngine;

public struct AiInfo //构建结构体
{
	public string name;
	public string country;
	public int countryID;
}
public enum AudioType
{
	/// <summary>
	/// Null_Start and Null_End bound the real sounds, so a loop from Null_Start + 1 to Null_End - 1
	/// visits each one.
	/// </summary>
	Null_Start = -1,
	Menu,
	Button_Press,
	Coin,
	Collider,
	CountDown321,
	CountDownGo,
	Money,
	Shatu,
	Shuaidao,
	BackGroundMusicInPlay,
	Null_End
}

public enum CurrentRoad
{
	Right,
	Mid,
	Left
}
public enum FeatureViewPosType
{
	MIDDLE = 0,
	LEFT,
	RIGHT,
	MIDDLE_LONG	// big and length view
}

/// <summary>
/// NULL and END mark the ends of the list rather than real screens.
/// </summary>
public enum GameState
{
	NULL = 0,
	Init,
	HomePage,
	CareerUI,
	QuickStart,
	SelectMoto,
	Play,
	Pause,
	Complete,
	END
}

public enum ItermType
{
	NULL = 0,
	FullEnergy,		//instantly fill full energy
	Oil,			//add speed
	Autolanding,	//automatic landing on the ramp
	UnlimitedEnergy,//unlimited energy
}

public struct LevelStruct //构建结构体
{
	public int levelID;
	public int difficulty;
	public int trackID;
	public int raceType;
	public int lapsInNormal;
	public int timePerKnockOut;
	public int lapsInTimeTrail;
	public int rewardMoney;
}//设计的简易关卡类
public enum NotificationType
{
	NULL = 0,
	DailyReward,
	HintLogin,
	END
}
public enum PlayMethod
{
	NULL = 0,
	Normal,
	KnockOut,
	TimeTrail
}

/// <summary>
/// The numbering differs from PlayMethod, so a race type and a play method cannot be cast into each
/// other.
/// </summary>
public enum RaceType
{
	QuickRace,
	Normal
} //基础类型
public enum RotateAxis
{
	x,
	y,
	z
}
public enum TurtorialType
{
	/// <summary>
	/// Null and Null_End bound the real tutorial steps, which start at zero.
	/// </summary>
	Null = -1,
	StartCareer = 0,
	FirstCity,
	HintStart,
	HintAddSpeed,
	HintUpgrade,
	HintNextMoto,
	HintBuySecondMoto,
	HintBrake,
	Null_End
}
public enum WheelDriver
{
	Front,	//accelerate for front wheels
	Back,	//accelerate for back wheels
	All		//accelerate for all four wheels
}
