/*
 * Every spawnRate seconds, asks each spawner that can spawn to create one enemy while the live
 * count stays under the cap. When an enemy dies, the count drops and a random score is added.
 */
using UnityEngine;

public class EnemySpawnerManager : MonoBehaviour {

    public EnemySpawner[] spawners;
    public int maxEnemyCount = 25;
    public int enemyCount;
    public float spawnRate = 4.0f;

    public Scores scores;
	// Use this for initialization
	void Start () {
        Invoke("Spawn", spawnRate);
	}

    void Spawn ()
    {
        foreach (EnemySpawner spawner in spawners)
        {
            if (enemyCount < maxEnemyCount && spawner.canSpawn)
            {
                spawner.Spawn();
                enemyCount++;
            }
        }
 
            // Re-invoking at the end makes this a repeating timer.
            Invoke("Spawn", spawnRate);
    }

    void IfEnemyKilled ()
    {
        enemyCount--;
        // The integer Random.Range gives 10 to 99.
        scores.AddScore(Random.Range(10, 100));
    }
}
