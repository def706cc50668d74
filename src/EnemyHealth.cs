/*
 * Tracks an enemy's health, which ApplyDamage messages such as a bullet's lower, and handles death
 * in Update once health is zero or less. Death spawns an optional replacement object, sometimes
 * drops loot, notifies the objects tagged "GameManager" and "EnemySpawnManager", and destroys this
 * object.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    public float health = 100;
    public GameObject replaceObj;
    private GameObject enemySpawnManager;
    public GameObject[] loot;
    private GameObject gameManager;

    public AudioClip hit;
    public AudioSource source;
	// Use this for initialization
	void Awake () {
        enemySpawnManager = GameObject.FindGameObjectWithTag("EnemySpawnManager");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
       
	}
	
	// Update is called once per frame
	void Update () {
        if (health <= 0)
        {
            if (replaceObj)
            {
                Instantiate(replaceObj, transform.position, transform.rotation);
            }

            if (loot.Length > 0)
            {
                // The integer Random.Range excludes its maximum, so the result is 0 to 9 and
                // matching 4 gives a one-in-ten chance of loot.
                int rndNum = Random.Range(0, 10);

                if (rndNum == 4)
                {
                    Instantiate(loot[Random.Range(0, loot.Length)], transform.position, Quaternion.identity);
                }
            }

            // Sends a count of one to any ChangeValue receiver on that object.
            gameManager.SendMessage("ChangeValue", 1, SendMessageOptions.DontRequireReceiver);
            // EnemySpawnerManager's IfEnemyKilled lowers its live count and adds score.
            enemySpawnManager.SendMessageUpwards("IfEnemyKilled", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
	}

    void ApplyDamage (float damage)
    {
        health -= damage;

        // The hit sound is skipped while one is already playing, so rapid hits do not stack.
        if (source && !source.isPlaying)
        {
            source.PlayOneShot(hit);
        }
    }
}
