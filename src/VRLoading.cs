using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen: loadLevel saves the target name and opens this scene, and Start then loads the
/// target asynchronously while a circle spins.
/// </summary>
public class VRLoading : MonoBehaviour {
	
	static string nextLevelName;
	AsyncOperation asyncOp;
	public static int progress;
	public Transform circleSprite;
	public float rotateSpeed;
	
	public GameObject description;
	public GameObject vrCamera;
	
	static readonly string LoadingLevelName = "VRLoading";
	// Use this for initialization
	void Start () {
		// Unused assets are freed and the collector run before the next level loads, so the
		// previous scene's memory is released first.
		Platform.hideFeatureView();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		StartCoroutine(loadScene());
		// nextLevelName is only set by loadLevel; entering this scene without calling it leaves
		// the name null.
		if (nextLevelName.CompareTo("MainMenu") == 0) {
			description.SetActiveRecursively(false);
			vrCamera.SetActiveRecursively(false);
		}
	}
	
	//Used to load loading scene
	public static void loadLevel(string nextLevel)
	{
		nextLevelName = nextLevel;
		Application.LoadLevel(LoadingLevelName);
	}
	
	IEnumerator loadScene()
	{
		// The Application loads the Scene in the background at the same time as the current Scene.
		asyncOp = Application.LoadLevelAsync(nextLevelName);
		yield return asyncOp;
	}
	
	// Update is called once per frame
	void Update () {
		// progress is published as a whole percent, 0-100; an operation progress of 0.9 becomes
		// 90.
		progress = (int)(asyncOp.progress * 100);
		// rotate circle sprite
		circleSprite.localEulerAngles = new Vector3(0,0,circleSprite.localEulerAngles.z - (rotateSpeed * Time.deltaTime));
	}
}
