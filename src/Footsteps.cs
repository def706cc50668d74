/*
 * Plays a random footstep clip whenever a step counter passes its next threshold. While the
 * Rigidbody moves faster than 0.1, the counter grows each second by its speed plus a constant.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour {

    public float speed = 0.5f;
    public float stepInterval = 0.5f;
    public float volume = 0.3f;

    public AudioClip[] footsteps;
    public AudioSource source;

    private Rigidbody rigid;
    private float stepCycle;
    private float nextStep;
	// Use this for initialization
	void Awake () {
        rigid = gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        ProgressStepCycle(speed);
	}

    void ProgressStepCycle(float speed)
    {
        if (rigid.velocity.magnitude > 0.1f)
        {
            stepCycle += ((rigid.velocity.magnitude) + (speed)) * Time.deltaTime;
        }

        if (!(stepCycle > nextStep))
        {
            return;
        }

        // Example: with speed 2 and the constant 0.5, the counter gains 2.5 per second, so with an
        // interval of 0.5 a step plays every 0.2 seconds.
        nextStep = stepCycle + stepInterval;

        PlayFootStepAudio();
    }

    private void PlayFootStepAudio()
    {
        // The pick starts at index 1, and the chosen clip is then swapped into slot 0, so the same
        // clip never plays twice in a row.
        int n = Random.Range(1, footsteps.Length);
        AudioClip clip = footsteps[n];
        if (source)
        {
            source.PlayOneShot(footsteps[n], volume);
        }
        footsteps[n] = footsteps[0];
        footsteps[0] = clip;
    }
}
