/*
 * Scrolls the shared material's texture ten units per second, moving every renderer using it.
 */
using UnityEngine;

public class ArrowUVOffset : MonoBehaviour {
	void Update () {
		renderer.sharedMaterial.mainTextureOffset -= Vector2.right * 10 * Time.deltaTime;
	}
}
