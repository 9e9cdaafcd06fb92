/*
 * Replaces the renderer's material with materials/playerTex, but only on good devices.
 */
using UnityEngine;

public class PlayerMaterialInMenu : MonoBehaviour {
	
	public void init()
	{
		if(GlobalData.isGoodDevice)
		{
			renderer.material = Resources.Load("materials/playerTex") as Material;
		}
	}
}
