/*
 * Spawns a random background prefab at the spawner's x and a random height at irregular intervals;
 * each copy is randomly scaled and destroyed after eight seconds.
 */
using UnityEngine;

public class BackgroundSpawner : MonoBehaviour
{
    public GameObject[] backgroundPrefab;
    float backgroundSpawnTimmer;
    public float backgroundSpawnTimmerMax = 1.5f;

    private void Update()
    {
        backgroundSpawnTimmer += Time.deltaTime;
        if (backgroundSpawnTimmer>backgroundSpawnTimmerMax)
        {
            backgroundSpawnTimmer = 0;
            Vector2 spawnPosition = new Vector2(transform.position.x, Random.Range(-1f, 2f));
            GameObject go = Instantiate(backgroundPrefab[Random.Range(0, backgroundPrefab.Length)], spawnPosition, Quaternion.identity);
            go.transform.localScale *= Random.Range(0.8f, 2f);
            go.transform.Translate(Vector3.left * Random.Range(0.1f,10f) * Time.deltaTime);
            // The next interval is re-rolled between 1 and 5 seconds, so the inspector value only
            // sets the first wait.
            backgroundSpawnTimmerMax = Random.Range(1f, 5f);
            Destroy(go, 8f);
        }
    }
}
