/*
 * Holds the widget references for one level entry: track button, race icon and label, rank cup,
 * lock sprites and level label.
 */
using UnityEngine;

public class UILevelItem : MonoBehaviour {
	public UIButton btTrack;
	public UITexture trackBackground;
	public UITexture raceIcon;
	public UILabel raceLabel;
	
	public GameObject rankObj;
	public UITexture cup;
	public UILabel rankNum;
	
	public GameObject lockIcon;
	public UISprite unlockUp;
	public UISprite unlockDown;
	public UISprite unlockGlare;
	
	public UILabel levelID;
}
