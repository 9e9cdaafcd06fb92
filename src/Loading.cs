using UnityEngine;

/// <summary>
/// Loads a scene whose FakeLoading screen counts progress up to 100.
/// </summary>
public class Loading {
	
	public static int progress = 0;
	public static bool hasGet100 = false;
	public static bool showTrack = false;
	
	public static void loadLevel(string levelName){
		progress = 0;
		hasGet100 = false;
		showTrack = levelName == "Racing";
		Application.LoadLevel(levelName);
	}
}
