/*
 * Turns the camera toward a look target on the player's bike, which init finds as the child
 * "cameraLookTarget". During the race it also rolls the camera toward -maxAngleZ ×
 * UIPlay.directionRatio.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Lookat")]
public class SmoothLookat : MonoBehaviour {
	
	public Transform target;
	
	public bool smooth = true;
	public float damping = 6.0f;
	
	public Transform cameraChild;

	public float rotationSpeed;
	
	public float maxAngleZ = 20;
	private float wantedAngleZ;
	private Vector3 cameraAngle;
	
	
	private Transform myTransform;
	void Start ()
	{
		myTransform = transform;
	}
	
	public void init()
	{
		target = SceneLoader.playerMoto.transform.FindChild("cameraLookTarget");
		transform.LookAt(target);
	}
	
	public void reset()
	{
		transform.LookAt(target);
	}
	
	
	
	Quaternion wantedRotation;
	float currentAngleZ;
	// Update is called once per frame
	void LateUpdate ()
	{
		// Early out if we don't have a target
		if (!target)
			return;

		
		if (smooth)
		{
			//  使摄像机平滑的转向目标
			wantedRotation = Quaternion.LookRotation(target.position - myTransform.position);
			// 平滑过去
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, wantedRotation, damping * Time.deltaTime);
		}
		else
		{	
			cameraChild.LookAt(target);
			// Takes pitch and yaw from cameraChild but keeps this transform's own roll.
			myTransform.eulerAngles = new Vector3(cameraChild.eulerAngles.x , cameraChild.eulerAngles.y , myTransform.eulerAngles.z);
		}
		
		
		
		// Before the race starts, roll is left alone.
		if(!GameController.instance.startRace)
		{
			return;
		}
		
		cameraAngle = myTransform.eulerAngles;
				
		// With maxAngleZ 20 and directionRatio 0.5, the target roll is -10 degrees.
		wantedAngleZ = -maxAngleZ * UIPlay.directionRatio;
		
		currentAngleZ = cameraAngle.z;
		
		if(GameController.instance.hasComplete)
		{
			// After completion, the roll eases back to level.
			wantedAngleZ = 0;
		}
		
		currentAngleZ = Mathf.LerpAngle(currentAngleZ , wantedAngleZ , Time.deltaTime * rotationSpeed);
		
		cameraAngle = new Vector3(cameraAngle.x , cameraAngle.y , currentAngleZ);
		
		myTransform.eulerAngles = cameraAngle;
		
	}
}
