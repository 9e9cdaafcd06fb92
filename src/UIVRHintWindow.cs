/*
 * Two-button prompt. OK restores home page control and loads the VRMode level, and Cancel hides
 * the window through the main menu controller and then restores control. instance points at the
 * live window and is cleared on destroy. show reparents the window under the menu UI root and sets
 * the local scale of the root and each active descendant to one.
 */
using UnityEngine;

public class UIVRHintWindow : MonoBehaviour
{
    public static UIVRHintWindow instance;

    public UIButton btOK;
    public UIButton btCancle;

    void Awake()
    {
        instance = this;

        UIEventListener.Get(btOK.gameObject).onClick = ok;
        UIEventListener.Get(btCancle.gameObject).onClick = cancel;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void ok(GameObject go)
    {
        AudioController.instance.play(AudioType.Button_Press);

		if(UIHomePage.instance != null){
            UIHomePage.instance.enableControl();
		}

        // Unlike cancel, OK does not ask the controller to hide the window before loading.
        VRLoading.loadLevel("VRMode");
    }

    private void cancel(GameObject go)
    {
        AudioController.instance.play(AudioType.Button_Press);

        MainMenuGameControl.instance.hideVrHintWindow();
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
