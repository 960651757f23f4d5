/*
 * Forwards any collision or trigger contact on this object to the Rocket on it or on a parent,
 * making it explode.
 */
using UnityEngine;

public class RocketCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Colidiu");
        gameObject.GetComponentInParent<Rocket>().Explode();
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Colidiu");
        gameObject.GetComponentInParent<Rocket>().Explode();
    }
}
