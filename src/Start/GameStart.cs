/*
 * Registers the MainMenu scene builder and the UI and show-bike prefab builders with Engine, and
 * has the Racing and VR starters register theirs. After that, Application.LoadLevel and loads by
 * path build their objects in code. Each builder creates a GameObject with the needed components
 * and fills in the references that those components use. mainMenu, like RacingStart.racing, begins
 * with common, which makes the shared Platform, audio sources, tutorial and main camera, and with
 * uiRoot, which makes the scaled NGUI root and its camera.
 */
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
		"UIDailyBonus", "UISale", "UIPublic", "UIAchievement"
	};
	
	public static void register(){
		Engine.scenes["MainMenu"] = mainMenu;
		RacingStart.register();
		VRStart.register();
		foreach(string name in plainUI){
			// Each lambda captures its own copy of the name. The component type is looked up from
			// that same string, so each prefab's object and its one component share the last part
			// of the path.
			string componentName = name;
			Engine.prefabs["UI/" + name] = () => new GameObject(componentName, Type.GetType(componentName));
		}
		Engine.prefabs["UI/UISelecteMoto"] = selectMoto;
		Engine.prefabs["UI/UICareerMode"] = careerMode;
		Engine.prefabs["UI/UIQuickStart"] = quickStart;
		Engine.prefabs["UI/UIGold"] = gold;
		Engine.prefabs["UI/UIMoney"] = money;
		for(int i = 0; i < MotoShowManager.motoShowName.Length; i++){
			// Every show bike uses the same builder, so all of them have the same parts.
			Engine.prefabs["motoForShow/" + MotoShowManager.motoShowName[i]] = motoForShow;
		}
		Engine.prefabs["UI/UIHomePage"] = homePage;
		Engine.prefabs["UI/UIHintConnection"] = () => {
			GameObject hint = new GameObject("UIHintConnection", typeof(UILabel), typeof(TweenPosition));
			hint.GetComponent<UILabel>().text = "No network connection";
			return hint;
		};
	}
	
	static GameObject child(GameObject parent, string name, params Type[] components){
		GameObject go = new GameObject(name, components);
		// SetParent with false keeps the new object's local values, so a child starts at its
		// parent's origin.
		go.transform.SetParent(parent.transform, false);
		return go;
	}
	
	static GameObject[] buttons(GameObject parent, string name, int count){
		GameObject[] result = new GameObject[count];
		for(int i = 0; i < count; i++){
			// Buttons are numbered from zero, for example btTrack0, btTrack1 and so on.
			result[i] = child(parent, name + i, typeof(UIButton));
		}
		return result;
	}
	
	static GameObject homePage(){
		UIHomePage home = new GameObject("UIHomePage", typeof(UIHomePage), typeof(Animation)).GetComponent<UIHomePage>();
		home.moreGameGlare = child(home.gameObject, "moreGameGlare", typeof(UISprite), typeof(Animation));
		return home.gameObject;
	}
	
	static GameObject careerMode(){
		UICareerMode career = new GameObject("UICareerMode", typeof(UICareerMode)).GetComponent<UICareerMode>();
		career.grid = child(career.gameObject, "grid", typeof(UIWidget), typeof(UICenterOnChild)).transform;
		UILevelItem item = new GameObject("levelItem", typeof(UILevelItem)).GetComponent<UILevelItem>();
		item.unlockUp = child(item.gameObject, "unlockUp", typeof(UISprite), typeof(Animation)).GetComponent<UISprite>();
		item.unlockDown = child(item.gameObject, "unlockDown", typeof(UISprite), typeof(Animation)).GetComponent<UISprite>();
		item.rankObj = child(item.gameObject, "rankObj");
		item.rankNum = child(item.rankObj, "rankNum", typeof(UILabel)).GetComponent<UILabel>();
		item.cup = child(item.rankObj, "cup", typeof(UITexture)).GetComponent<UITexture>();
		// The level item is not parented to anything; it is only kept in career.itemPrefab.
		career.itemPrefab = item.gameObject;
		return career.gameObject;
	}
	
	static GameObject quickStart(){
		UIQuickStart quick = new GameObject("UIQuickStart", typeof(UIQuickStart)).GetComponent<UIQuickStart>();
		// One track button is made for each entry in TrackData.trackName.
		quick.btTrack = buttons(quick.gameObject, "btTrack", TrackData.trackName.Length);
		return quick.gameObject;
	}
	
	/// <summary>
	/// The shops' packs are the billing products': gold first, then money.
	/// </summary>
	static GameObject gold(){
		UIGold shop = new GameObject("UIGold", typeof(UIGold)).GetComponent<UIGold>();
		shop.btBuyGold = buttons(shop.gameObject, "btBuyGold", 6);
		// Entries 0 to 5 of COINS_ADD go to the gold shop and entries 6 to 11 to the money shop.
		// Each target array must already hold at least six values, or Array.Copy throws.
		Array.Copy(Platform.COINS_ADD, 0, shop.goldValue, 0, 6);
		return shop.gameObject;
	}
	
	static GameObject money(){
		UIMoney shop = new GameObject("UIMoney", typeof(UIMoney)).GetComponent<UIMoney>();
		shop.btBuyMoney = buttons(shop.gameObject, "btBuyMoney", 6);
		Array.Copy(Platform.COINS_ADD, 6, shop.moneyValue, 0, 6);
		return shop.gameObject;
	}
	
	static GameObject selectMoto(){
		UISelectMoto select = new GameObject("UISelecteMoto", typeof(UISelectMoto)).GetComponent<UISelectMoto>();
		select.unlock1 = child(select.gameObject, "unlock1", typeof(UISprite), typeof(Animation));
		select.unlock2 = child(select.gameObject, "unlock2", typeof(UISprite), typeof(Animation));
		select.highLightMoveSpeed = 3f;
		return select.gameObject;
	}
	
	/// <summary>
	/// A garage bike: body, handlebar glass and wheels.
	/// </summary>
	static GameObject motoForShow(){
		MotoShowPart moto = new GameObject("motoShow", typeof(MotoShowPart)).GetComponent<MotoShowPart>();
		moto.rendersObj = new GameObject[]{child(moto.gameObject, "body", typeof(MeshRenderer))};
		moto.boli = child(moto.gameObject, "boli", typeof(MeshRenderer));
		moto.wheels = new GameObject[]{child(moto.gameObject, "wheelFront", typeof(MeshRenderer)), child(moto.gameObject, "wheelBack", typeof(MeshRenderer))};
		return moto.gameObject;
	}
	
	/// <summary>
	/// The shell's Platform object, the sound sources in AudioType order, and the tutorial.
	/// </summary>
	public static GameObject common(){
		new GameObject("Platform", typeof(Platform));
		AudioController audio = new GameObject("AudioController", typeof(AudioController)).GetComponent<AudioController>();
		// One source is made for each AudioType from Menu up to Null_End, stored at the index of
		// its enum value. Whether it loops is taken from isMusicList at the same index.
		for(AudioType type = AudioType.Menu; type < AudioType.Null_End; type++){
			audio.audioSources[(int)type] = child(audio.gameObject, type.ToString(), typeof(AudioSource)).GetComponent<AudioSource>();
			audio.audioSources[(int)type].loop = AudioController.isMusicList[(int)type];
		}
		TurtorialManager turtorial = new GameObject("TurtorialManager", typeof(TurtorialManager)).GetComponent<TurtorialManager>();
		turtorial.ojHighLight = child(turtorial.gameObject, "ojHighLight", typeof(UISprite), typeof(Animation)).GetComponent<UISprite>();
		new GameObject("PlayAnimationWhenPause", typeof(PlayAnimationWhenPause));
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		// The MainMenu tag lets Camera.main find this camera. The Racing scene adds its follow
		// components to the object returned here.
		camera.tag = "MainCamera";
		return camera;
	}
	
	public static GameObject uiRoot(params Type[] components){
		GameObject root = new GameObject("UI Root", components);
		root.AddComponent<UIRoot>();
		// As NGUI's root scales it, one unit of the UI is one pixel of the 480 pixel high screen.
		root.transform.localScale = Vector3.one * (2f / 480f);
		Camera camera = child(root, "Camera", typeof(Camera), typeof(UICamera), typeof(UICameraAdjust)).GetComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size of 1 shows two world units of height, which at the root's scale is
		// 480 UI units.
		camera.orthographicSize = 1f;
		camera.transform.localPosition = new Vector3(0, 0, -100f);
		return root;
	}
	
	static void mainMenu(){
		common();
		new GameObject("Timer", typeof(Timer));
		new GameObject("MotoShowManager", typeof(MotoShowManager));
		MotoShowPlatform platform = child(new GameObject("garage"), "motoShowPlatform", typeof(MotoShowPlatform)).GetComponent<MotoShowPlatform>();
		platform.speedKWithTouch = 5f;
		platform.speedReduceSpeed = 2f;
		PlayerControlInMenu rider = child(platform.gameObject, "player", typeof(PlayerControlInMenu)).GetComponent<PlayerControlInMenu>();
		rider.playerBody = child(rider.gameObject, "playerBody", typeof(SkinnedMeshRenderer), typeof(PlayerMaterialInMenu));
		rider.materialCtrl = rider.playerBody.GetComponent<PlayerMaterialInMenu>();
		// Both controllers sit on the root, so the scene's two menu singletons come from one
		// object.
		GameObject root = uiRoot(typeof(UIControlInMainMenu), typeof(MainMenuGameControl));
		child(root, "FakeLoading", typeof(FakeLoading));
		MainMenuGameControl control = root.GetComponent<MainMenuGameControl>();
		control.thisRoot = root.GetComponent<UIRoot>();
		// The menu controller reaches the show platform built above through this field.
		control.garage.motoShowPlatform = platform.transform;
	}
}
