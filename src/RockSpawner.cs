/*
 * Spawns the rock prefab at this object's position after a random wait between the minimum and
 * maximum interval. A new wait is drawn after each spawn.
 */
using UnityEngine;

public class RockSpawner : MonoBehaviour
{
    public GameObject rockPrefab;
    [SerializeField]
    private float minSpawnInterval;
    [SerializeField]
    private float maxSpawnInterval;
    private float timeCount;
    private float spawnInterval;

    void Start()
    {
        spawnInterval = Random.Range(minSpawnInterval, maxSpawnInterval);
    }

    void Update()
    {
        timeCount += Time.deltaTime;
        if(timeCount >= spawnInterval)
        {
            SpawnRock();
            // Resetting to zero instead of subtracting drops any time past the interval.
            timeCount = 0.0f;
            spawnInterval = Random.Range(minSpawnInterval, maxSpawnInterval);
        }
    }

    private void SpawnRock()
    {
        Instantiate(rockPrefab, transform.position, Quaternion.identity);
    }
}
