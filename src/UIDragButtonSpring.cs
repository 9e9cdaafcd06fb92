/*
 * Turns a dragged handle into joystick input. On press and drag, the touch ray is cast onto a
 * camera-facing plane through the first hit point, the target moves there, and its local position
 * is clamped to ClampRadius. The offset divided by the radius is published as joyStickPosX and
 * joyStickPosY, restricted by currentAxis. On release, the nearest wantedPos index is stored in
 * currentPosLevel and a coroutine springs the target back to local zero, zeroing the outputs on
 * arrival. LateUpdate applies NGUI-style momentum while not pressed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Move the game object while the mouse or touch is dragging it.
/// </summary>

[AddComponentMenu("NGUI/Interaction/DragButtonSpring")]
public class UIDragButtonSpring : MonoBehaviour
{
	public enum AxisType
	{
		OnlyX,
		OnlyY,
		Normal,
	}
	
	/// <summary>
	/// Candidate points in the target's local space; release only records the closest index in
	/// currentPosLevel, and the spring still returns to targetPosition.
	/// </summary>
	public Vector2[] wantedPos;
	
	public int currentPosLevel;
	
	/// <summary>
	/// Local offset times posDivision; for example, with ClampRadius 100 a local x of 50 gives 0.5,
	/// and clamping keeps values within -1..1.
	/// </summary>
	public float joyStickPosX;
	public float joyStickPosY;
	
	/// <summary>
	/// Target object to be dragged.
	/// </summary>
	
	public Transform target;
	
	/// <summary>
	/// Must be nonzero, since Start stores its reciprocal in posDivision.
	/// </summary>
	public float ClampRadius = 100f;
	
	public AxisType currentAxis = AxisType.Normal;
	
	float posDivision;
	
	Vector3 scale = Vector3.one;
	
	// Cached and saved values
	Plane mPlane;
	Vector3 mLastPos;
	UIPanel mPanel;
	bool mPressed = false;
	Vector3 mMomentum = Vector3.zero;
	float mScroll = 0f;
	Bounds mBounds;
	
	/// <summary>
	/// Starting distance for the nearest-point search, reset on each release; points at 10000 units
	/// or farther are never picked.
	/// </summary>
	float currentDis = 10000;
	
	float delta;
	
	void Start()
	{
		// Computed once, so later changes to ClampRadius do not rescale the outputs.
		posDivision = 1 / ClampRadius;
		
		for(int i=0 ; i< wantedPos.Length; i++){
			wantedPos[i] = new Vector2(wantedPos[i].x,wantedPos[i].y);
		}
	}
	
	public void resetPos(){
		target.localPosition = targetPosition;
		joyStickPosX = 0;
		joyStickPosY = 0;
	}
	
	void FindPanel ()
	{
		mPanel = (target != null) ? UIPanel.Find(target.transform, false) : null;
	}
	
	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			mPressed = pressed;
			
			if (pressed)
			{
				// Remove all momentum on press
				mMomentum = Vector3.zero;
				mScroll = 0f;
				
				// Disable the spring movement
				SpringPosition sp = target.GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;				
				// Stops a running spring-back so it does not fight the new drag.
				StopCoroutine("SpringPositionUpdate");
			
				// Remember the hit position
				mLastPos = UICamera.lastHit.point;
			
				// Create the plane to drag along
				Transform trans = UICamera.currentCamera.transform;
				// The drag plane faces the panel or the UI camera and passes through the hit
				// point, keeping dragged positions at that depth.
				mPlane = new Plane((mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back, mLastPos);
				
				// Moves the handle to the touch at once, not only on the first drag event.
				setPos();
			}
			
			if(pressed == false){
				currentDis = 10000;
				for(int i=0 ; i < wantedPos.Length;i++){
					if(Vector2.Distance(wantedPos[i],new Vector2(target.localPosition.x,target.localPosition.y)) < currentDis){
						currentDis = Vector2.Distance(wantedPos[i],new Vector2(target.localPosition.x,target.localPosition.y));
						currentPosLevel = i;
					}
				}

				// Started by name so OnPress can stop it by name on the next press.
				StartCoroutine("SpringPositionUpdate");	
			}
		}
	}
	
	void setPos(){
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		float dist = 0f;
	
		// If the ray misses the plane, neither the target nor the outputs change.
		if (mPlane.Raycast(ray, out dist))
		{
			Vector3 currentPos = ray.GetPoint(dist);
			mLastPos = currentPos;
			
			if(currentAxis == AxisType.Normal){
				target.position = currentPos;
				// The world position is set first, then the full local vector is clamped and z is
				// zeroed; for example, local (80,60) with radius 50 becomes (40,30).
				target.transform.localPosition = new Vector3(Vector3.ClampMagnitude(target.transform.localPosition,ClampRadius).x,Vector3.ClampMagnitude(target.transform.localPosition,ClampRadius).y,0);
				
				joyStickPosX = target.transform.localPosition.x  * posDivision;
				joyStickPosY = target.transform.localPosition.y * posDivision;
			}
			else if(currentAxis == AxisType.OnlyX){
				target.position = new Vector3(currentPos.x,target.position.y,target.position.z);
				// The clamp uses the whole local vector, so a nonzero local y shrinks how far x
				// may go.
				target.transform.localPosition = new Vector3((Vector3.ClampMagnitude(target.transform.localPosition,ClampRadius).x),target.localPosition.y,0);
				
				joyStickPosX = target.transform.localPosition.x  * posDivision;
				joyStickPosY = 0;
			}
			else if(currentAxis == AxisType.OnlyY){
				target.position = new Vector3(target.position.x,currentPos.y,target.position.z);
				target.transform.localPosition = new Vector3(target.localPosition.x,Vector3.ClampMagnitude(target.transform.localPosition,ClampRadius).y,0);
				
				joyStickPosX = 0;
				joyStickPosY = target.transform.localPosition.y * posDivision;
			}
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			setPos();
		}
	}
	
	void LateUpdate ()
	{
		// Stored in the shared field that the spring coroutine also overwrites each frame.
		delta = Time.deltaTime;
		
		// Fallback in case there is no target specified
		if (target == null) return;

		if (mPressed)
		{
			// Disable the spring movement
			SpringPosition sp = target.GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
			mScroll = 0f;
		}
		else
		{
			// Apply momentum
			mMomentum += scale * (-mScroll * 0.05f);
			mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);

			if (mMomentum.magnitude > 0.0001f)
			{
				if (mPanel == null) FindPanel();

				if (mPanel != null)
				{
					// Momentum moves the target only when it sits under a UIPanel; otherwise it is
					// just damped below.
					target.position += NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
					return;
				}
			}
			else mScroll = 0f;
		}
		NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
	}
	
	/// <summary>
	/// Spring rate passed to SpringLerp during the return; higher values return faster.
	/// </summary>
	public float strength = 10f;
	Vector3 targetPosition = Vector3.zero;
	/// <summary>
	/// Stop distance for the return: 0.1% of the starting distance, so a start 100 units away stops
	/// within 0.1. It is set only while zero and then kept for later returns.
	/// </summary>
	float mThreshold;
	
	IEnumerator SpringPositionUpdate ()
	{	
		while (true)
		{
			delta = Time.deltaTime;
			if(mThreshold == 0) mThreshold = (targetPosition - target.localPosition).magnitude * 0.001f;
			target.localPosition = NGUIMath.SpringLerp(target.localPosition, targetPosition, strength, delta);
			
			if(currentAxis == AxisType.Normal){
				joyStickPosX = target.transform.localPosition.x  * posDivision;
				joyStickPosY = target.transform.localPosition.y * posDivision;
			}
			else if(currentAxis == AxisType.OnlyX){
				joyStickPosX = target.transform.localPosition.x  * posDivision;
				joyStickPosY = 0;
			}
			else if(currentAxis == AxisType.OnlyY){
				joyStickPosX = 0;
				joyStickPosY = target.transform.localPosition.y * posDivision;
			}
			
			if (mThreshold >= (targetPosition - target.localPosition).magnitude)
			{
				// Snaps exactly to rest and clears the outputs, so the stick reads zero once
				// settled.
				target.localPosition = targetPosition;
				
				joyStickPosX = 0;
				joyStickPosY = 0;
				
				break;
			}
			// Waits one frame between spring steps.
			yield return 0;
		}
	}
}
