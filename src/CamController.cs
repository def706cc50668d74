using UnityEngine;

/// <summary>
/// Eases toward the target each frame and then keeps x and z within the bounds.
/// </summary>
public class CamController : MonoBehaviour {

    public Transform target;
    public float speed = 5.0f;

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

    void LateUpdate()
    {
        if (target)
        {
            // Lerp with speed times deltaTime gives smoothing that depends on frame rate, and a
            // factor of 1 or more moves straight onto the target.
            myTransform.position = Vector3.Lerp(myTransform.position, target.position, speed * Time.deltaTime);

            pos = myTransform.position;
            // The clamp runs after the lerp, so the bounds hold even if the target leaves them.
            pos.x = Mathf.Clamp(pos.x, minX, maxX);
            pos.z = Mathf.Clamp(pos.z, minZ, maxZ);

            myTransform.position = pos;
        }

        else
        {
            return;
        }
    }
}
