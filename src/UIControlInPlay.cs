/*
 * Controls the in-race UI. A hidden UIPause is made to exist as soon as the controller wakes,
 * Escape maps to pause, resume or leaving the results screen, and three methods switch which of
 * the play, pause and complete panels is active. Escape goes through GameController.setState
 * rather than calling the panel switches directly, and each switch ends by unloading unused assets
 * and forcing a garbage collection.
 */
using UnityEngine;

public class UIControlInPlay : MonoBehaviour
{
    public static UIControlInPlay instance;

    void Awake()
    {
        instance = this;
        InitPause();
    }

    void OnDestroy()
    {
        instance = null;
    }


    /// <summary>
    /// Creates the pause panel up front and hides it at once, so it already exists at the first
    /// pause. This relies on the panel's Awake setting UIPause.instance during Instantiate.
    /// </summary>
    private void InitPause()
    {
        //在场景里初始化UIPause 
        if (UIPause.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPause"));
        }
        UIPause.instance.hide();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (FakeLoading.instance != null)
            {
                return;
            }
            if (TurtorialManager.instance.isInTurtorial)
            {
                return;
            }
            // Escape does nothing before the race has started, as well as during fake loading or
            // the tutorial.
            if (!GameController.instance.startRace)
            {
                return;
            }
            // Escape toggles between Play and Pause through GameController.
            if (GlobalData.gameState == GameState.Play)
            {
                GameController.instance.setState(GameState.Pause);
            }
            else if (GlobalData.gameState == GameState.Pause)
            {
                GameController.instance.setState(GameState.Play);
            }
            else if (GlobalData.gameState == GameState.Complete)
            {
                if (Platform.isFullScreenSmallShowing())
                {
                    Platform.hideFullScreenSmall();
                    return;
                }
                // On the results screen, an open rating dialog is closed first and the complete
                // panel's input restored. Only with no dialog open does Escape save all data and
                // leave, going to QuickStart after a quick race and to CareerUI for any other race
                // type.
                if (UIRate.instance != null)
                {
                    if (UIComplete.instance != null)
                    {
                        UIComplete.instance.enableControl();
                    }
                    UIRate.instance.hide();
                }
                else
                {
                    GameData.saveAllData();
                    if (GlobalData.currentRaceType == RaceType.QuickRace)
                    {
                        GameController.instance.setState(GameState.QuickStart);
                    }
                    else
                    {
                        GameController.instance.setState(GameState.CareerUI);
                    }

                }
            }

        }
    }


    public void reset()
    {
        UIPlay.instance.reset();
    }


    /// <summary>
    /// Does not create UIPlay; if it is missing, only the pause and complete panels are hidden.
    /// </summary>
    public void showUIPlay()
    {
        if (UIPlay.instance != null)
        {
            UIPlay.instance.show();
            UIPlay.instance.enableControl();
        }
        if (UIPause.instance != null)
        {
            UIPause.instance.hide();
        }
        if (UIComplete.instance != null)
        {
            UIComplete.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void showPause()
    {

        Debug.LogError("pause show start");
        if (UIPause.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIPause"));
        }

        if (UIPause.instance != null)
        {
            UIPause.instance.show();
        }
        if (UIPlay.instance != null)
        {
            // UIPlay is both disabled and hidden while paused.
            UIPlay.instance.disableControl();
            UIPlay.instance.hide();
        }
        if (UIComplete.instance != null)
        {
            UIComplete.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void showComplete()
    {
        if (UIComplete.instance == null)
        {
            UnityEngine.Object.Instantiate(Resources.Load("UI/UIComplete"));

        }

        if (UIComplete.instance != null)
        {
            UIComplete.instance.show();
        }
        if (UIPlay.instance != null)
        {
            // UIPlay stays visible behind the results, but its input is disabled.
            UIPlay.instance.disableControl();
        }
        if (UIPause.instance != null)
        {
            UIPause.instance.hide();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

}
