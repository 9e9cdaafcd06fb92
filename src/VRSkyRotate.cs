/*
 * Turns the object about the world up axis at one degree per second.
 */
using UnityEngine;

public class VRSkyRotate : MonoBehaviour
{
	private Transform thisTransform;

	void Start ()
	{
		thisTransform = transform;
	}
	
	
	void Update () 
	{
		thisTransform.eulerAngles += Vector3.up * Time.deltaTime;
	}
}
