/*
 * Keeps this object cameraLookHeight above its parent's world position every frame, whatever the
 * parent's rotation.
 */
using UnityEngine;

public class CameraLookTarget : MonoBehaviour {
	
	public float cameraLookHeight;
	private Transform myTransform;
	
	void Start () {
		myTransform = transform;
		myTransform.position = myTransform.parent.position +cameraLookHeight* Vector3.up;
	}
	
	void Update () {
		myTransform.position = myTransform.parent.position +cameraLookHeight* Vector3.up;
	}
}
