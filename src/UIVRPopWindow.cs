/*
 * Single-button notice. OK plays the press sound, has the main menu controller hide the window and
 * re-enables home page control if a home page exists. show reparents the window under the menu UI
 * root and resets local scales to one. instance is cleared on destroy.
 */
using UnityEngine;

public class UIVRPopWindow : MonoBehaviour
{
    public static UIVRPopWindow instance;

    public UIButton btOK;

    void Awake()
    {
        instance = this;

        UIEventListener.Get(btOK.gameObject).onClick = ok;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void ok(GameObject go)
    {
        AudioController.instance.play(AudioType.Button_Press);

        MainMenuGameControl.instance.hideVrPopWindow();
        if(UIHomePage.instance != null){
            UIHomePage.instance.enableControl();
        }
    }

    public void show()
    {
        transform.parent = UIControlInMainMenu.instance.transform;

        normaliseScale();
    }

    public void hide()
    {
        Destroy(gameObject);
    }

    private void normaliseScale()
    {
        Transform[] allObj = transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < allObj.Length; ++i) {
            allObj[i].localScale = Vector3.one;
        }
    }
}
