/*
 * Each frame casts a ray up to 1000 units toward the target. When the first thing hit is tagged
 * Player, it plays a sound, sets the Shoot_b animator flag and spawns a Missile prefab as a child
 * aimed by Rocket.setFire. Otherwise it clears the flag.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject target;
    public GameObject parentRocket;
    public AudioSource audioSource;

    private float TIME_INTERVAL = 1f;
    private float SHOT_DISTANCE = 1000;
    private float period;

    private LayerMask mask = -1;
    private RaycastHit targetLine;
    private bool hitting;

    private Animator animator;
    private GameObject rocket;
    private Vector3 pos;
    private Quaternion rot;

    // Use this for initialization
    void Start()
    {
        LayerMask.GetMask("referenceSphere");
        animator = gameObject.GetComponent<Animator>();
        pos = new Vector3(2.297f, 1.991f, 0.346f);
        rot = Quaternion.identity;
    }

    // Update is called once per frame
    void Update()
    {
        CheckTarget();
    }

    // Check Target with Raycast
    void CheckTarget()
    {
        hitting = Physics.Raycast(gameObject.transform.position, (target.transform.position - gameObject.transform.position), out targetLine, SHOT_DISTANCE);
        if (hitting) {
            hitting = targetLine.collider.tag == "Player";
        }
        if (hitting) {
            Fire();
        } else {
            animator.SetBool("Shoot_b", false);
        }
    }

    // Firing..
    void Fire()
    {
        // A destroyed missile compares equal to null, so each enemy has at most one live missile.
        if (rocket == null) {
            audioSource.Play();
            animator.SetBool("Shoot_b", true);
            rocket = Instantiate(Resources.Load("Missile"), pos, rot, gameObject.transform) as GameObject;
            rocket.transform.localPosition = pos;
            rocket.GetComponent<Rocket>().setFire(target);
        }
    }
}
