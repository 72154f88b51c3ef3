/*
 * At start, places one copy of scoreCirclePrefab at each spawn point and parents it to that point
 * so it moves with it.
 */
using UnityEngine;

public class collectableSpawner : MonoBehaviour
{
    public Transform[] spawnPoint;

    public GameObject scoreCirclePrefab;

    private void Start()
    {
        spawnCollectables();
    }

    private void Update()
    {
    }

    public void spawnCollectables()
    {
        for (int i = 0; i < spawnPoint.Length; i++)
        {
            GameObject collectable = Instantiate(scoreCirclePrefab, spawnPoint[i].position, Quaternion.identity);
            collectable.transform.parent = spawnPoint[i];
        }
    }
}
