using UnityEngine;

/// <summary>
/// Keeps the audio object alive across scene loads and makes it follow whichever main camera
/// exists.
/// </summary>
public class AudioPlayer : MonoBehaviour {

    private Transform target;
    private Transform myTransform;
	// Use this for initialization
	void Start () {
        myTransform = gameObject.transform;
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
        // The camera is looked up again whenever the reference is lost, for example after a scene
        // load destroys it.
        if (!target)
        {
            target = GameObject.FindGameObjectWithTag("MainCamera").transform;
        }

        myTransform.position = target.position;
	}
}
