/*
 * Drives the main menu's panel switching and its Escape key. Every panel is a prefab loaded from
 * Resources under UI/ on first use and afterwards reached through its static instance field, so
 * each show method instantiates only while that field is null and then calls show on it.
 * Full-screen sections (home page, moto selection, quick start, career, gold, money, achievement)
 * replace one another: each switch hides the other sections, frees unused assets, then brings up
 * its target, with UIPublic shown alongside every section but the home page. Home-page dialogs
 * instead disable UIHomePage input while open and re-enable it on close. The isShow flags are
 * never set to true here; Update reads and clears them to decide what Escape closes.
 */
using UnityEngine;
using System;

public class UIControlInMainMenu : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; other classes reach this controller through it, and
    /// UICreatePlayer parents itself under its transform.
    /// </summary>
    public static UIControlInMainMenu instance;


    /// <summary>
    /// Escape checks the achievement, gold and money flags only when isShowPopWindow is false,
    /// testing gold first, then money, then achievement; clearing one re-applies the current game
    /// state rather than moving to another.
    /// </summary>
    [HideInInspector]
    public bool isShowAchievement = false;
    [HideInInspector]
    public bool isShowGold = false;
    [HideInInspector]
    public bool isShowMoney = false;
    /// <summary>
    /// Master flag for the pop window. While it is true, Escape tests the gold-not-enough,
    /// money-not-enough and video-reward flags in that order, and does nothing at all if none of
    /// them is set.
    /// </summary>
    [HideInInspector]
    public bool isShowPopWindow = false;
    [HideInInspector]
    public bool isShowMoneyNotEnoughPop = false;
    [HideInInspector]
    public bool isShowGoldNotEnoughPop = false;

    [HideInInspector]
    public bool isShowVideoReward = false;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // Clearing the field here stops it from pointing at this object once it has been
        // destroyed.
        instance = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is resolved in a fixed priority: blockers first, then the pop window, then the
        // gold, money and achievement flags, then back navigation by GlobalData.gameState. Only
        // the first matching branch acts on each press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // While a FakeLoading instance exists or the tutorial is running, Escape is ignored
            // completely.
            if (FakeLoading.instance != null)
            {
                return;
            }
            if (TurtorialManager.instance.isInTurtorial)
            {
                return;
            }
            if (instance.isShowPopWindow)
            {
                //hide the show window
                if (instance.isShowGoldNotEnoughPop)
                {

                    // Both the specific flag and the master flag are cleared, so the next press
                    // falls through to the later branches instead of trying to close the pop
                    // window again.
                    instance.isShowGoldNotEnoughPop = false;
                    instance.isShowPopWindow = false;
                    MainMenuGameControl.instance.hidePopWindow();
                    // Re-enables whichever of UIPublic and UISelectMoto exist, then re-applies the
                    // current game state with false as the second argument.
                    if (UIPublic.instance != null)
                    {
                        UIPublic.instance.enableControl();
                    }
                    if (UISelectMoto.instance != null)
                    {
                        UISelectMoto.instance.enableControl();
                    }
                    MainMenuGameControl.instance.setState(GlobalData.gameState, false);
                }
                else if (instance.isShowMoneyNotEnoughPop)
                {

                    // Same steps as the gold-not-enough case above.
                    instance.isShowMoneyNotEnoughPop = false;
                    instance.isShowPopWindow = false;
                    MainMenuGameControl.instance.hidePopWindow();
                    if (UIPublic.instance != null)
                    {
                        UIPublic.instance.enableControl();
                    }
                    if (UISelectMoto.instance != null)
                    {
                        UISelectMoto.instance.enableControl();
                    }
                    MainMenuGameControl.instance.setState(GlobalData.gameState, false);
                }
                else if (instance.isShowVideoReward)
                {
                    // Unlike the two cases above, this one does not re-apply the game state; it
                    // refreshes the displayed money and gold instead.
                    instance.isShowVideoReward = false;
                    instance.isShowPopWindow = false;
                    MainMenuGameControl.instance.hidePopWindow();
                    if (UIPublic.instance != null)
                    {
                        UIPublic.instance.enableControl();
                        UIPublic.instance.refreshMoneyAndGold();
                    }
                    // Only the first existing panel among UIMoney, UIGold and UISelectMoto gets
                    // its input back, checked in that order. For example, with both UIGold and
                    // UISelectMoto open, only UIGold is re-enabled.
                    if (UIMoney.instance != null)
                    {
                        UIMoney.instance.enableControl();
                    }
                    else if (UIGold.instance != null)
                    {
                        UIGold.instance.enableControl();
                    }
                    else if (UISelectMoto.instance != null)
                    {
                        UISelectMoto.instance.enableControl();
                    }

                }
            }
            else if (instance.isShowGold)
            {
                // The flag is cleared only after setState returns.
                MainMenuGameControl.instance.setState(GlobalData.gameState, false);
                instance.isShowGold = false;
            }
            else if (instance.isShowMoney)
            {
                MainMenuGameControl.instance.setState(GlobalData.gameState, false);
                instance.isShowMoney = false;
            }
            else if (instance.isShowAchievement)
            {
                MainMenuGameControl.instance.setState(GlobalData.gameState, false);
                instance.isShowAchievement = false;
            }
            else if (GlobalData.gameState == GameState.QuickStart)
            {
                // Back navigation: quick start and career both return to the home page, and moto
                // selection returns to career.
                MainMenuGameControl.instance.setState(GameState.HomePage);
            }
            else if (GlobalData.gameState == GameState.CareerUI)
            {
                MainMenuGameControl.instance.setState(GameState.HomePage);
            }
            else if (GlobalData.gameState == GameState.SelectMoto)
            {
                MainMenuGameControl.instance.setState(GameState.CareerUI);
            }
            else if (GlobalData.gameState == GameState.HomePage)
            {
                // On the home page, a showing full-screen small view takes the whole press. An
                // open UICreatePlayer swallows the press, so name entry can only be closed by its
                // own button.
                if (Platform.isFullScreenSmallShowing())
                {
                    Platform.hideFullScreenSmall();
                    return;
                }
                if (UICreatePlayer.instance != null)
                {
                    return;
                }
                // Closes only the first open dialog, checked in the order daily bonus, VR pop, VR
                // hint, setting, sale, exit. The two VR branches re-enable UIHomePage input
                // themselves after the hide call.
                if (UIDailyBonus.instance != null)
                {
                    MainMenuGameControl.instance.hideDailyBonus();
                }
                else if (UIVRPopWindow.instance != null)
                {
                    MainMenuGameControl.instance.hideVrPopWindow();
                    if (UIHomePage.instance != null)
                    {
                        UIHomePage.instance.enableControl();
                    }
                }
                else if (UIVRHintWindow.instance != null)
                {
                    MainMenuGameControl.instance.hideVrHintWindow();
                    if (UIHomePage.instance != null)
                    {
                        UIHomePage.instance.enableControl();
                    }
                }
                else if (UISetting.instance != null)
                {
                    MainMenuGameControl.instance.hideSetting();
                }
                else if (UISale.instance != null)
                {
                    MainMenuGameControl.instance.hideSale();
                }
                else if (UIExit.instance != null)
                {
                    hideExit();
                }
                else
                {
                    // With nothing else open, Escape on the home page opens the exit dialog, so a
                    // second press closes it again through hideExit.
                    showExit();
                }

            }
        }
    }
    /// <summary>
    /// Creates the name-entry panel on first use and disables home page input; UICreatePlayer
    /// re-enables that input when the name is submitted.
    /// </summary>
    public void showCreateName()
    {
        if (UICreatePlayer.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UICreatePlayer"));
        }

        // Instantiate runs the new panel's Awake, which is where UICreatePlayer assigns its static
        // instance, so this second check normally sees the new object. If no instance got set,
        // show is skipped without error.
        if (UICreatePlayer.instance != null)
        {
            UICreatePlayer.instance.show();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }
    }

    /// <summary>
    /// Reached from Escape on the home page when no other dialog is open; home page input stays off
    /// until hideExit.
    /// </summary>
    public void showExit()
    {
        if (UIExit.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIExit"));
        }

        if (UIExit.instance != null)
        {
            UIExit.instance.show();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }
    }

    public void hideExit()
    {
        if (UIExit.instance != null)
        {
            UIExit.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.enableControl();
        }
        // Asks Unity to unload assets that are no longer referenced, then forces a managed garbage
        // collection. Every hide method here ends with this pair, and every section switch runs it
        // between hiding and showing.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Disables home page input before creating the panel, where showExit does it after; either way
    /// input is off once the panel is up.
    /// </summary>
    public void showSetting()
    {
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }
        if (UISetting.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UISetting"));
        }

        if (UISetting.instance != null)
        {
            UISetting.instance.show();
        }
    }

    public void hideSetting()
    {
        if (UISetting.instance != null)
        {
            UISetting.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.enableControl();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


    /// <summary>
    /// Unlike the home-page dialogs, this disables no other panel's input. The Escape handler
    /// re-enables UIPublic, UISelectMoto, UIMoney or UIGold on close.
    /// </summary>
    public void showPopWindow()
    {
        if (UIPopWindow.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPopWindow"));
        }

        if (UIPopWindow.instance != null)
        {
            UIPopWindow.instance.show();
        }
    }

    /// <summary>
    /// Hides only the pop window; it clears none of the isShow flags and restores no panel's input.
    /// </summary>
    public void hidePopWindow()
    {
        if (UIPopWindow.instance != null)
        {
            UIPopWindow.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void showVrHintWindow()
    {
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }

        if (UIVRHintWindow.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIVRHintWindow"));
        }

        if (UIVRHintWindow.instance != null)
        {
            UIVRHintWindow.instance.show();
        }
    }

    /// <summary>
    /// Unlike hideSetting, hideDailyBonus, hideSale and hideExit, this does not re-enable
    /// UIHomePage input, so a caller closing it over the home page must do that itself.
    /// </summary>
    public void hideVrHintWindow()
    {
        if (UIVRHintWindow.instance != null)
        {
            UIVRHintWindow.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void showVrPopWindow()
    {
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }

        if (UIVRPopWindow.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIVRPopWindow"));
        }

        if (UIVRPopWindow.instance != null)
        {
            UIVRPopWindow.instance.show();
        }
    }

    /// <summary>
    /// As with hideVrHintWindow, home page input is left disabled here.
    /// </summary>
    public void hideVrPopWindow()
    {
        if (UIVRPopWindow.instance != null)
        {
            UIVRPopWindow.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Home page input is disabled first, so it is already off while the bonus panel is being
    /// created.
    /// </summary>
    public void showDailyBonus()
    {
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }

        if (UIDailyBonus.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIDailyBonus"));
        }

        if (UIDailyBonus.instance != null)
        {
            UIDailyBonus.instance.show();
        }
    }

    public void hideDailyBonus()
    {
        if (UIDailyBonus.instance != null)
        {
            UIDailyBonus.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.enableControl();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void showSale()
    {
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.disableControl();
        }

        if (UISale.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UISale"));
        }

        if (UISale.instance != null)
        {
            UISale.instance.show();
        }
    }

    public void hideSale()
    {
        if (UISale.instance != null)
        {
            UISale.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.enableControl();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Every other section, including the shared UIPublic panel, is hidden first, then assets are
    /// freed. Only after that is UIHomePage created if needed and shown, so the unload pass runs
    /// before the home page prefab is loaded.
    /// </summary>
    public void showHomePage()
    {
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UIPublic.instance != null)
        {
            UIPublic.instance.hide();
        }
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        if (UIHomePage.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIHomePage"));
        }

        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.show();
        }
    }

    /// <summary>
    /// Leaves UIPublic up while hiding the other sections, then makes sure UIPublic and the moto
    /// selector both exist and shows them, UIPublic first.
    /// </summary>
    public void showSelectMoto()
    {
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }

        if (UISelectMoto.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UISelecteMoto"));
        }

        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.show();
        }
    }

    /// <summary>
    /// Shows the UIQuickStart section together with UIPublic after hiding the other sections.
    /// </summary>
    public void showSelectTrack()
    {
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }

        if (UIQuickStart.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIQuickStart"));
        }

        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.show();
        }
    }

    /// <summary>
    /// Shows the UICareerMode section together with UIPublic after hiding the other sections.
    /// </summary>
    public void showSecondary()
    {
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }

        if (UICareerMode.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UICareerMode"));
        }

        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.show();
        }
    }

    /// <summary>
    /// Gold, money and achievement views switch exactly like the sections: hide the others, free
    /// assets, then show UIPublic and the target. Escape returns from them only if the matching
    /// isShow flag has been set.
    /// </summary>
    public void showGold()
    {
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }


        if (UIGold.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIGold"));
        }

        if (UIGold.instance != null)
        {
            UIGold.instance.show();
        }
    }

    /// <summary>
    /// Hides UIGold first, so switching straight from gold to money leaves only one currency panel
    /// visible.
    /// </summary>
    public void showMoney()
    {
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }

        if (UIMoney.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIMoney"));
        }

        if (UIMoney.instance != null)
        {
            UIMoney.instance.show();
        }
    }

    /// <summary>
    /// Ends with UIAchievement shown over UIPublic, with every other section hidden.
    /// </summary>
    public void showAchievement()
    {
        if (UISelectMoto.instance != null)
        {
            UISelectMoto.instance.hide();
        }
        if (UIQuickStart.instance != null)
        {
            UIQuickStart.instance.hide();
        }
        if (UICareerMode.instance != null)
        {
            UICareerMode.instance.hide();
        }
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.hide();
        }
        if (UIGold.instance != null)
        {
            UIGold.instance.hide();
        }
        if (UIMoney.instance != null)
        {
            UIMoney.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
        if (UIPublic.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPublic"));
        }

        if (UIPublic.instance != null)
        {
            UIPublic.instance.show();
        }


        if (UIAchievement.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIAchievement"));
        }

        if (UIAchievement.instance != null)
        {
            UIAchievement.instance.show();
        }
    }
}
