/*
 * Runs one-time guided hints on the UI: a page callback names a hint, and if GameData shows it not
 * yet passed, the page's controls are disabled, a background object is shown, the target button's
 * widgets are raised in depth and a highlight sprite is placed on it. onButtonClick later ends the
 * hint, saving it as passed, restoring the button's depth, hiding the overlay and re-enabling the
 * page. currentTurtorial and currentBt hold one hint at a time between enter and exit. The two
 * in-race hints also set Time.timeScale to 0 and play their animation through
 * PlayAnimationWhenPause.
 */
using UnityEngine;
using System.Collections;

public class TurtorialManager : MonoBehaviour {

	/// <summary>
	/// Number of hint types; sizes highLightPosOffsetToBt and highLightSize, which are indexed by
	/// (int)currentTurtorial.
	/// </summary>
	public const int TurtorialCount = 8;
	/// <summary>
	/// Public static handle to the live manager, set in Awake and cleared in OnDestroy.
	/// </summary>
	public static TurtorialManager instance;
	public UISprite ojHighLight;
	public GameObject background;
	public GameObject txtTouchToContinue;
	private static string highLightShareAnim = "highLightShare";
	
	[HideInInspector]
	public TurtorialType currentTurtorial = TurtorialType.Null;
	/// <summary>
	/// Button lifted by sethighLight2Button for the current hint, kept so onTurtorialExit can hand
	/// it to setBtNormal.
	/// </summary>
	private UIButton currentBt;
	private bool hasTouch;
	[HideInInspector]
	public bool isInTurtorial;
	
	public Vector3 descriptionUpPos;
	public Vector3 descriptionMiddlePos;
	public Vector3 descriptionDownPos;
	public Vector3 descriptionRightPos;
	public Vector3 descriptionLeftPos;
	/// <summary>
	/// Per-hint offset from the button's position, multiplied by the UI root's scale before use.
	/// </summary>
	public Vector3[] highLightPosOffsetToBt = new Vector3[TurtorialCount];
	/// <summary>
	/// Per-hint highlight width and height, truncated to int when applied.
	/// </summary>
	public Vector2[] highLightSize = new Vector2[TurtorialCount];
	
	private void Awake() {
		instance = this;
		currentTurtorial = TurtorialType.Null;
	}
	private void OnDestroy() { instance = null; }
	
	#region btcallback
	public void onHintCareerMode() {
		startTurtorial(TurtorialType.StartCareer);
	}
	
	public void onHintFirstCity() {
		startTurtorial(TurtorialType.FirstCity);
	}
	
	public void onHintStart() {
		startTurtorial(TurtorialType.HintStart);
	}
	
	public void onHintAddSpeed() {
		startTurtorial(TurtorialType.HintAddSpeed);
	}
	
	public void onHintUpgrade() {
		startTurtorial(TurtorialType.HintUpgrade);
	}
	
	public void onHintNextMoto() {
		startTurtorial(TurtorialType.HintNextMoto);
	}
	
	public void onHintBuySecondMoto() {
		startTurtorial(TurtorialType.HintBuySecondMoto);
	}
	
	public void onHintBrake() {
		startTurtorial(TurtorialType.HintBrake);
	}
	
	public void onButtonClick() {
		endTurtorial();
	}
	#endregion
	
	/// <summary>
	/// Shows a hint only while GameData.hasPassTutorial is false at its index; onTurtorialExit sets
	/// it true and saves, so each hint appears once for a given saved progress.
	/// </summary>
	private void startTurtorial(TurtorialType type) {
		if (!GameData.hasPassTutorial[(int)type]) {
			onTurtorialEnter(type);
		}
	}
	
	/// <summary>
	/// Ends the hint after time seconds; WaitForSeconds counts scaled time, so the wait follows
	/// Time.timeScale.
	/// </summary>
	private IEnumerator delayEndTurtorial(float time) {
		yield return new WaitForSeconds(time);
		endTurtorial();
		hasTouch = false;
	}
	/// <summary>
	/// Guarded by isInTurtorial so a click with no active hint, or a second click, changes nothing.
	/// </summary>
	private void endTurtorial() {
		if (!isInTurtorial)
			return;
		
		onTurtorialExit(currentTurtorial);
		hasTouch = false;
	}
	private void onTurtorialEnter(TurtorialType type) {
		// State is set before the switch because sethighLight2Button reads currentTurtorial to
		// index its offset and size arrays.
		isInTurtorial = true;
		currentTurtorial = type;
		background.SetActiveRecursively(true);
		// Cleared first so a type that assigns no button leaves setBtNormal nothing to undo.
		currentBt = null;
		switch (type) {
		case TurtorialType.StartCareer:
			if (UIHomePage.instance != null) {
				UIHomePage.instance.disableControl();
			}
			currentBt = UIHomePage.instance.btCareer;
			sethighLight2Button(currentBt);
			// 显示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim);
			// The highlight was positioned and its animation started, but the sprite is then
			// hidden for this hint; the button's raised depth still sets it apart.
			ojHighLight.gameObject.SetActiveRecursively(false);
			break;
		case TurtorialType.FirstCity:
			if (UIPublic.instance != null) {
				UIPublic.instance.disableControl();
			}
			if (UICareerMode.instance != null) {
				UICareerMode.instance.disableControl();
			}
			currentBt = UICareerMode.instance.btSelectTrack[0];
			sethighLight2Button(currentBt);
			// 显示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim);
			ojHighLight.gameObject.SetActiveRecursively(false);
			break;
		case TurtorialType.HintStart:
			if (UIPublic.instance != null) {
				UIPublic.instance.disableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.disableControl();
			}
			// 显示游戏开始按钮箭头
			currentBt = UISelectMoto.instance.btStart;
			sethighLight2Button(currentBt);
			playAnimation(ojHighLight.animation, highLightShareAnim);
			break;
		case TurtorialType.HintAddSpeed:
			// Pauses the race; the matching exit case sets the scale back to 1, not to any earlier
			// value, and the highlight animation goes through the pause-aware player.
			Time.timeScale = 0;
			if (UIPlay.instance != null) {
				UIPlay.instance.disableControl();
			}
			currentBt = UIPlay.instance.btAddSpeed;
			sethighLight2Button(currentBt);
			// 显示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim, true);
			break;
		case TurtorialType.HintUpgrade:
			if (UIPublic.instance != null) {
				UIPublic.instance.disableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.disableControl();
			}
			// 显示提示箭头
			currentBt = UISelectMoto.instance.btUpgrade;
			sethighLight2Button(currentBt);
			// 显示提示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim);
			break;
		case TurtorialType.HintNextMoto:
			if (UIPublic.instance != null) {
				UIPublic.instance.disableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.disableControl();
			}
			// 显示提示按钮箭头
			currentBt = UISelectMoto.instance.btNext;
			sethighLight2Button(currentBt);
			// 显示提示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim);
			break;
		case TurtorialType.HintBuySecondMoto:
			if (UIPublic.instance != null) {
				UIPublic.instance.disableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.disableControl();
			}
			// 显示提示箭头
			currentBt = UISelectMoto.instance.btBuy;
			sethighLight2Button(currentBt);
			// 显示提示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim);
			break;
		case TurtorialType.HintBrake:
			Time.timeScale = 0;
			if (UIPlay.instance != null) {
				UIPlay.instance.disableControl();
			}
			currentBt = UIPlay.instance.btReduceSpeed;
			sethighLight2Button(currentBt);
			// 显示字幕
			playAnimation(ojHighLight.animation, highLightShareAnim, true);
			break;
		}
	}
	
	private void onTurtorialExit(TurtorialType type) {
		isInTurtorial = false;
		// The flag is written to the in-memory array and through setHasPassTutorial before
		// saveData, so the saved state includes this hint.
		GameData.hasPassTutorial[(int)type] = true;
		GameData.setHasPassTutorial((int)type, true);
		GameData.saveData();
		
		// Stops every clip on the highlight, then hides it, the background and the continue text.
		ojHighLight.animation.Stop();
		ojHighLight.gameObject.active = false;
		background.SetActiveRecursively(false);
		txtTouchToContinue.gameObject.active = false;
		// Takes back the +16 depth from sethighLight2Button; enter and exit must pair one to one
		// or the button's widgets drift in depth.
		setBtNormal(currentBt);
		
		switch (type) {
		case TurtorialType.StartCareer:
			if (UIHomePage.instance != null) {
				UIHomePage.instance.enableControl();
			}
			break;
		case TurtorialType.FirstCity:
			if (UIPublic.instance != null) {
				UIPublic.instance.enableControl();
			}
			if (UICareerMode.instance != null) {
				UICareerMode.instance.enableControl();
			}
			break;
		case TurtorialType.HintStart:
			if (UIPublic.instance != null) {
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.enableControl();
			}
			break;
		case TurtorialType.HintAddSpeed:
			Time.timeScale = 1f;
			if (UIPlay.instance != null) {
				UIPlay.instance.enableControl();
			}
			stopAnimation(ojHighLight.animation, highLightShareAnim, true);
			break;
		case TurtorialType.HintUpgrade:
			if (UIPublic.instance != null) {
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.enableControl();
			}
			break;
		case TurtorialType.HintNextMoto:
			if (UIPublic.instance != null) {
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.enableControl();
			}
			break;
		case TurtorialType.HintBuySecondMoto:
			if (UIPublic.instance != null) {
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null) {
				UISelectMoto.instance.enableControl();
			}
			break;
		case TurtorialType.HintBrake:
			Time.timeScale = 1f;
			if (UIPlay.instance != null) {
				UIPlay.instance.enableControl();
			}
			stopAnimation(ojHighLight.animation, highLightShareAnim, true);
			break;
		}
	}
	
	#region Private Methods
	
	/// <summary>
	/// The highlight offset is scaled by the UI root's x and y scale, taken from
	/// MainMenuGameControl if present, else GameController, else 1. For offset (40, -20) and root
	/// scale (0.002, 0.002) the sprite lands at the button position plus (0.08, -0.04, 0).
	/// </summary>
	private void sethighLight2Button(UIButton bt) {
		if (bt == null) {
			return;
		}
		Vector2 screenScale = Vector2.one;
		if (MainMenuGameControl.instance != null) {
			screenScale = new Vector2(MainMenuGameControl.instance.thisRoot.transform.localScale.x, MainMenuGameControl.instance.thisRoot.transform.localScale.y);
		} else if (GameController.instance != null) {
			screenScale = new Vector2(GameController.instance.thisRoot.transform.localScale.x, GameController.instance.thisRoot.transform.localScale.y);
		}
		// Sets only the target button enabled, after the disableControl calls made in
		// onTurtorialEnter.
		bt.isEnabled = true;
		ojHighLight.gameObject.SetActiveRecursively(true);
		ojHighLight.transform.position = bt.transform.position + new Vector3(highLightPosOffsetToBt[(int)currentTurtorial].x * screenScale.x,
			highLightPosOffsetToBt[(int)currentTurtorial].y * screenScale.y, 0);
		ojHighLight.width = (int)highLightSize[(int)currentTurtorial].x;
		ojHighLight.height = (int)highLightSize[(int)currentTurtorial].y;
		
		// Raises depth by 16 on every sprite, texture and label on the button and its active
		// children, lifting them in NGUI draw order; setBtNormal subtracts the same amount.
		UISprite[] spritmpbts = bt.GetComponentsInChildren<UISprite>();
		UITexture[] texmpbts = bt.GetComponentsInChildren<UITexture>();
		UILabel[] txtmpbts = bt.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < spritmpbts.Length; i ++)
			spritmpbts[i].depth += 16;
		for (int i = 0; i < texmpbts.Length; i ++)
			texmpbts[i].depth += 16;
		for (int i = 0; i < txtmpbts.Length; i ++)
			txtmpbts[i].depth += 16;
	}
	
	private void setBtNormal(UIButton bt) {
		if (bt == null) {
			return;
		}
		UISprite[] spritmpbts = bt.GetComponentsInChildren<UISprite>();
		UITexture[] texmpbts = bt.GetComponentsInChildren<UITexture>();
		UILabel[] txtmpbts = bt.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < spritmpbts.Length; i ++)
			spritmpbts[i].depth -= 16;
		for (int i = 0; i < texmpbts.Length; i ++)
			texmpbts[i].depth -= 16;
		for (int i = 0; i < txtmpbts.Length; i ++)
			txtmpbts[i].depth -= 16;
	}
	
	public void playAnimation(Animation anim, string name) {
		playAnimation(anim, name, false);
	}
	/// <summary>
	/// With isPauseGame the clip's AnimationState goes to PlayAnimationWhenPause, the route used
	/// for the two hints that set Time.timeScale to 0.
	/// </summary>
	private void playAnimation(Animation anim, string name, bool isPauseGame) {
		if (!isPauseGame)
			anim.Play(name);
		else
			PlayAnimationWhenPause.instance.playAnimation(anim[name]);
	}
	public void stopAnimation(Animation anim, string name) {
		stopAnimation(anim, name, false);
	}
	/// <summary>
	/// Mirrors playAnimation; onTurtorialExit passes true for the same two hints that were started
	/// with true.
	/// </summary>
	private void stopAnimation(Animation anim, string name, bool isPauseGame) {
		if (!isPauseGame)
			anim.Stop(name);
		else
			PlayAnimationWhenPause.instance.stopAnimation(anim[name]);
	}
	#endregion
}
