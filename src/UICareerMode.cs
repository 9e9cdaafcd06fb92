/*
 * Builds the career level list: forty cards instantiated under a scrolling grid, each showing
 * track, race type, level number, lock state and best rank, and each starting its level on click.
 * show() builds the cards, then on a later frame centres the grid near the last unlocked level,
 * hides the scroll view and re-shows it two frames after that. When the last race has just
 * unlocked a level, that card plays an unlock effect run by Update. All controls stay off until
 * completeUnlock runs.
 */
using System;
using UnityEngine;

public class UICareerMode : MonoBehaviour
{
	public UIButton[] btSelectTrack;

	public UILevelItem[] levelItem;

	public UnityEngine.Object itemPrefab;

	public Transform grid;

	private UICenterOnChild uiGridCenter;

	public UIScrollView thisScrollView;

	private UIWidget thisWidget;

	public GameObject scrollView;

	private int levelCount;

	public static UICareerMode instance;

	[HideInInspector]
	public UIRoot thisRoot;

	public Transform scroll;

	/// <summary>
	/// Indexed by a level's trackID, in the same order as trackName.
	/// </summary>
	private Texture[] trackTexture = new Texture[9];

	private Texture[] raceIconTexture = new Texture[3];

	private Texture[] cupTexture = new Texture[3];

	private string[] trackName = new string[]
	{
		"mountain_city",
		"Holland_city",
		"AGT_city",
		"indiana_city",
		"Brazil01_city",
		"Brazil02_city",
		"Japan_city",
		"Mala_city",
		"Italy_city"
	};

	private string[] raceIconName = new string[]
	{
		"Normal",
		"KnockOut",
		"TimeLimit"
	};

	private Vector2[] raceIconSize = new Vector2[]
	{
		new Vector2(63f, 49f),
		new Vector2(63f, 49f),
		new Vector2(63f, 49f)
	};

	private string[] cupName = new string[]
	{
		"goldCup",
		"silverCup",
		"bronzeCup"
	};

	/// <summary>
	/// Index of the card just before the first locked level. It is set at the end of show, before
	/// the delayed centring reads it.
	/// </summary>
	private int lastUnlockIndex;

	private bool isUnlockLevel;

	/// <summary>
	/// Glare fill gained per second; at 5, the fill goes from 0 to 1 in 0.2 s.
	/// </summary>
	public float unlockFillAmountChangeSpeed = 5f;

	private string[] rankTXT = new string[]
	{
		"1st",
		"2nd",
		"3rd",
		"4th",
		"5th",
		"6th"
	};

	private void Awake()
	{
		UICareerMode.instance = this;
		this.uiGridCenter = this.grid.GetComponent<UICenterOnChild>();
		this.thisWidget = this.grid.GetComponent<UIWidget>();
	}

	private void OnDestroy()
	{
		UICareerMode.instance = null;
	}

	private void selectTrack(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		int num = 0;
		for (num = 0; num < this.btSelectTrack.Length; num++)
		{
			// levelShow names the buttons btTrack0, btTrack1, and so on, so the matching index is
			// also the index into LevelData.levels.
			if (obj.name.CompareTo(this.btSelectTrack[num].name) == 0)
			{
				GlobalData.currentLevel = LevelData.levels[num];
				GlobalData.currentTrackID = GlobalData.currentLevel.trackID;
				GlobalData.currentPlayMethod = (PlayMethod)GlobalData.currentLevel.raceType;
				GameData.setCurrentTrackID(GlobalData.currentTrackID);
				GameData.saveData();
				TurtorialManager.instance.onButtonClick();
				MainMenuGameControl.instance.setState(GameState.SelectMoto);
				break;
			}
		}
	}

	private void Update()
	{
		if (this.isUnlockLevel)
		{
			// Once the glare is full, isUnlockLevel is cleared so this runs once. The lock halves
			// then animate, and completeUnlock follows 0.5 s later to hide the lock and restore
			// input.
			this.levelItem[this.lastUnlockIndex].unlockGlare.fillAmount += Time.deltaTime * this.unlockFillAmountChangeSpeed;
			if (this.levelItem[this.lastUnlockIndex].unlockGlare.fillAmount >= 1f)
			{
				this.isUnlockLevel = false;
				this.levelItem[this.lastUnlockIndex].unlockUp.animation.Play("unlockUpMove");
				this.levelItem[this.lastUnlockIndex].unlockDown.animation.Play("unlockDownMove");
				base.Invoke("completeUnlock", 0.5f);
			}
		}
	}

	private void completeUnlock()
	{
		this.levelItem[this.lastUnlockIndex].lockIcon.SetActiveRecursively(false);
		this.enableControl();
		if (UIPublic.instance != null)
		{
			UIPublic.instance.enableControl();
		}
	}

	public void show()
	{
		base.transform.parent = UIControlInMainMenu.instance.transform;
		this.normaliseScale();
		this.getLevelCount();
		this.levelShow();
		// Runs on a later frame, by which time lastUnlockIndex, set below, is ready for
		// getCurrentCenterLevel.
		base.Invoke("centerCurrentLevel", Time.deltaTime);
		Platform.showFeatureView();
		TurtorialManager.instance.onHintFirstCity();
		this.lastUnlockIndex = this.getLastUnlockLevelindex();
	}

	private void getLevelCount()
	{
		// Fixed at 40; the upper clamp of 38 in getCurrentCenterLevel is this count minus two.
		this.levelCount = 40;
	}

	private void levelShow()
	{
		this.btSelectTrack = new UIButton[this.levelCount];
		this.levelItem = new UILevelItem[this.levelCount];
		this.loadAsset();
		for (int i = 0; i < this.levelCount; i++)
		{
			GameObject item = (GameObject)UnityEngine.Object.Instantiate(this.itemPrefab);
			this.levelItem[i] = item.GetComponent<UILevelItem>();
			this.levelItem[i].transform.parent = this.grid;
			this.levelItem[i].transform.localScale = Vector3.one;
			this.levelItem[i].name = "item" + (i + 1).ToString("00");
			this.levelItem[i].btTrack.name = "btTrack" + i.ToString();
			this.btSelectTrack[i] = this.levelItem[i].btTrack;
			// Lock state and rank are looked up by levelID, which starts at 1, while cards are
			// indexed from 0.
			if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
			{
				this.btSelectTrack[i].isEnabled = false;
				this.levelItem[i].unlockGlare.gameObject.SetActiveRecursively(false);
			}
			else
			{
				this.levelItem[i].lockIcon.SetActiveRecursively(false);
			}
			this.levelItem[i].trackBackground.mainTexture = this.trackTexture[LevelData.levels[i].trackID];
			// raceType runs from 1 to 3; after subtracting one, it picks Normal, KnockOut or
			// TimeLimit.
			this.levelItem[i].raceIcon.mainTexture = this.raceIconTexture[LevelData.levels[i].raceType - 1];
			this.levelItem[i].raceIcon.width = (int)this.raceIconSize[LevelData.levels[i].raceType - 1].x;
			this.levelItem[i].raceIcon.height = (int)this.raceIconSize[LevelData.levels[i].raceType - 1].y;
			this.levelItem[i].raceLabel.text = this.raceIconName[LevelData.levels[i].raceType - 1];
			this.levelItem[i].levelID.text = LevelData.levels[i].levelID.ToString();
			// Ranks 1 to 6 show as text. For example, 2 gives '2nd' with the silver cup, 4 to 6
			// hide the cup, and anything above 6 hides the whole rank display.
			int num = GameData.levelRank[LevelData.levels[i].levelID - 1];
			if (num > 6)
			{
				this.levelItem[i].rankObj.SetActiveRecursively(false);
			}
			else
			{
				this.levelItem[i].rankNum.text = this.rankTXT[num - 1];
				if (num > 3)
				{
					this.levelItem[i].cup.gameObject.SetActiveRecursively(false);
				}
				else
				{
					this.levelItem[i].cup.mainTexture = this.cupTexture[num - 1];
				}
			}
		}
		for (int j = 0; j < this.btSelectTrack.Length; j++)
		{
			UIEventListener.Get(this.btSelectTrack[j].gameObject).onClick = new UIEventListener.VoidDelegate(this.selectTrack);
		}
	}

	private void centerCurrentLevel()
	{
		this.thisWidget.enabled = false;
		Transform centerLevel = this.getCurrentCenterLevel();
		this.uiGridCenter.CenterOn(centerLevel);
		// The centring component is turned off after this one centring, so it no longer acts on
		// the grid.
		this.uiGridCenter.enabled = false;
		NGUITools.SetActive(this.scrollView, false);
		base.Invoke("setScrollActive", Time.deltaTime * 2f);
	}

	private void setScrollActive()
	{
		// NGUITools.SetActive switches children back on recursively, so the lock, glare, rank and
		// cup hiding from levelShow is repeated here.
		NGUITools.SetActive(this.scrollView, true);
		for (int i = 0; i < this.levelCount; i++)
		{
			if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
			{
				this.btSelectTrack[i].isEnabled = false;
				this.levelItem[i].unlockGlare.gameObject.SetActiveRecursively(false);
			}
			else
			{
				this.levelItem[i].lockIcon.SetActiveRecursively(false);
			}
			int num = GameData.levelRank[LevelData.levels[i].levelID - 1];
			if (num > 6)
			{
				this.levelItem[i].rankObj.SetActiveRecursively(false);
			}
			else
			{
				this.levelItem[i].rankNum.text = this.rankTXT[num - 1];
				// This pass hides the cup above 3rd.
				if (num > 3)
				{
					this.levelItem[i].cup.gameObject.SetActiveRecursively(false);
				}
			}
		}
		// The flag is cleared so the effect plays only once. The card's lock is shown again and
		// its glare emptied, so the effect starts from a locked look.
		if (GlobalData.unlockNextLevelSuccess)
		{
			this.levelItem[this.lastUnlockIndex].lockIcon.SetActiveRecursively(true);
			this.levelItem[this.lastUnlockIndex].unlockGlare.fillAmount = 0f;
			this.disableControl();
			if (UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
			this.isUnlockLevel = true;
			GlobalData.unlockNextLevelSuccess = false;
		}
	}

	private void activeWidget()
	{
		this.thisWidget.enabled = true;
	}

	private int getLastUnlockLevelindex()
	{
		int i = 0;
		for (i = 0; i < this.levelCount; i++)
		{
			if (!GameData.isLevelUnlock[i])
			{
				break;
			}
		}
		// Returns the index before the first locked entry: 39 when all 40 are unlocked, -1 when
		// the first is locked. isLevelUnlock is read by position here, not through levelID.
		i--;
		return i;
	}

	private Transform getCurrentCenterLevel()
	{
		int num = this.lastUnlockIndex;
		// Clamped to 1..38, e.g. -1 becomes 1 and 39 becomes 38.
		if (num < 1)
		{
			num = 1;
		}
		else if (num > 38)
		{
			num = 38;
		}
		return this.levelItem[num].transform;
	}

	private void loadAsset()
	{
		for (int i = 0; i < this.trackTexture.Length; i++)
		{
			this.trackTexture[i] = (Resources.Load("UITexture/citys/" + this.trackName[i]) as Texture);
		}
		for (int j = 0; j < this.raceIconTexture.Length; j++)
		{
			this.raceIconTexture[j] = (Resources.Load("UITexture/" + this.raceIconName[j]) as Texture);
		}
		for (int k = 0; k < this.cupTexture.Length; k++)
		{
			this.cupTexture[k] = (Resources.Load("UITexture/" + this.cupName[k]) as Texture);
		}
	}

	public void hide()
	{
		// Closes the feature view that show opened, before the panel is destroyed.
		Platform.hideFeatureView();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void normaliseScale()
	{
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
			this.scroll.localScale = new Vector3((float)this.thisRoot.manualWidth * Screen.height / (this.thisRoot.manualHeight * Screen.width), 1f, 1f);
		}
	}

	public void disableControl()
	{
		for (int i = 0; i < this.btSelectTrack.Length; i++)
		{
			this.btSelectTrack[i].isEnabled = false;
		}
		this.thisScrollView.enabled = false;
	}

	public void enableControl()
	{
		for (int i = 0; i < this.btSelectTrack.Length; i++)
		{
			// Restores each button to its unlock state rather than enabling every button.
			if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
			{
				this.btSelectTrack[i].isEnabled = false;
			}
			else
			{
				this.btSelectTrack[i].isEnabled = true;
			}
		}
		this.thisScrollView.enabled = true;
	}
}
