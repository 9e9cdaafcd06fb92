using UnityEngine;

/// <summary>
/// Billboard for tree sprites: turns the object toward the main camera each frame, then keeps only
/// the yaw, with X locked at -90 and Z at 0 so the quad stays upright.
/// </summary>
public class TreeLookCamera : MonoBehaviour {

	private Transform mainCamera;
	// Use this for initialization
	void Start () {
		// Caches the camera present at Start; a main camera swapped in later is not followed.
		mainCamera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(mainCamera);
		transform.eulerAngles = new Vector3(-90, transform.eulerAngles.y, 0);
	}
}
