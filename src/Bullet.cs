/*
 * Moves a projectile by setting its Rigidbody velocity on each physics step, applying its own
 * downward pull, and checks a short ray ahead for hits. On a hit it sends ApplyDamage to the
 * object, pushes rigidbodies not tagged "Enemy", spawns a hit effect chosen by tag, and destroys
 * itself. Otherwise it is removed by a delayed destroy.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class Bullet : MonoBehaviour {

	[HideInInspector]
	public Vector3 bulletSpeed = Vector3.zero;
	public float bulletVelocity = 3.0f;
	public float gravity = 9.8f;
	public float bulletDamage = 35.0f;
	public GameObject enemyHitEffect;
    public GameObject concreteHitEffect;
	[HideInInspector]
	public Vector3 lastPosition = Vector3.zero;
	[HideInInspector]
	public Vector3 currentPosition = Vector3.zero;

    public LayerMask layermask;

    Transform myTransform;
	// Use this for initialization
	void Start () {
        // The mask is inverted here, so the ray ignores the layers chosen in the inspector and
        // hits all the others.
        layermask = ~layermask;
		bulletSpeed = transform.forward * bulletVelocity;
        myTransform = gameObject.transform; 
        currentPosition = transform.position;
	}
	
	void FixedUpdate () {
		gameObject.GetComponent<Rigidbody>().velocity = bulletSpeed;
		// Gravity changes the stored velocity after it has been assigned, so each change takes
		// effect on the next step.
		bulletSpeed.y -= gravity * Time.deltaTime;
		// This runs on every step, and each call schedules removal three seconds later.
		DestroyObject(gameObject, 3); 
		RaycastHit hit;
        // The ray reaches 1 unit along the transform's forward direction, which this script does
        // not turn to follow the falling velocity.
        if (Physics.Raycast(myTransform.position, myTransform.forward, out hit, 1.0f, layermask))
        {
            hit.transform.SendMessage("ApplyDamage", bulletDamage, SendMessageOptions.DontRequireReceiver);
            // The push force is the damage value along forward, for example 35 units with the
            // default.
            if (hit.collider.GetComponent<Rigidbody>() && hit.collider.tag != "Enemy")
            {
                hit.collider.GetComponent<Rigidbody>().AddForce(transform.forward * bulletDamage);
            }


            //Enemy
            if (hit.collider.tag == "Enemy")
            {
                // SendMessageUpwards lets a parent of the hit collider receive the hit point.
                hit.collider.SendMessageUpwards("HitParticle", hit.point, SendMessageOptions.DontRequireReceiver);
                Instantiate(enemyHitEffect, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
            }

            //Concrete
            if (hit.collider.tag == "Concrete")
            {
                Instantiate(concreteHitEffect, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
            }


            Destroy(gameObject);
        }
		// Nothing updates either position after Start.
		Debug.DrawLine(lastPosition, currentPosition, Color.red);
	}
}
