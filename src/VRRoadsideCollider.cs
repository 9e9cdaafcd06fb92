/*
 * Keeps a side barrier at its starting x and y while following the rider's z each frame, so the
 * side trigger always sits beside the rider. The z from setOriginPos is overwritten on the next
 * Update.
 */
using UnityEngine;

public class VRRoadsideCollider : MonoBehaviour
{
	private Transform thisTransform;
	public Transform playerMoto;
	private Vector3 originPos;
	void Start ()
	{
		thisTransform = transform;
		originPos = transform.position;
	}
	
	
	void Update () 
	{
		thisTransform.position = new Vector3(originPos.x,originPos.y,playerMoto.position.z);
	}
	
	public void setOriginPos(float deltaPosz)
	{
		transform.position -= Vector3.forward * deltaPosz;
	}
	
	public void reset()
	{
		thisTransform.position = originPos;
	}
}
