/*
 * While playing, spawns a random obstacle each time game time passes a scheduled moment, then
 * schedules the next one. The waits shrink as speed rises, and each obstacle is destroyed after
 * ten seconds.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    [Header("生成设置")]
    public GameObject[] obstaclePrefabs;
    public GameObject[] flyingObstaclePrefab;
    public float minSpawnTime = 1.5f;
    public float maxSpawnTime = 3f;
    public float minHeight = -0.5f;
    public float maxHeight = 0.5f;

    private float nextSpawnTime;

    void Update()
    {
        if (GameManager.Instance.currentState != GameState.Playing)
        {
            return;
        }
            // nextSpawnTime starts at zero, so the first playing frame spawns at once.
            if (Time.time > nextSpawnTime)
        {
            SpawnObstacle();
            CalculateNextSpawnTime();
        }
    }

    void SpawnObstacle()
    {
        GameObject prefab;
        Vector3 spawnPosition = transform.position;

        // About one spawn in five is a flying obstacle at a random height; ground ones keep the
        // spawner's height.
        if (Random.value < 0.2f)
        {
            prefab = flyingObstaclePrefab[Random.Range(0, flyingObstaclePrefab.Length)];
            spawnPosition.y = Random.Range(minHeight, maxHeight);
        }
        else
        {

            prefab = obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)];

        }

        // 实例化障碍物
         GameObject obstacle = Instantiate(prefab, spawnPosition, Quaternion.identity);
         Destroy(obstacle,10);
    }

    void CalculateNextSpawnTime()
    {
     
        // Faster play shortens the wait: at speed 10 the factor is 0.5, and from speed 14 up it
        // stays at 0.3.
        float speedFactor = Mathf.Clamp(1 - (GameManager.Instance.gameSpeed / 20), 0.3f, 1f);
        nextSpawnTime = Time.time + Random.Range(minSpawnTime, maxSpawnTime) * speedFactor;

    }
}
