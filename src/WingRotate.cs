/*
 * Spins this object about a local axis chosen by currentAxis, at rotateSpeed degrees per second of
 * frame time.
 */
using UnityEngine;

public class WingRotate : MonoBehaviour {
	public float rotateSpeed;
	public RotateAxis currentAxis;
	
	private Vector3 axis = Vector3.up;
	private Transform myTransform;
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Rechecked each frame; any value besides x or y spins about forward (z).
		if (currentAxis == RotateAxis.x) {
			axis = Vector3.right;
		} else if (currentAxis == RotateAxis.y) {
			axis = Vector3.up;
		} else {
			axis = Vector3.forward;
		}
		myTransform.Rotate(axis * rotateSpeed * Time.deltaTime, Space.Self);;
	}
}
