using UnityEngine;

/// <summary>
/// Asks the player, on the race-complete screen, to rate the game. Both buttons re-enable
/// UIComplete and destroy the prompt; Yes first calls Platform.rating.
/// </summary>
public class UIRate:MonoBehaviour {
	// ---------UIComponents--------
	public UIButton btYes;
	public UIButton btNo;
	
	// -----------------------------
	public static UIRate instance;
	
	void Awake() {
		instance=this;
		UIEventListener.Get(btYes.gameObject).onClick=gotoRate;
		UIEventListener.Get(btNo.gameObject).onClick=noRate;
	}
	
	void gotoRate(GameObject obj) {
		Platform.rating();
		onButtonClick();
	}
	
	void noRate(GameObject obj) {
		onButtonClick();
	}
	
	void onButtonClick() {
		AudioController.instance.play(AudioType.Button_Press);
		UIComplete.instance.enableControl();
		hide();
	}
	
	void OnDestroy() {
		instance=null;
	}
	
	/// <summary>
	/// hasRate is set and saved as soon as the prompt appears, so it counts as shown even if the
	/// player chooses No.
	/// </summary>
	public void show() {
		transform.parent=UIControlInPlay.instance.transform;
		normaliseScale();
		GameData.hasRate=true;
		GameData.setHasRate(true);
		GameData.saveData();
	}
	
	public void hide() {
		Destroy(gameObject);
	}
	
	void normaliseScale() {
		Transform[] transforms=transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<transforms.Length;i++) {
			transforms[i].localScale=Vector3.one;
		}
	}
}
