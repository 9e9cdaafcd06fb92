/*
 * Fixed pool of AI cars from carList. useableList holds the free, inactive cars and usingList the
 * active ones, and setAiCar and recycleAiCar move cars between the two. Start recycles everything,
 * so every car begins inactive and free.
 */
using UnityEngine;
using System.Collections.Generic;

public class VRAiPool : MonoBehaviour
{
    public static VRAiPool instance;

    public List<Transform> carList = new List<Transform>();

    [HideInInspector]
    public List<Transform> usingList = new List<Transform>();
    [HideInInspector]
    public List<Transform> useableList = new List<Transform>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void Start()
    {
        recycleAllCar();
    }

    public void setAiCar(Vector3 pos, Vector3 eulerAngle)
    {
        // With no free car, the spawn request is dropped without notice.
        if (useableList.Count < 1) {
            return;
        }

        // Takes the front free car. Recycled cars go to the back, so the free cars are reused in
        // first in, first out order.
        useableList[0].gameObject.SetActiveRecursively(true);
        useableList[0].position = pos;
        useableList[0].eulerAngles = eulerAngle;

        usingList.Add(useableList[0]);
        useableList.RemoveAt(0);
    }

    public void recycleAiCar(Transform aiCar)
    {
        aiCar.gameObject.SetActiveRecursively(false);

        useableList.Add(aiCar);
        usingList.Remove(aiCar);
    }

    public void recycleAllCar()
    {
        usingList.Clear();
        useableList.Clear();

        for (int i = 0; i < carList.Count; ++i) {
            carList[i].gameObject.SetActiveRecursively(false);
            useableList.Add(carList[i]);
        }
    }

    public void setOriginPos(float deltaPosz)
    {
        for (int i = 0; i < usingList.Count; ++i) {
            // Shifts each active car back by deltaPosz along world z.
            usingList[i].position -= Vector3.forward * deltaPosz;
        }
    }

    public void reset()
    {
        recycleAllCar();
    }
}
