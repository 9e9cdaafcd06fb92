/*
 * Shows the in-game currency shop. Awake registers the static instance and wires six purchase
 * buttons and a reward-video button to their handlers. show reparents the panel under the
 * main-menu UI, resets child scales, writes each pack's amount into its label and sets the video
 * button's state. A purchase either goes through Platform billing or credits GameData money, saves
 * it and refreshes the shared money display. disableControl and enableControl toggle the buttons,
 * and enable re-checks the video button; hide destroys the panel.
 */
using UnityEngine;

public class UIMoney : MonoBehaviour {
	/// <summary>
	/// The three arrays are parallel and sized six: index i pairs a button, its coin amount and its
	/// label, and every loop walks all six slots.
	/// </summary>
	public GameObject[] btBuyMoney = new GameObject[6];
	
	public int[] moneyValue = new int[6];
	
	public UILabel[] moneyValueTXT = new UILabel[6];
	
	public UIButton btRewardVideo;
	
	public GameObject videoBack0;
	public GameObject videoBack1;
	
	public static UIMoney instance;
	
	void Awake()
	{
		instance = this;
		for(int i=0;i<6;i++)
		{
			UIEventListener.Get(btBuyMoney[i]).onClick = buyMoney;
		}
		
		UIEventListener.Get(btRewardVideo.gameObject).onClick = playVideo;
	}
	void playVideo(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		Platform.playRewardVideo();
		
		// The count rises on every press and is saved at once.
		GameData.rewardVideoCount=GameData.rewardVideoCount+1;
		GameData.setRewardVideoCount(GameData.rewardVideoCount);
		GameData.saveData();
	}
	void buyMoney(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		for(int i=0;i<6;i++)
		{
			// Matches the clicked button by name, so the first slot with an equal name wins.
			// Billing indices are offset by six: the third pack (i=2) calls callBilling(8).
			if(obj.name.CompareTo(btBuyMoney[i].name)==0)
			{
				// Money is credited here only when callBilling returns false; a true return adds
				// nothing in this method.
				if(!Platform.callBilling(i+6))
				{
					GameData.currentMoney+=moneyValue[i];
					GameData.setMoney(GameData.currentMoney);
                	GameData.saveData();
					UIPublic.instance.refreshMoneyAndGold();
					AudioController.instance.play(AudioType.Money);
				}
				break;
			}
		}
		
	}
	void OnDestroy()
	{
		instance = null;
	}
	public void show()
	{
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		for(int i=0;i<6;i++)
		{
			moneyValueTXT[i].text = moneyValue[i].ToString();
		}
		refreshrewardVideoBt();
	}
	public void refreshrewardVideoBt()
	{
		// Without video support the button is hidden outright; otherwise canPressVideoReward picks
		// enabled with videoBack0 or disabled with videoBack1.
		if(Platform.canShowVideoBt())
		{
			if(GlobalData.canPressVideoReward)
			{
				btRewardVideo.isEnabled = true;
				videoBack0.gameObject.SetActiveRecursively(true);
				videoBack1.gameObject.SetActiveRecursively(false);
			}
			else
			{
				btRewardVideo.isEnabled = false;
				videoBack0.gameObject.SetActiveRecursively(false);
				videoBack1.gameObject.SetActiveRecursively(true);
			}
			
		}
		else
		{
			btRewardVideo.gameObject.SetActiveRecursively(false);
		}
	}
	public void hide()
	{
		Destroy(gameObject);
	}
	void normaliseScale()
	{
		// GetComponentsInChildren includes the panel's own transform, so the root is reset to
		// scale one as well.
		Transform[] trans = transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<trans.Length;i++)
		{
			trans[i].localScale = Vector3.one;
		}
	}
	public void disableControl()
	{
		for(int i=0;i<6;i++)
		{
			btBuyMoney[i].GetComponent<UIButton>().isEnabled = false;
		}
		btRewardVideo.isEnabled = false;
	}
	public void enableControl()
	{
		for(int i=0;i<6;i++)
		{
			btBuyMoney[i].GetComponent<UIButton>().isEnabled = true;
		}
		refreshrewardVideoBt();
	}
}
