using UnityEngine;

public class TestCamera : MonoBehaviour
{
	private float device_width;
	private float device_height;
	private float standard_width = 800f;
	private float standard_height = 480f;

	public float adjustor;
	//Adapts the orthographic camera size to screens narrower than the standard aspect.
	//It only works on orthographic mode.
	
	void Awake()
	{
		//get the device width and height.
		device_width = Screen.width;
		device_height = Screen.height;
		
		float standardAspect = standard_width / standard_height;
		float deviceAspect = device_width / device_height;
		
		if (deviceAspect < standardAspect)
		{
		 	// For narrower screens the size scales by the aspect ratio, e.g. 800/480 against 4:3
		 	// gives 1.25. Values of 2 or more are ignored.
		 	adjustor = standardAspect / deviceAspect;
			if (adjustor < 2.0f && adjustor >0)
				camera.orthographicSize = adjustor;				
		}
	}
}
