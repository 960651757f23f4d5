/*
 * setFire aims the object once at a target and flies it straight ahead. After 10 seconds, or when
 * Explode is called, it plays particles, hides the mesh and destroys itself 3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour {

    public GameObject target;
    private bool fire = false;
    private float countDown = 0f;

    public ParticleSystem psExplosion;
    public MeshRenderer meshRocket;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if(fire){
            // The object moves 200 units per second along its local forward axis, with no steering
            // after the initial LookAt.
            transform.Translate(Vector3.forward * 200.0f * Time.deltaTime);

            countDown -= Time.deltaTime;

            if (countDown < 0.0f) {
                fire = false;
                Explode();
            }
        }
	}

    public void setFire(GameObject target)
    {
        this.target = target;
        fire = true;
        countDown = 10.0f;
        transform.LookAt(target.transform);
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    public void Explode() {
        fire = false;
        psExplosion.Play();
        StartCoroutine(Exploding());
    }

    /// <summary>
    /// Hiding the mesh before the delay leaves the object alive while the explosion particles play.
    /// </summary>
    IEnumerator Exploding() {
        meshRocket.enabled = false;
        yield return new WaitForSeconds(3.0f);
        Destroy(gameObject);
    }
}
