/*
 * Moves the car along its own forward axis each frame at the AI speed read once at Start, pausing
 * while the camera controller reports a stop.
 */
using UnityEngine;

public class VRAiMoveControl : MonoBehaviour
{
    private float moveSpeed = 0.0f;

    private Transform thisTransform;

    private void Start()
    {
        moveSpeed = VRGameController.instance.aiMoveSpeed;

        thisTransform = transform;
    }

    private void Update()
    {
        if (VRCameraController.instance.hasStop) {
            return;
        }

        thisTransform.position += thisTransform.forward * moveSpeed * Time.deltaTime;
    }
}
