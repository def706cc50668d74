using UnityEngine;

/// <summary>
/// Holds this object inside a rectangle on the x and z axes each frame, leaving y free.
/// </summary>
public class ClampPosition : MonoBehaviour {

    public float minX = -50.0f;
    public float maxX = 50.0f;
    public float minZ = -50.0f;
    public float maxZ = 50.0f;

    Transform myTransform;
    Vector3 pos;
	// Use this for initialization
	void Start () {
        myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
        // For min -50 and max 50 bounds, a position of 60 on x is set back to 50.
        pos = myTransform.position;
        pos.x = Mathf.Clamp(pos.x, minX, maxX);
        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);

        myTransform.position = pos;
	}
}
