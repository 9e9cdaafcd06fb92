/*
 * Reskins the menu rider. Awake sets up the material and then applies the texture for the current
 * color index; later color changes load playerTexture/player_0N by index.
 */
using UnityEngine;
using System;


public class PlayerControlInMenu : MonoBehaviour
{
	public static PlayerControlInMenu instance;
	public GameObject playerBody;
	[HideInInspector]public int currentID = 0;
	public PlayerMaterialInMenu materialCtrl;   //这家伙用来读材质
	private string[] playerTextureName = {"player_01","player_02","player_03","player_04","player_05"};
	
	public void init()
	{
		materialCtrl.init();
		
		changeTexture(GlobalData.currentColorIndex);
		
	}
	
	void Awake()
	{
		instance = this;
		init();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void changeTexture(int textureID)          //换肤函数，默认是基于主界面选车的ModelControlInMenu脚本调用的，换车初始化就会调用
	{
		// currentID starts at 0, so a request for texture 0 before any other change loads nothing;
		// index 2 would load player_03.
		if(currentID == textureID)
		{
			return ;
		}
		
		currentID = textureID;
		
		Texture currentTexture = Resources.Load("playerTexture/" + playerTextureName[textureID]) as Texture;

		playerBody.renderer.material.SetTexture("_MainTex",currentTexture);
		
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
	}
}
