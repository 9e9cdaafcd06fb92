/*
 * Produces the static steering ratio ratioX in the range -1 to 1. On iPhone it uses the
 * accelerometer x with a dead zone of minDeviceAngle. Elsewhere, A or D ramps it at
 * directoinChangeAcc per second, and it snaps back to 0 when neither key is held.
 */
using UnityEngine;

public class VRInputController : MonoBehaviour
{

	public static float ratioX;
	public float directoinChangeAcc = 1.0f;

	public float minDeviceAngle = 0.05f;
	void Update ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)			
		{
			if(Input.acceleration.x > minDeviceAngle || Input.acceleration.x < -minDeviceAngle)
			{
				ratioX = Input.acceleration.x;
			}
			else
			{
				ratioX = 0;
			}
		}
		else
		{
			if(Input.GetKey(KeyCode.A))
			{
				// At a rate of 1, holding the key reaches full lock after one second.
				ratioX -= directoinChangeAcc * Time.deltaTime;
				ratioX = Mathf.Clamp(ratioX,-1,1);
			}
			else if(Input.GetKey(KeyCode.D))
			{
				ratioX += directoinChangeAcc * Time.deltaTime;
				ratioX = Mathf.Clamp(ratioX,-1,1);
			}
			else
			{
				ratioX = 0;
			}
		}
	}
}
