/*
 * At Start, places noOfRoadsRequired randomly chosen road prefabs under RoadParent, 487 units
 * apart along z, beginning at z 0.
 */
using UnityEngine;

public class SetSpawner : MonoBehaviour
{

    public Transform[] roads;
    [Space]
    public Transform RoadParent;

    Transform curRoad, nextRoad;
    float curZ;
    Vector3 oldSpawnPoint;
    float spawnDist = 487;

    [Space(10)]
    public int noOfRoadsRequired = 2;

    // Use this for initialization
    void Start()
    {
        // Starts one spacing behind zero so the first road lands at z 0; with 2 roads they sit at
        // 0 and 487.
        curZ = -1f * spawnDist;
        oldSpawnPoint = new Vector3(0, 0, curZ);

        for (int i = 0; i < noOfRoadsRequired; i++)
        {
            // The integer Random.Range excludes its upper bound, so any prefab index can be
            // picked, repeats included.
            GameObject roadPrefab = roads[Random.Range(0, roads.Length)].gameObject;
            GameObject road = Instantiate(roadPrefab, oldSpawnPoint + new Vector3(0f, 0f, spawnDist), Quaternion.identity, RoadParent);
            oldSpawnPoint = road.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
