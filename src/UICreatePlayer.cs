/*
 * Name-entry panel opened from the main menu. Its button stores the typed name, or a default when
 * the field is blank, marks the name as created, saves, and then destroys the panel.
 */
using UnityEngine;

public class UICreatePlayer : MonoBehaviour
{

    public UIButton btCreate;
    public UIInput inputField;

    public static UICreatePlayer instance;


    void Awake()
    {
        instance = this;
        UIEventListener.Get(btCreate.gameObject).onClick = createPlayer;
    }

    void OnDestroy()
    {
        instance = null;
    }


    /// <summary>
    /// Null or whitespace-only input falls back to "Player"; otherwise the field value is stored
    /// untrimmed, so "  Bob " keeps its spaces while "   " becomes "Player". The name and the
    /// created flag are set both on the static fields and through their setters before saveData.
    /// </summary>
    void createPlayer(UnityEngine.GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        if (!validateFormat())
        {
            GameData.playerName = "Player";
        }
        else
        {
            GameData.playerName = inputField.value;
        }
        GameData.setPlayerName(GameData.playerName);
        GameData.hasCreateName = true;
        GameData.setHasCreateName(true);
        GameData.saveData();
        if (UIHomePage.instance != null)
        {
            UIHomePage.instance.enableControl();
        }
        hide();
    }

    /// <summary>
    /// 如果检测到空格，返回false
    /// </summary>
    /// <returns>判断值</returns>
    private bool validateFormat()
    {
        // Returns false only for null, empty or whitespace-only text; a name with spaces inside or
        // around it still passes.
        string name = inputField.value;
        if (name == null)
        {
            return false;
        }
        name = name.Trim();
        if (name.CompareTo(string.Empty) == 0)
        {
            return false;
        }
        return true;
    }

    public void show()
    {
        // Assigning transform.parent keeps the world scale, so local scales are reset to one
        // afterwards.
        transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
    }

    public void hide()
    {
        // Destroy takes effect at the end of the frame; OnDestroy then clears instance, after
        // which Escape on the home page is no longer swallowed.
        TurtorialManager.instance.onHintCareerMode();
        UnityEngine.Object.Destroy(gameObject);
    }
    private void normaliseScale()
    {
        // GetComponentsInChildren includes this object's own transform, so the root is reset as
        // well.
        Transform[] transforms = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < transforms.Length; i++)
        {
            transforms[i].localScale = Vector3.one;
        }
    }
}
