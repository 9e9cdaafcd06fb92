/*
 * Shows eight achievement rows, each with a progress bar, a reward and a claim button, driven by
 * saved game statistics. show() parents the panel to the main-menu UI, resets scales, snapshots
 * the statistics into currentData, loads the lock icons and calls refreshUI. That snapshot is not
 * retaken when a reward is claimed. A claim pays the row's reward, advances its tier, saves and
 * redraws the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAchievement : MonoBehaviour
{
	public const int AchievementCount = 8;

	public UIButton[] btGetBonus = new UIButton[AchievementCount];

	public UILabel[] bonusValueTXT = new UILabel[AchievementCount];

	public UILabel[] description = new UILabel[AchievementCount];

	public UITexture[] lockIcon = new UITexture[AchievementCount];

	public UISlider[] progress = new UISlider[AchievementCount];

	public UILabel[] progressTXT = new UILabel[AchievementCount];

	public Transform scroll;

	[HideInInspector]
	public int[] bonusValue = new int[AchievementCount];

	/// <summary>
	/// One statistic per row, in row order; only setCurrentData fills it.
	/// </summary>
	private int[] currentData = new int[AchievementCount];

	public GameObject[] item = new GameObject[AchievementCount];

	[HideInInspector]
	public UIRoot thisRoot;

	private Texture lockTexture;

	private Texture unlockTexture;

	private string completeStr = "Complete!";

	private Vector2 completeSize = new Vector2(100f, 32f);

	/// <summary>
	/// Rebuilt by every refreshUI to group row indices by state; across the three lists, each index
	/// appears once.
	/// </summary>
	private List<int> completeIndexList = new List<int>();

	private List<int> canGetIndexList = new List<int>();

	private List<int> normalIndexList = new List<int>();

	public static UIAchievement instance;

	private void Awake()
	{
		UIAchievement.instance = this;
		for (int i = 0; i < AchievementCount; i++)
		{
			// Every claim button shares one handler, which tells them apart by GameObject name, so
			// the button names must all differ.
			UIEventListener.Get(this.btGetBonus[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.getBonus);
		}
	}

	private void OnDestroy()
	{
		UIAchievement.instance = null;
	}

	private void getBonus(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		for (int i = 0; i < AchievementCount; i++)
		{
			if (this.btGetBonus[i].name.CompareTo(obj.name) == 0)
			{
				// bonusValue holds the reward set by the last refreshUI, so refreshUI must have
				// run before any claim.
				GameData.currentGold += this.bonusValue[i];
				GameData.setGold(GameData.currentGold);
				// Advancing the tier moves the row to its next target. Once the index reaches the
				// row's tier count, the row shows as completed.
				GameData.nextAchievementGetIndex[i]++;
				GameData.setNextAchievementGetIndex(i, GameData.nextAchievementGetIndex[i]);
				if (UIPublic.instance != null)
				{
					UIPublic.instance.refreshMoneyAndGold();
					UIPublic.instance.showAchievementHint();
				}
				this.refreshUI();
				GameData.saveData();
				break;
			}
		}
	}

	private void setCurrentData()
	{
		this.currentData[0] = Platform.getBonusAlreadyGetCount() + 1;
		this.currentData[1] = GameData.bestSpeed;
		this.currentData[2] = GameData.gameLength;
		this.currentData[3] = GameData.completeRaceNum;
		this.currentData[4] = GameData.raceGetMoney;
		this.currentData[5] = GameData.hasMotoNum;
		this.currentData[6] = GameData.buyColorNum;
		this.currentData[7] = GameData.upgradeNum;
	}

	public void refreshUI()
	{
		this.completeIndexList.Clear();
		this.canGetIndexList.Clear();
		this.normalIndexList.Clear();
		for (int i = 0; i < AchievementCount; i++)
		{
			// A row is complete once its next tier index reaches its tier count, e.g. index 3 with
			// num 3. Tier arrays are not read for such rows, so the index stays in range.
			if (GameData.nextAchievementGetIndex[i] >= AchievementData.achievementItems[i].num)
			{
				this.lockIcon[i].mainTexture = this.unlockTexture;
				this.description[i].text = this.completeStr;
				this.description[i].width = (int)this.completeSize.x;
				this.description[i].height = (int)this.completeSize.y;
				this.progress[i].value = 1f;
				this.progressTXT[i].gameObject.SetActiveRecursively(false);
				this.btGetBonus[i].gameObject.SetActiveRecursively(false);
				this.completeIndexList.Add(i);
			}
			else
			{
				// A row is claimable when the highest reached tier is at least the next unclaimed
				// one. Otherwise its button is disabled and the lock texture is shown.
				if (GameData.canGetAchievementIndex[i] >= GameData.nextAchievementGetIndex[i])
				{
					this.lockIcon[i].mainTexture = this.unlockTexture;
					this.btGetBonus[i].isEnabled = true;
					this.canGetIndexList.Add(i);
				}
				else
				{
					this.lockIcon[i].mainTexture = this.lockTexture;
					this.btGetBonus[i].isEnabled = false;
					this.normalIndexList.Add(i);
				}
				// Gives the fraction toward the current tier's target, e.g. 150 of 300 gives 0.5
				// and the text '150/300'.
				this.progress[i].value = (float)this.currentData[i] / AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]];
				this.progressTXT[i].text = this.currentData[i].ToString() + "/" + AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]].ToString();
				this.bonusValue[i] = AchievementData.achievementItems[i].reward[GameData.nextAchievementGetIndex[i]];
				this.bonusValueTXT[i].text = this.bonusValue[i].ToString();
				// The content text must contain '('. The target replaces the first '(' and any
				// text after a second '(' is dropped, e.g. 'A(B' with target 500 becomes 'A500B'.
				string[] parts = AchievementData.achievementItems[i].content.Split(new char[]
				{
					'('
				});
				this.description[i].text = parts[0] + AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]].ToString() + parts[1];
			}
		}
		// num keeps counting through all three loops, so names run on across groups. With two
		// claimable, three locked and three completed rows, the groups get item00-01, item02-04
		// and item05-07, so name order lists claimable rows first.
		int num = 0;
		for (int j = 0; j < this.canGetIndexList.Count; j++)
		{
			this.item[this.canGetIndexList[j]].name = "item" + num.ToString("00");
			num++;
		}
		for (int k = 0; k < this.normalIndexList.Count; k++)
		{
			this.item[this.normalIndexList[k]].name = "item" + num.ToString("00");
			num++;
		}
		for (int l = 0; l < this.completeIndexList.Count; l++)
		{
			this.item[this.completeIndexList[l]].name = "item" + num.ToString("00");
			num++;
		}
	}

	private void loadLockIcon()
	{
		this.lockTexture = (Resources.Load("UITexture/locked_achievement") as Texture);
		this.unlockTexture = (Resources.Load("UITexture/unlock_achievement") as Texture);
	}

	public void show()
	{
		base.transform.parent = UIControlInMainMenu.instance.transform;
		this.normaliseScale();
		this.setCurrentData();
		this.loadLockIcon();
		this.refreshUI();
	}

	public void hide()
	{
		// Destroying the panel runs OnDestroy, which clears the static instance.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void normaliseScale()
	{
		// Includes the panel's own transform, so every transform is set to unit scale before the
		// scroll width is adjusted.
		Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].localScale = Vector3.one;
		}
		if (MainMenuGameControl.instance != null)
		{
			this.thisRoot = MainMenuGameControl.instance.thisRoot;
		}
		else if (GameController.instance != null)
		{
			this.thisRoot = GameController.instance.thisRoot;
		}
		if (this.thisRoot != null)
		{
			// Scales the scroll width by the root's aspect over the screen's aspect. Example: an
			// 800x480 root on a 1280x720 screen gives 800*720/(480*1280) = 0.9375.
			this.scroll.localScale = new Vector3((float)this.thisRoot.manualWidth * Screen.height / (this.thisRoot.manualHeight * Screen.width), 1f, 1f);
		}
	}
}
