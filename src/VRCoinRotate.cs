/*
 * Spins the object about its local up axis at 200 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class VRCoinRotate : MonoBehaviour
{
	private Transform thisTransform;
	private float rotateSpeed = 200.0f;
	void Start ()
	{
		thisTransform = transform;
	}
	
	
	void Update () 
	{
		thisTransform.localEulerAngles += Vector3.up * rotateSpeed * Time.deltaTime;
	}
}
