/*
 * Shows the average frame rate in this object's GUIText every updateInterval seconds: red under
 * 20, yellow under 30 and green otherwise. Only the first instance survives, and it persists
 * across scenes.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

	public float updateInterval = 0.5f;
	
	private float accum = 0; //FPS accumulated over the interval 
	
	private int frames  = 0; // Frames drawn over the interval 
	
	private float timeleft; // Left time for current interval 
	
	private static FPS instance;

	#region MonoBehaviours

	private void Awake ()
	{
		if (FPS.instance != null)
		{
			// Destroy the new instance, because an FPS instance exists already.
			Destroy(gameObject);
		}
		else
		{
			// Keep a single FPS object across scenes.
			FPS.instance = this;
			
			// Name it.
			gameObject.name = GetType().ToString();
			
			DontDestroyOnLoad(this);
		}
	}

	private void OnDestroy ()
	{
		if (this == FPS.instance)
		{
			FPS.instance = null;
		}
	}
	
	private void Start ()
	{
		// Without a GUIText, the component disables itself so Update never runs.
		if( !guiText )
		{
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	private void setFpsText (float fps)
	{
		guiText.text = "FPS:" + string.Format("{0:F2}FPS", fps);
	}
	
	private void Update ()
	{
		timeleft -= Time.deltaTime;
		// deltaTime is scaled by timeScale, so this gives the real per-frame rate. At timeScale
		// 0.5 and 60 real frames per second, 0.5/(1/120) = 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		
		if (timeleft <= 0.0)
		{
			float fps = accum/frames;
			
			setFpsText (fps);

			if (fps < 20.0f)
			{
				guiText.material.color = Color.red;
			}
			else if (fps < 30.0f)
			{
				guiText.material.color = Color.yellow;
			}
			else
			{
				guiText.material.color = Color.green;
			}
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	#endregion
}
