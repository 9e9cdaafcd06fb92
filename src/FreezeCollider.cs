/*
 * Each physics step of the race, this object is kept at its parent's origin with only the motor's
 * yaw, so the box collider stays upright while the bike leans. On a crash, the box narrows from
 * 0.7 to 0.3 wide and its local rotation is zeroed.
 */
using UnityEngine;

public class FreezeCollider : MonoBehaviour
{
	public Transform motor;

	public BoxCollider boxCol;

	private Transform myTransform;

	private Vector3 crashColliderSize = new Vector3 (0.3f, 1, 2);
	private Vector3 normalColliderSize = new Vector3 (0.7f, 1, 2);

	#region MonoBehaviours

	void Start ()
	{
		myTransform = transform;

		setColliderSize (false);
	}

	private void FixedUpdate ()
	{
		if (!GameController.instance.startRace)
		{
			return;
		}

		myTransform.eulerAngles = new Vector3 (0, motor.eulerAngles.y, 0);
		myTransform.localPosition = Vector3.zero;
	}
	
	#endregion

	public void setColliderSize (bool isCrash)
	{
		// This uses myTransform, which Start assigns, so calls made before Start fail.
		if (isCrash)
		{
			myTransform.localEulerAngles = Vector3.zero;
			boxCol.size = crashColliderSize;
		}
		else
		{
			boxCol.size = normalColliderSize;
		}
	}

	public void reset ()
	{
		setColliderSize (false);
	}


}
