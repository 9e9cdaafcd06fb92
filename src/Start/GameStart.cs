using System;
using UnityEngine;

/// <summary>
/// The start: builds what each scene holds and the prefabs loaded by path, in place of the
/// editor's scenes and prefabs. Engine or NGUI references left null get blank children.
/// </summary>
public static class GameStart {
	
	/// <summary>
	/// Prefabs that hold nothing but the component their path names.
	/// </summary>
	static string[] plainUI = {
		"UICreatePlayer", "UIExit", "UISetting", "UIPopWindow", "UIVRHintWindow", "UIVRPopWindow",
		"UIDailyBonus", "UISale", "UIPublic", "UIQuickStart", "UICareerMode", "UIGold", "UIMoney", "UIAchievement"
	};
	
	public static void register(){
		Engine.scenes["MainMenu"] = mainMenu;
		foreach(string name in plainUI){
			string componentName = name;
			Engine.prefabs["UI/" + name] = () => new GameObject(componentName, Type.GetType(componentName));
		}
		Engine.prefabs["UI/UISelecteMoto"] = () => new GameObject("UISelecteMoto", typeof(UISelectMoto));
		Engine.prefabs["UI/UIHomePage"] = () => new GameObject("UIHomePage", typeof(UIHomePage), typeof(Animation));
		Engine.prefabs["UI/UIHintConnection"] = () => new GameObject("UIHintConnection", typeof(UILabel), typeof(TweenPosition));
	}
	
	static GameObject child(GameObject parent, string name, params Type[] components){
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}
	
	/// <summary>
	/// The shell's Platform object, the sound sources in AudioType order, and the tutorial.
	/// </summary>
	static void common(){
		new GameObject("Platform", typeof(Platform));
		AudioController audio = new GameObject("AudioController", typeof(AudioController)).GetComponent<AudioController>();
		for(AudioType type = AudioType.Menu; type < AudioType.Null_End; type++){
			audio.audioSources[(int)type] = child(audio.gameObject, type.ToString(), typeof(AudioSource)).GetComponent<AudioSource>();
			audio.audioSources[(int)type].loop = AudioController.isMusicList[(int)type];
		}
		TurtorialManager turtorial = new GameObject("TurtorialManager", typeof(TurtorialManager)).GetComponent<TurtorialManager>();
		turtorial.ojHighLight = child(turtorial.gameObject, "ojHighLight", typeof(UISprite), typeof(Animation)).GetComponent<UISprite>();
		new GameObject("PlayAnimationWhenPause", typeof(PlayAnimationWhenPause));
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
	}
	
	static GameObject uiRoot(params Type[] components){
		GameObject root = new GameObject("UI Root", components);
		root.AddComponent<UIRoot>();
		child(root, "Camera", typeof(Camera), typeof(UICamera)).GetComponent<Camera>().orthographic = true;
		child(root, "FakeLoading", typeof(FakeLoading));
		return root;
	}
	
	static void mainMenu(){
		common();
		new GameObject("Timer", typeof(Timer));
		new GameObject("MotoShowManager", typeof(MotoShowManager));
		MotoShowPlatform platform = child(new GameObject("garage"), "motoShowPlatform", typeof(MotoShowPlatform)).GetComponent<MotoShowPlatform>();
		platform.speedKWithTouch = 5f;
		platform.speedReduceSpeed = 2f;
		GameObject root = uiRoot(typeof(UIControlInMainMenu), typeof(MainMenuGameControl));
		MainMenuGameControl control = root.GetComponent<MainMenuGameControl>();
		control.thisRoot = root.GetComponent<UIRoot>();
		control.garage.motoShowPlatform = platform.transform;
	}
}
