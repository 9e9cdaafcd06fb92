/*
 * Shows one motorcycle model on the garage's display platform. showMoto destroys the previous
 * model, instantiates the prefab named in motoShowName and parents it to the platform.
 * loadMaterial then assigns the body and wheel materials and keeps the body one. refreshMotoColor
 * tints that kept material with the chosen color and reskins the menu rider, so it has to run
 * after loadMaterial.
 */
using UnityEngine;
using System;

public class MotoShowManager : MonoBehaviour
{
	public static string[] motoShowName = {"motoShow1","motoShow2","motoShow3","motoShow4","motoShow5","motoShow6","motoShow7","motoShow8","motoShow9","motoShow10"};
	
	public static MotoShowManager instance;
	
	private GameObject currentMoto;
	private MotoShowPart motoPart; //负责显示摩托车的一些信息
	private Material currentMaterial;  //现在的材质
	private int currentShowMotoID;   //现在摩托车的ID
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	//这个函数只在选车界面被调用，通过PlatFormControl来调用
	public void showMoto(int motoID)
	{
		// Asking again for the model already on show does nothing, so repeated calls don't reload
		// the prefab.
		if(currentMoto != null && currentShowMotoID == motoID)
		{
			return ;
		}
		
		hideCurrentMoto();
		// motoID indexes motoShowName, so it must be 0 to 9; for example, 2 loads
		// motoForShow/motoShow3.
		string path = "motoForShow/" + motoShowName[motoID];
		currentMoto = Instantiate(Resources.Load(path)) as GameObject;
		motoPart = currentMoto.GetComponent<MotoShowPart>();
		
		currentShowMotoID = motoID;   //这个是显示出来的车辆ID对应的车辆不是 玩家的当前车辆ID
		
		if(currentMoto != null)
		{
			currentMoto.transform.parent = MainMenuGameControl.instance.garage.motoShowPlatform;
			currentMoto.transform.localPosition = 0.05f*Vector3.forward;
			currentMoto.transform.localEulerAngles = 90.0f * Vector3.right;
		}
		
		loadMaterial();
		refreshMotoColor();
	}
	
	//这个函数只在离开选车界面时被UI界面调用
	public void hideCurrentMoto()
	{
		if(currentMoto != null)
		{
			Destroy(currentMoto);
		}
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	public void loadMaterial()
	{
		if(GlobalData.isGoodDevice)
		{
			if(motoPart != null)
			{
				if(motoPart.boli != null)  //方向柄那边
				{
					motoPart.boli.renderer.sharedMaterial = Resources.Load("materials/boli") as Material;
		
				}
				
				// On good devices the material index is GlobalData.currentPlayerMotoID plus one,
				// not motoID: ID 0 loads materials/motoNormalShader1 and motoWheelShader1.
				currentMaterial = Resources.Load("materials/motoNormalShader" + (GlobalData.currentPlayerMotoID + 1)) as Material;
			
				Material wheelMaterial = Resources.Load("materials/motoWheelShader" + (GlobalData.currentPlayerMotoID + 1)) as Material;
				for(int i = 0;i < motoPart.wheels.Length;i++)
				{
					motoPart.wheels[i].renderer.sharedMaterial = wheelMaterial; 
				}
			}
		}
		else
		{
			if(motoPart != null)
			{
				// On other devices the first body renderer's material is reused, and the loop
				// below shares it across all body parts.
				currentMaterial = motoPart.rendersObj[0].renderer.material;
			}
		}
		
		for(int i = 0;i < motoPart.rendersObj.Length;i++)
		{
			motoPart.rendersObj[i].renderer.sharedMaterial = currentMaterial;    
		}
	}
	
	//这个函数在载入材质之后以及换色之后被调用
	public void refreshMotoColor()
	{
		if(motoPart != null && GlobalData.currentColorIndex != -1)
		{
			currentMaterial.SetColor("_Color",GlobalData.motoColor[GlobalData.currentColorIndex]);
		}
		PlayerControlInMenu.instance.changeTexture(GlobalData.currentColorIndex);
	}
}
