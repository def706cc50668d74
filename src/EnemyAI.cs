/*
 * Drives an enemy toward the object tagged "Player" with a NavMeshAgent and attacks when it is
 * close. Awake copies speed and stopping distance into the agent and starts a coroutine that sets
 * the destination every repathRate seconds. Update also sets the destination while time runs near
 * normal speed, plays the walk clip when nothing is playing, and calls Attack when the enemy is in
 * range and the cooldown has passed. Attack records the time, plays a sound, sends ApplyDamage to
 * the target and crossfades to the attack clip.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour {

    public float speed = 3.0f;
    public float stoppingDistance = 1.5f;
    public float attackDistance = 1.8f;
    public float attackDelay = 2.0f;
    public float damage = 15.0f;
    public float repathRate = 0.5f;

    public Animation animation;

    public AnimationClip walkAnim;
    public AnimationClip attackAnim;
   
    private Transform target;
    private Transform myTransform;
    private float saveTime;
    private NavMeshAgent agent;

    public AudioClip attack;
    public AudioSource source;

	// Use this for initialization
	void Awake () {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        myTransform = gameObject.transform;

        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.speed = speed;
        agent.stoppingDistance = stoppingDistance;

        StartCoroutine(Repath());
	}
	
	// Update is called once per frame
	void Update () {
        // GameManager's pause sets timeScale to 0.001, below this 0.5 threshold, so enemies skip
        // all of Update while paused.
        if (target && Time.timeScale > 0.5f)
        {
            agent.SetDestination(target.position);
        }

        else return;

        if (!animation.isPlaying)
        {
            animation.CrossFade(walkAnim.name);
        }

        // Squared distances avoid a square root: with 1.8 the check is against 3.24. Because
        // saveTime starts at 0, the first attack can happen once Time.time reaches attackDelay.
        if ((target.position - myTransform.position).sqrMagnitude <= attackDistance * attackDistance && saveTime + attackDelay <= Time.time)
        {
            Attack();
        }
	}

    void Attack ()
    {
        saveTime = Time.time;
        if (source)
        {
            source.PlayOneShot(attack);
        }
        target.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        animation.CrossFade(attackAnim.name);
    }

    IEnumerator Repath ()
    {
        while (true)
        {
            agent.SetDestination(target.position);
            yield return new WaitForSeconds(repathRate);
        }
    }
}
