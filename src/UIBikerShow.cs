/*
 * Shows the pre-race screen with the track name and each racer's name and flag, then hands control
 * to the race. init fills the labels from the current track and the racer list. autoContinue
 * starts play two seconds later, and hide frees the flag textures.
 */
using System;
using UnityEngine;

public class UIBikerShow : MonoBehaviour
{
	public static UIBikerShow instance;

	public UILabel countryName;

	public UITexture[] flag = new UITexture[GameController.motoNum];

	public UILabel[] bikerName = new UILabel[GameController.motoNum];

	private Texture[] flagTexture = new Texture[BikerData.countryFlagName.Length];

	private string[] trackNameStr = new string[]
	{
		"Mountain",
		"Holland",
		"Argentina",
		"Indiana",
		"Brazil 01",
		"Brazil 02",
		"Japan",
		"Malaysia",
		"Italy"
	};

	private void Awake()
	{
		UIBikerShow.instance = this;
	}

	private void OnDestroy()
	{
		UIBikerShow.instance = null;
	}

	private void continueGame()
	{
		GameController.instance.setState(GameState.Play);
		UIPlay.instance.disableControl();
		UIPlay.instance.btAddSpeed.isEnabled = true;
		GameController.instance.startCountTime();
		this.hide();
	}

	public void autoContinue()
	{
		if (GlobalData.isGoodDevice)
		{
			AudioController.instance.play(AudioType.BackGroundMusicInPlay);
		}
		// Invoke finds continueGame by its name, so renaming that method stops play from starting.
		base.Invoke("continueGame", 2f);
	}

	public void init()
	{
		UIPlay.instance.hide();
		// currentTrackID indexes the nine names, so it must be 0 to 8.
		this.countryName.text = this.trackNameStr[GlobalData.currentTrackID];
		for (int i = 0; i < BikerData.countryFlagName.Length; i++)
		{
			this.flagTexture[i] = (Resources.Load("UITexture/" + BikerData.countryFlagName[i]) as Texture);
		}
		for (int j = 0; j < GameController.motoNum; j++)
		{
			this.flag[j].mainTexture = this.flagTexture[SceneLoader.aiInfo[j].countryID];
			// The player's own slot keeps its name but has no flag.
			if (j == GameController.instance.playerLoadID)
			{
				this.flag[j].gameObject.SetActiveRecursively(false);
			}
			this.bikerName[j].text = SceneLoader.aiInfo[j].name;
		}
	}

	public void hide()
	{
		base.gameObject.SetActiveRecursively(false);
		for (int i = 0; i < BikerData.countryFlagName.Length; i++)
		{
			Resources.UnloadAsset(this.flagTexture[i]);
		}
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
