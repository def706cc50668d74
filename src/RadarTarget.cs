/*
 * Turns this object into a radar marker. At Start it moves itself from its parent onto the object
 * tagged "Radar". Each frame it then follows that former parent's position and shows its first
 * child only while within radarDistance of the player. Once the followed object is gone, the
 * marker destroys itself.
 */
using UnityEngine;

public class RadarTarget : MonoBehaviour {

    private Transform radar;
    private Transform myTransform;
    private Transform target;
    private Transform player;

    public float radarDistance = 40.0f;
	// Use this for initialization
	void Start () {
        gameObject.tag = "RadarTarget";
        radar = GameObject.FindGameObjectWithTag("Radar").transform;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        myTransform = gameObject.transform;
        // The parent has to be read before the next line replaces it.
        target = myTransform.parent;
        myTransform.parent = radar;
	}
	
    void Update ()
    {
        if (target)
        {
            myTransform.position = target.position;

            // The squared comparison means that with 40 the limit is 1600, so targets up to 40
            // units away are shown.
            if ((target.position - player.position).sqrMagnitude <= radarDistance * radarDistance)
            {
                myTransform.GetChild(0).gameObject.SetActive(true);
            }

            else
            {
                myTransform.GetChild(0).gameObject.SetActive(false);
            }
        }

        else
        {
            // Unity's null check on a destroyed object returns false, so the marker removes itself
            // after its target is destroyed.
            Destroy(gameObject);
        }
    }
}
