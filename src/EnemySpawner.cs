/*
 * Marks a spawn point usable only while a downward ray from 15 units above it hits a collider
 * tagged "Ground", and on request spawns a random prefab from its list at its own position and
 * rotation.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    public GameObject[] spawnedObject;
    private Transform myTransform;
    public bool canSpawn;
	// Use this for initialization
	void Start () {
        myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
        RaycastHit hit;

        // The ray starts 15 units up and is 25 long, so it reaches 10 units below the point. If it
        // hits nothing, canSpawn keeps its last value.
        if (Physics.Raycast(myTransform.position + Vector3.up * 15, Vector3.down * 1, out hit, 25))
        {
            if (hit.collider.tag != "Ground")
            {
                canSpawn = false;
            }
            else
            {
                canSpawn = true;
            }
        }
	}

    public void Spawn ()
    {
        Instantiate(spawnedObject[Random.Range(0, spawnedObject.Length)], myTransform.position, myTransform.rotation);
    }
}
