using UnityEngine;

/// <summary>
/// Steering from the phone's tilt: inputRatio runs from -1 (left) to 1 (right).
/// </summary>
public class GravityControl : MonoBehaviour {
	
	public static GravityControl instance;
	public float inputRatio;
	public float sensitivity = 2f;
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void Update(){
		inputRatio = Mathf.Clamp(Input.acceleration.x * sensitivity, -1f, 1f);
	}
}
