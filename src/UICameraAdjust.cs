/*
 * Sets the camera aspect so an 800x480 layout fills its viewport rect; a full rect gives about
 * 1.667.
 */
using UnityEngine;

public class UICameraAdjust : MonoBehaviour
{
	private float standard_width = 800f;

	private float standard_height = 480f;

	private void Start()
	{
		float width = base.camera.rect.width;
		float height = base.camera.rect.height;
		base.camera.aspect = width * this.standard_width / (height * this.standard_height);
	}
}
