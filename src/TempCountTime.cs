/*
 * Times two driving tests on the MotorController found on the "playerMoto" object and writes the
 * results to GUIText labels and the warning log. One test is 0 to 100 km/h while W is held; the
 * other is 100 to 0 time and distance while S or Space is held. init must run before the first
 * Update, because moto is only assigned there. Each test uses a one-frame start flag that becomes
 * a running flag and stamps a start time. Letting go of the key cancels the running test.
 */
using UnityEngine;
public class TempCountTime : MonoBehaviour
{

	private MotorController moto;
	public float addSpeedTime;
	private float startAddTime;
	public bool startAddSpeed;
	public bool isAddSpeed;
	public GUIText addSpeedTimeUI;

	public float brakeTime;
	private float startBrakeTime;
	public bool startBrake;
	public bool isBrake;
	public GUIText brakeTimeUI;

	public float brakeDis;
	public GUIText brakeDisUI;
	public void init()
	{
		GameObject player = GameObject.Find("playerMoto");
		moto = player.GetComponent<MotorController>();
		Debug.Log(moto);
	}
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.W))
		{
			// The timer can only arm from near standstill, meaning below 3.
			if(moto.speed < 3)
			{
				addSpeedTime = 0;
				addSpeedTimeUI.text = "0--100km/h Time: " + addSpeedTime.ToString("000") + "s";
				startAddSpeed = true;
			}		    
		}
		if(Input.GetKeyUp(KeyCode.W))
		{
			startAddSpeed = false;
			isAddSpeed = false;
		}
		// Turns the one-frame request into a running measurement and stamps the start time in
		// unscaled real time.
		if(startAddSpeed)
		{
			startAddSpeed = false;
			isAddSpeed = true;
			startAddTime = Time.realtimeSinceStartup;
		}
		// Finishes only while W is still held, so a run interrupted by releasing W never reports.
		if(Input.GetKey(KeyCode.W) && isAddSpeed && moto.speed >= 100)
		{
			isAddSpeed = false;
			addSpeedTime = Time.realtimeSinceStartup - startAddTime;
			addSpeedTimeUI.text = "0--100km/h Time: " + addSpeedTime.ToString("0.00") + "s";
			Debug.LogWarning("0--100km/h Time: " + addSpeedTime.ToString("0.00") + "s");
		}

		if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.Space))
		{
			// This matches anywhere from 97 to 103. While speed stays in that band, the distance
			// and start time are re-armed every frame, so timing really counts from the last frame
			// spent near 100.
			if(Mathf.Abs(moto.speed - 100) < 3)
			{
				startBrake = true;
				brakeDis = 0;
				brakeTime = 0;
				brakeTimeUI.text = "100--0km/h Time: " + brakeTime.ToString("0.00") + "s";
			}
			if(startBrake)
			{
				startBrake = false;
				isBrake = true;
				startBrakeTime = Time.realtimeSinceStartup;
			}
			if(isBrake)
			{
				// Integrates rigidbody speed over frame time, giving the stopping distance step by
				// step.
				brakeDis += moto.rigidbody.velocity.magnitude * Time.deltaTime;
			}
			if(isBrake && moto.speed < 3)
			{
				isBrake = false;
				brakeTime = Time.realtimeSinceStartup - startBrakeTime;			
				brakeTimeUI.text = "100--0km/h Time: " + brakeTime.ToString("0.00") + "s";
				brakeDisUI.text = "100--0km/h distance: " + brakeDis.ToString("00.00") + "m";
				Debug.LogWarning("100--0km/h Time: " + brakeTime.ToString("0.00") + "s");
				Debug.LogWarning("100--0km/h distance: " + brakeDis.ToString("00.00") + "m");
			}
		}
		else
		{
			startBrake = false;
			isBrake = false;
		}
	}
}
