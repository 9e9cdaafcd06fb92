/*
 * Sets per-layer cull distances once at start; a zero entry keeps the far plane.
 */
using UnityEngine;

public class CameraLayerCullDistance : MonoBehaviour {
	public float[] layerCullDis;
	void Start () {
		camera.layerCullDistances = layerCullDis;
	}
}
