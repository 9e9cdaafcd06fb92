using UnityEngine;

public class PlayerMaterialInMenu : MonoBehaviour {
	
	public void init()
	{
		if(GlobalData.isGoodDevice)
		{
			Material playerTexMaterial = Resources.Load("materials/playerTex") as Material;
		
			renderer.material = playerTexMaterial;
		}
	}
}
