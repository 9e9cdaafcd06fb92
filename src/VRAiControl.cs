/*
 * Spawns and recycles AI traffic cars around the player. When the camera controller sets
 * canSpawnAiCar, Update runs one spawn pass over the lanes. canSetCar decides each lane by a
 * random roll against the current road's rate and a per-pass cap, and VRAiPool places the chosen
 * cars. In every frame that is not stopped, cars that have moved out of range go back to the pool.
 */
using UnityEngine;

public class VRAiControl : MonoBehaviour
{
    /// <summary>
    /// Spawn probability for each road index; indices past the end use the last entry.
    /// </summary>
    public float[] spawnAiCarRate;
    private int currentIndex = 0;
    private int hasSetCarCount = 0;

    public static VRAiControl instance;

    /// <summary>
    /// World x of the four lanes. In every branch, cars in lanes 0 and 1 are turned 180 degrees
    /// about y.
    /// </summary>
    private float[] aiPosx = new float[]{ 26.0f, 31.0f, 36.0f, 41.0f };
    private float aiCarHeight = 0.2f;

    /// <summary>
    /// Set when a lane got a car in a pass. The next pass that visits the lane skips it and clears
    /// the flag, so a lane never gets cars in two visiting passes in a row.
    /// </summary>
    private bool[] hasSpawnCar = new bool[4];

    private float frontSpawnPosz = 200.0f;     // AI车距离玩家的距离
    private float backSpawnPosz = 10.0f;      // AI车距离玩家的距离

    private float carLength = 20.0f;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        // While stopped or crashing, neither spawning nor recycling runs.
        if (VRCameraController.instance.hasStop || VRCameraController.instance.isPlayCrashAnim) {
            return;
        }

        if (VRCameraController.instance.canSpawnAiCar) {

            // The per-pass cap in canSetCar counts from zero for each pass.
            hasSetCarCount = 0;

            currentIndex = VRGameController.instance.currentRoadIndex;
            if (currentIndex >= spawnAiCarRate.Length) {
                currentIndex = spawnAiCarRate.Length - 1;
            }

            //  Old one Lane
            if (VRCameraController.instance.currentSpeed < VRGameController.instance.aiMoveSpeed) {         // 相对速度相反
                // Player slower than the AI cars: with the right side flag only lanes 0 to 2 are
                // tried. Lanes 0 and 1 spawn 200 ahead, and lane 2 spawns 10 behind, so it catches
                // up.
                if (VRCameraController.instance.isCollideRightSide) {
                    for (int i = 0; i < 3; ++i) {
                        if (canSetCar() && !hasSpawnCar[i]) {
                            Vector3 eulerAngle = Vector3.zero;
                            Vector3 position = new Vector3(aiPosx[i], aiCarHeight,
                                                           VRCameraController.instance.transform.position.z - backSpawnPosz);

                            if (i != 2) {
                                eulerAngle = Vector3.up * 180;
                                position = new Vector3(aiPosx[i], aiCarHeight,
                                                              VRCameraController.instance.transform.position.z + frontSpawnPosz);
                            }

                            VRAiPool.instance.setAiCar(position, eulerAngle);

                            hasSetCarCount++;
                            hasSpawnCar[i] = true;
                        }
                        else {
                            hasSpawnCar[i] = false;
                        }
                    }
                }
                else if (VRCameraController.instance.isCollideLeftSide) {
                    // With the left side flag all four lanes are tried, and lanes 2 and 3 spawn 10
                    // behind. If neither flag is set, nothing spawns, but the request is still
                    // cleared below.
                    for (int i = 0; i < 4; ++i) {
                        if (canSetCar() && !hasSpawnCar[i]) {
                            Vector3 eulerAngle = Vector3.zero;
                            Vector3 position = new Vector3(aiPosx[i], aiCarHeight,
                                                           VRCameraController.instance.transform.position.z - backSpawnPosz);
                            if (i < 2) {
                                eulerAngle = Vector3.up * 180;
                                position = new Vector3(aiPosx[i], aiCarHeight,
                                                              VRCameraController.instance.transform.position.z + frontSpawnPosz);
                            }

                            VRAiPool.instance.setAiCar(position, eulerAngle);

                            hasSetCarCount++;
                            hasSpawnCar[i] = true;
                        }
                        else {
                            hasSpawnCar[i] = false;
                        }
                    }
                }
            }
            else {        //  Appear Beyond
                // Player at least as fast as the AI cars: every chosen car appears 200 ahead, to
                // be overtaken.
                for (int i = 0; i < 4; ++i) {
                    if (canSetCar() && !hasSpawnCar[i]) {
                        Vector3 eulerAngle = Vector3.zero;
                        Vector3 position = new Vector3(aiPosx[i], aiCarHeight,
                                                                                           VRCameraController.instance.transform.position.z + frontSpawnPosz);
                        if (i < 2) {
                            eulerAngle = Vector3.up * 180;
                        }

                        VRAiPool.instance.setAiCar(position, eulerAngle);

                        hasSpawnCar[i] = true;
                        hasSetCarCount++;
                    }
                    else {
                        hasSpawnCar[i] = false;
                    }
                }
            }

            // Clearing the request means each setting of canSpawnAiCar produces exactly one pass.
            VRCameraController.instance.canSpawnAiCar = false;
        }


        for (int i = 0; i < VRAiPool.instance.usingList.Count; ++i) {
            if (VRCameraController.instance.currentSpeed < VRGameController.instance.aiMoveSpeed) {
                // Slower player: a car goes back to the pool once it is more than 201 ahead.
                if (VRCameraController.instance.transform.position.z + frontSpawnPosz + 1.0f < VRAiPool.instance.usingList[i].position.z) {
                    VRAiPool.instance.recycleAiCar(VRAiPool.instance.usingList[i]);
                }
            }
            else {
                // Otherwise a car goes back once the player is more than half a car length, 10,
                // past its z.
                if (VRCameraController.instance.transform.position.z > (VRAiPool.instance.usingList[i].position.z + carLength * 0.5f)) {
                    VRAiPool.instance.recycleAiCar(VRAiPool.instance.usingList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Draws a roll in [0, 1] on every call, and allows a car only while the pass count is under
    /// the cap and the roll is at most the road's rate. The cap is 1 car for road index 0, 2 for
    /// index 1, and 2 for index 2 or more.
    /// </summary>
    private bool canSetCar()
    {
        float p = Random.Range(0.0f, 1.0f);

        if (currentIndex < 2) {
            if (hasSetCarCount >= (currentIndex + 1)) {
                return false;
            }

            if (p <= spawnAiCarRate[currentIndex]) {
                return true;
            }
        }
        else {
            if (hasSetCarCount >= 2) {
                return false;
            }

            if (p <= spawnAiCarRate[currentIndex]) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears only this class's counters and lane flags; cars already placed stay in VRAiPool's
    /// lists.
    /// </summary>
    public void reset()
    {
        currentIndex = 0;
        hasSetCarCount = 0;
        for (int i = 0; i < 4; ++i) {
            hasSpawnCar[i] = false;
        }
    }
}
