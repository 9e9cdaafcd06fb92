using UnityEngine;

/// <summary>
/// Game state shared by the scenes for the length of one run.
/// </summary>
public class GlobalData {
	
	public static GameState gameState = GameState.Init;
	public static GameState previousState = GameState.NULL;
	public static RaceType currentRaceType = RaceType.Normal;
	public static PlayMethod currentPlayMethod = PlayMethod.Normal;
	public static LevelStruct currentLevel = LevelData.levels[0];
	public static int currentTrackID = 0;
	public static int currentPlayerMotoID = 0;
	public static int currentColorIndex = 0;
	public static int laps = 1;
	public static bool unlockNextLevelSuccess = false;
	public static bool canPressVideoReward = false;
	
	/// <summary>
	/// Decided from what TestDeveices shows: memory in megabytes and the shader level.
	/// </summary>
	public static bool isGoodDevice = SystemInfo.systemMemorySize >= 1024 && SystemInfo.graphicsShaderLevel >= 30;
	
	/// <summary>
	/// The saved choice is GameData's; this is the same value.
	/// </summary>
	public static bool isGravityControl {
		get { return GameData.isGravityControl; }
		set { GameData.isGravityControl = value; }
	}
	
	/// <summary>
	/// Index into motoColor for each of the 10 bikes.
	/// </summary>
	public static int[] motoDefaultColorIndex = {0, 1, 2, 0, 1, 2, 0, 1, 2, 0};
	
	public static Color[] motoColor = {
		new Color(0.8f, 0.1f, 0.1f, 1),
		new Color(0.1f, 0.3f, 0.8f, 1),
		new Color(0.1f, 0.7f, 0.2f, 1),
		new Color(0.95f, 0.75f, 0.1f, 1),
		new Color(0.15f, 0.15f, 0.15f, 1)
	};
	
	/// <summary>
	/// For ranks 1 to 6.
	/// </summary>
	public static string[] rankString = {"1st", "2nd", "3rd", "4th", "5th", "6th"};
	public static float[] rewardRatioWithRank = {1f, 0.7f, 0.5f, 0.3f, 0.2f, 0.1f};
}
