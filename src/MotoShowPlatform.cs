/*
 * Spins the motorcycle display platform about its Y axis, but only while the game is in the
 * select-moto state. On Android a horizontal drag sets a spin speed that decays each frame; on
 * other platforms it turns at a fixed 50 degrees per second.
 */
using UnityEngine;

public class MotoShowPlatform : MonoBehaviour
{
	private Transform thisTransform;
	[HideInInspector]public float rotateSpeed;
	private Vector2 deltaMove;
	
	public float speedKWithTouch;
	public float speedReduceSpeed;
	
	void Start()
	{
		thisTransform = transform;
		rotateSpeed = 0.0f;
	}
	
	void Update()
	{
		if(GlobalData.gameState != GameState.SelectMoto)
		{
			return ;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				deltaMove = Input.GetTouch(0).deltaPosition;
				
				// A drag only replaces the current speed when it is faster: with speedKWithTouch 2
				// and a drag of 10, the speed becomes -20 degrees per second.
				if(Mathf.Abs(rotateSpeed) < Mathf.Abs(speedKWithTouch*deltaMove.x))    //我们取速度大的为准则
				{
					rotateSpeed = -speedKWithTouch*deltaMove.x;
				}
			}
			
			thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x,
				   thisTransform.eulerAngles.y + rotateSpeed*Time.deltaTime,thisTransform.eulerAngles.z);
			
			//每秒钟减速这么多
			rotateSpeed = Mathf.Lerp(rotateSpeed,0.0f,Time.deltaTime*speedReduceSpeed);
			
			//再小点就不算了
			if(Mathf.Abs(rotateSpeed) < 0.01f)   
			{
				rotateSpeed = 0.0f;
			}
		}
		else
		{
			thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x,
				   thisTransform.eulerAngles.y + 50 * Time.deltaTime ,thisTransform.eulerAngles.z);
		}
	}
}
