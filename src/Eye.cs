/*
 * Sends the attached camera's rendering into the assigned render texture at start.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
    private Camera eyeCam;
    public RenderTexture stereoScreen;

    void Start()
    {
        eyeCam = transform.GetComponent<Camera>();
        eyeCam.targetTexture = stereoScreen;
    }
}
