/*
 * Compares floats within 0.01 and projects a Vector3 onto XZ as a Vector2.
 */
using UnityEngine;

public class PublicTools : MonoBehaviour {
	
	public static bool isFloatEqual(float a,float b)
	{
		return Mathf.Abs(a - b) < 0.01f;
	}
	
	public static Vector2 vector3ToVector2ExceptY(Vector3 temp)
	{
		return new Vector2(temp.x,temp.z);
	}
}
