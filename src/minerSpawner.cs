/*
 * Spawns objects at its position forever on a coroutine, waiting a random 2.5 to 5 seconds by
 * default between spawns; each object is destroyed after five seconds. Unlike the obstacle
 * spawner, it does not check the game state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class minerSpawner : MonoBehaviour
{
    [Header("生成设置")]
    public GameObject[] spawnPrefab;
    public float minSpawnTime = 2.5f;
    public float maxSpawnTime = 5f;
    public GameObject[] flyingPrefab;
    public float minHeight;
    public float maxHeight;

   
    void Start()
    {
        StartCoroutine(SpawnRoutine());
    }

    IEnumerator SpawnRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minSpawnTime, maxSpawnTime));
            SpawnObstacle();

        }
    }

    void SpawnObstacle()
    {
        GameObject prefab;
        Vector3 spawnPosition = transform.position;

        // Half the spawns are flying ones placed at a random height between minHeight and
        // maxHeight; the rest keep the spawner's height.
        if (Random.value < 0.5f)
        {
            prefab = flyingPrefab[Random.Range(0, flyingPrefab.Length)];
            spawnPosition.y = Random.Range(minHeight, maxHeight);
        }
        else
        {

            prefab = spawnPrefab[Random.Range(0, spawnPrefab.Length)];

        }

        // 实例化障碍物
        GameObject obstacle = Instantiate(prefab, spawnPosition, Quaternion.identity);
        Destroy(obstacle, 5f);
    }
}
