/*
 * Runs the pause menu. Awake wires the gravity/joystick choice, main menu, resume and reset
 * buttons, and the public static isShowing flag tracks visibility. show activates the panel under
 * the play UI, resets scales, moves the highlight to the current control mode and shows the
 * platform feature view; hide clears the flag, hides that view and deactivates the panel. Picking
 * a control mode stores it in GlobalData, saves it through GameData and moves the highlight.
 * Leaving through the menu or reset button sets time scale back to 1 before handing control to
 * GameController.
 */
using UnityEngine;

public class UIPause : MonoBehaviour {
	public GameObject btGravityNormal;
	public GameObject btJoyStickNormal;
	public GameObject btMenu;
	public GameObject btResume;
	public GameObject btReset;
	
	public static bool isShowing;
	
	public static UIPause instance=null;
	
	public Transform highLight;
	
	/// <summary>
	/// Index 0 is the highlight spot for gravity control, index 1 for the joystick; Start flattens
	/// both to z = 0 before first use.
	/// </summary>
	public Vector3[] highLightPos = new Vector3[2];
	
	
	void Awake()
	{
		isShowing = false;
		instance = this;
		
		UIEventListener.Get(btGravityNormal).onClick = setControl;
		UIEventListener.Get(btJoyStickNormal).onClick = setControl;
		UIEventListener.Get(btMenu).onClick = toMainMenu;
		UIEventListener.Get(btResume).onClick = resume;
		UIEventListener.Get(btReset).onClick = reset;
	}
	void OnDestroy()
	{
		instance = null;
		isShowing = false;
	}
	void Start()
	{
		for(int i=0;i<highLightPos.Length;i++)
		{
			highLightPos[i] = new Vector3(highLightPos[i].x,highLightPos[i].y,0);
		}
		setHighLightPos();
	}
	void reset(GameObject obj)
	{
		Time.timeScale = 1;
		AudioController.instance.play(AudioType.Button_Press);
        GameController.instance.reset();
	}
	
	void setControl(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		// Any button other than the gravity one, including the joystick button, turns gravity
		// control off.
		if(obj.name.CompareTo(btGravityNormal.name)==0)
		{
			GlobalData.isGravityControl = true;
		}
		else
		{
			GlobalData.isGravityControl = false;
		}
		GameData.setGravity(GlobalData.isGravityControl);
        GameData.saveData();
		
		setHighLightPos();
	}
	void toMainMenu(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		Time.timeScale = 1;
		// Normal races return to the career screen; every other race type goes to quick start.
		if(GlobalData.currentRaceType == RaceType.Normal)
		{
			GameController.instance.setState(GameState.CareerUI);
		}
		else
		{
			GameController.instance.setState(GameState.QuickStart);
		}
	}
	void resume(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		GameController.instance.setState(GameState.Play);
	}
	public void show()
	{
		isShowing = true;
		Debug.LogError("pause show");
		gameObject.SetActiveRecursively(true);
		transform.parent = UIControlInPlay.instance.transform;
		// After reparenting, every transform in the panel, root included, is forced back to scale
		// one.
		normaliseScale();
		
		setHighLightPos();
		
		Platform.showFeatureView();
		
	}
	void setHighLightPos()
	{
		if(GlobalData.isGravityControl)
		{
			highLight.localPosition = highLightPos[0];
		}
		else
		{
			highLight.localPosition = highLightPos[1];
		}
	}
	public void hide()
	{
		isShowing = false;
		Platform.hideFeatureView();
		gameObject.SetActiveRecursively(false);
	}
	void normaliseScale()
	{
		Transform[] trans = transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<trans.Length;i++)
		{
			trans[i].localScale = Vector3.one;
		}
	}
}
