/*
 * Singleton that owns the active boat and the checkpoint sequence. Awake spawns the selected boat
 * prefab at the spawn area unless a boat already registered itself, then points the follow camera
 * at it. Start gathers the tagged checkpoints, orders them by name and shows only the first.
 * TryToCheckPoint, called from the boat's triggers, accepts them strictly in that order and opens
 * the parking area after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoatManager : SingletonBehaviour<BoatManager> {

    public GameObject[] boats;
    public BoatControl currentBoat;
    public Transform spawnArea;

    public List<Transform> checkpoints = new List<Transform>();

    private Vector3 spawnPosition;
    private int checkpointIdx;
    public bool canPark;

    void Awake()
    {
        if (spawnArea == null)
        {
            spawnArea = GameObject.FindGameObjectWithTag("SpawnArea").transform;
        }

        checkpointIdx = 0;

        if (!currentBoat)
        {
            spawnPosition = spawnArea.position;
            // The prefab's own y is added, so the boat keeps its designed height above the spawn
            // area.
            spawnPosition.y += boats[GameManager.instance.selectedCar].transform.position.y;
            GameObject newBoat = Instantiate(boats[GameManager.instance.selectedCar], spawnPosition, spawnArea.rotation) as GameObject;
            currentBoat = newBoat.GetComponent<BoatControl>();
        }

        Camera.main.GetComponent<CamSmoothFollow>().target = currentBoat.transform;
        Camera.main.GetComponent<CamSmoothFollow>().carFront = currentBoat.transform.FindChild("Front");
    }

    void Start()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("CheckPoint"))
        {
            checkpoints.Add(go.transform);

            go.SetActive(false);
        }
        // string.Compare is culture-aware, so "CP10" sorts before "CP2"; names need equal-width
        // numbering to keep their intended order.
        checkpoints.Sort(delegate(Transform x, Transform y) { return string.Compare(x.gameObject.name, y.gameObject.name); });
        // With no tagged checkpoints, index 0 throws.
        checkpoints[0].gameObject.SetActive(true);
    }

    public bool TryToCheckPoint(Transform checkpoint)
    {
        // Only the currently expected checkpoint is accepted. Any other returns false and stays
        // active.
        if (checkpoints[checkpointIdx] == checkpoint)
        {
            checkpointIdx++;
            // After the last checkpoint, parking is enabled instead of showing another checkpoint.
            if (checkpointIdx == checkpoints.Count)
            {
                canPark = true;
                (FindObjectOfType(typeof(ParkingArea)) as ParkingArea).parkingAreaCenter.gameObject.SetActive(true);
            }
            else checkpoints[checkpointIdx].gameObject.SetActive(true);

            return true;
        }

        return false;
    }
}
