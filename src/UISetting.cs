/*
 * Settings panel for the sound, music and notification toggles. Each button handler flips the
 * matching GameData flag, updates the label and icon, and saves the data. For sound and music it
 * also starts a slide of the switch background, which Update moves each frame until it reaches the
 * on or off x position. show attaches the panel under the menu UI root, resets child scales and
 * calls refreshUI, which places the switches at their end positions without sliding.
 */
using UnityEngine;

public class UISetting : MonoBehaviour
{
    public static UISetting instance = null;

    public GameObject btClose = null;
    public GameObject btSoundSwitch = null;
    public GameObject btMusicSwitch = null;
    public GameObject btNotificationSwitch = null;
    public GameObject noSoundIcon = null;
    public GameObject noMusicIcon = null;
    public GameObject notificationSelectedIcon = null;

    public Transform soundSwitchBack = null;
    public Transform musicSwitchBack = null;

    public UILabel soundSwitchLabel = null;
    public UILabel musicSwitchLabel = null;

    /// <summary>
    /// Local positions of a switch background when on and off. Only their x drives the slide, while
    /// refreshUI assigns the whole positions directly.
    /// </summary>
    public Vector3 onLocalPos = Vector3.zero;
    public Vector3 offLocalPos = Vector3.zero;

    /// <summary>
    /// True while the matching background is still sliding toward its target x in Update.
    /// </summary>
    private bool playSoundAnim = false;
    private bool playMusicAnim = false;

    /// <summary>
    /// Signed slide speed in units per second: minus switchMoveSpeed toward off, plus
    /// switchMoveSpeed toward on.
    /// </summary>
    private float currentSoundSpeed = 0.0f;
    private float currentMusicSpeed = 0.0f;

    public float switchMoveSpeed = 50.0f;

    /// <summary>
    /// Target x for the current slide, copied from offLocalPos or onLocalPos.
    /// </summary>
    private float soundMaxPosx = 0.0f;
    private float musicMaxPosx = 0.0f;

    void Awake()
    {
        instance = this;

        // The button objects must be assigned before Awake runs, since each one gets its click
        // handler here.
        UIEventListener.Get(btClose).onClick = close;
        UIEventListener.Get(btSoundSwitch).onClick = soundSwitch;
        UIEventListener.Get(btMusicSwitch).onClick = musicSwitch;
        UIEventListener.Get(btNotificationSwitch).onClick = notificationSwitch;
    }

    private void soundSwitch(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);

        // The flag is flipped first, so the persisting calls at the end write the new value.
        if (GameData.isSoundOn) {
            GameData.isSoundOn = false;

            soundSwitchLabel.text = "off";
            noSoundIcon.SetActiveRecursively(true);

            currentSoundSpeed = - switchMoveSpeed;

            soundMaxPosx = offLocalPos.x;
        }
        else {
            GameData.isSoundOn = true;

            soundSwitchLabel.text = "on";
            noSoundIcon.SetActiveRecursively(false);

            currentSoundSpeed = switchMoveSpeed;

            soundMaxPosx = onLocalPos.x;
        }

        playSoundAnim = true;

        // The new value is stored and saved on every toggle.
        GameData.setIsSoundOn(GameData.isSoundOn);
        GameData.saveData();
    }

    private void musicSwitch(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);

        if (GameData.isMusicOn) {
            GameData.isMusicOn = false;

            musicSwitchLabel.text = "off";
            noMusicIcon.SetActiveRecursively(true);

            currentMusicSpeed = - switchMoveSpeed;

            musicMaxPosx = offLocalPos.x;

            // Turning music off also stops the menu track, and turning it on starts the track
            // again below.
            AudioController.instance.stop(AudioType.Menu);
        }
        else {
            GameData.isMusicOn = true;

            musicSwitchLabel.text = "on";
            noMusicIcon.SetActiveRecursively(false);

            currentMusicSpeed = switchMoveSpeed;

            musicMaxPosx = onLocalPos.x;

            AudioController.instance.play(AudioType.Menu);
        }

        playMusicAnim = true;

        GameData.setIsMusicOn(GameData.isMusicOn);
        GameData.saveData();
    }

    private void notificationSwitch(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);

        if (GameData.isNotificationOn) {
            GameData.isNotificationOn = false;

            notificationSelectedIcon.SetActiveRecursively(false);

            // Turning notifications off also calls Platform.cancelAllNotification; turning them on
            // makes no further call here.
            Platform.cancelAllNotification();
        }
        else {
            GameData.isNotificationOn = true;

            notificationSelectedIcon.SetActiveRecursively(true);
        }

        GameData.setIsNotificationOn(GameData.isNotificationOn);
        GameData.saveData();
    }

    private void close(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);

        MainMenuGameControl.instance.hideSetting();
    }

    void Update()
    {
        if (playSoundAnim) {
            float posx = soundSwitchBack.localPosition.x;

            posx += Time.deltaTime * currentSoundSpeed;

            // The slide stops once the magnitude of x reaches the target's. With on at x 30 and
            // off at -30, a slide from 30 at -50 per second passes through 0 and is clamped to
            // exactly -30.
            if (Mathf.Abs(posx) >= Mathf.Abs(soundMaxPosx)) {
                posx = soundMaxPosx;

                playSoundAnim = false;
            }

            soundSwitchBack.localPosition = new Vector3(posx, soundSwitchBack.localPosition.y, 0.0f);
        }

        if (playMusicAnim) {
            float posx = musicSwitchBack.localPosition.x;

            posx += Time.deltaTime * currentMusicSpeed;

            if (Mathf.Abs(posx) >= Mathf.Abs(musicMaxPosx)) {
                posx = musicMaxPosx;

                playMusicAnim = false;
            }

            musicSwitchBack.localPosition = new Vector3(posx, musicSwitchBack.localPosition.y, 0.0f);
        }
    }

    public void show()
    {
        // Setting parent keeps the world transform, so local scales may change; normaliseScale
        // then sets them back to one.
        transform.parent = UIControlInMainMenu.instance.transform;

        normaliseScale();
        refreshUI();
    }

    private void refreshUI()
    {
        if (GameData.isSoundOn) {
            noSoundIcon.SetActiveRecursively(false);

            soundSwitchBack.localPosition = onLocalPos;

            soundSwitchLabel.text = "on";
        }
        else {
            noSoundIcon.SetActiveRecursively(true);

            soundSwitchBack.localPosition = offLocalPos;

            soundSwitchLabel.text = "off";
        }

        if (GameData.isMusicOn) {
            noMusicIcon.SetActiveRecursively(false);

            musicSwitchBack.localPosition = onLocalPos;

            musicSwitchLabel.text = "on";
        }
        else {
            noMusicIcon.SetActiveRecursively(true);

            musicSwitchBack.localPosition = offLocalPos;

            musicSwitchLabel.text = "off";
        }

        if (GameData.isNotificationOn) {
            notificationSelectedIcon.SetActiveRecursively(true);
        }
        else {
            notificationSelectedIcon.SetActiveRecursively(false);
        }
    }

    public void hide()
    {
        Destroy(gameObject);
    }

    private void normaliseScale()
    {
        // This overload returns the root itself and only active descendants, so inactive children
        // keep their scale.
        Transform[] allObj = transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < allObj.Length; ++i) {
            allObj[i].localScale = Vector3.one;
        }
    }
}
