/*
 * In Awake, scales the attached GUITexture's pixel inset from an 800 by 480 reference layout to
 * the current screen and stores the scale in the static screenScale. For example, on a 1600 by 960
 * screen an inset of (10, 10, 100, 50) becomes (20, 20, 200, 100). Without a GUITexture, only
 * screenScale is set.
 */
using UnityEngine;

public class UIadjustScreen : MonoBehaviour
{
    private float newPosx;
    private float newPosy;
    private float newWidth;
    private float newHeight;

    public static Vector2 screenScale;

    public static float standard_width = 800.0f;
    public static float standard_height = 480.0f;

    private void Awake()
    {
        float scalex = Screen.width / standard_width;
        float scaley = Screen.height / standard_height;

        screenScale = new Vector2(scalex, scaley);

        if (guiTexture) {
            newPosx = guiTexture.pixelInset.x * screenScale.x;
            newPosy = guiTexture.pixelInset.y * screenScale.y;
            newWidth = guiTexture.pixelInset.width * screenScale.x;
            newHeight = guiTexture.pixelInset.height * screenScale.y;

            guiTexture.pixelInset = new Rect(newPosx, newPosy, newWidth, newHeight);
        }
    }
}
