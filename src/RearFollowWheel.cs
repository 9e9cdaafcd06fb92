/*
 * Each frame turns to face away from target by comparing local positions, so both should share a
 * parent.
 */
using UnityEngine;

public class RearFollowWheel : MonoBehaviour {

	public Transform target;
	private Transform myTransform;
	private Vector3 direction;
	
	void Start () {
		myTransform = transform;
	}
	
	void Update () {
		direction = myTransform.localPosition - target.localPosition;
		
		myTransform.localRotation = Quaternion.LookRotation(direction);
	}
}
