/*
 * Spins a collectible box and, when an object tagged "Player" enters its trigger, reports one
 * found box to the scene's ObjectivesSystem and removes itself.
 */
using UnityEngine;

public class ObjectiveTrigge : MonoBehaviour {

    public ObjectivesSystem objSystem;
    
	// Use this for initialization
	void Awake () {
        objSystem = FindObjectOfType<ObjectivesSystem>();
	}

    void Start()
    {
        transform.eulerAngles = new Vector3(35, 35, 0);
    }

	// Update is called once per frame
	void Update () {
        // The rotation is per frame, not per second, so the box spins faster at higher frame
        // rates.
        transform.Rotate(1.0f, 1.0f, 1.0f);
	}

    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Player")
        {
            objSystem.FindBox();
            Destroy(gameObject);
        }
    }
}
