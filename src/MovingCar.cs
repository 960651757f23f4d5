/*
 * Drives a scenery car toward a tagged waypoint and switches to a second waypoint when it touches
 * one trigger. When it touches another trigger, it replaces itself with a random sedan loaded from
 * Resources at a fixed local spawn point.
 */
using UnityEngine;

public class MovingCar : MonoBehaviour {

    private Transform endMarker;
    private Transform endMarker2;

    public float speed = 2f;
    private float startTime;
    private float journeyLength;

    Vector3 pos = new Vector3(-440f, -93f, 260f);
    Quaternion rot = Quaternion.identity;

    // Use this for initialization
	void Start () {
        endMarker = GameObject.FindGameObjectWithTag("Point1").transform;
        endMarker2 = GameObject.FindGameObjectWithTag("Point2").transform;

        startTime = Time.time;
        journeyLength = Vector3.Distance(transform.position, endMarker.position);
        // With int arguments the upper bound is excluded, so this always yields 2.
        speed = Random.Range(2, 3);
	}
	
	// Update is called once per frame
	void Update () {
        float distCovered = (Time.time - startTime) * speed;
        float fracJourney = distCovered / journeyLength;
        transform.LookAt(endMarker);
        // Lerp starts from the current position and its fraction grows with elapsed time, so the
        // car eases toward the marker and sits on it once the fraction reaches 1.
        transform.position = Vector3.Lerp(transform.position, endMarker.position, fracJourney);
	}

    private void OnTriggerEnter(Collider other){
        if(other.name == "Reference1"){
            endMarker = endMarker2;            
            startTime = Time.time;
            journeyLength = Vector3.Distance(transform.position, endMarker.position);
        }

        if (other.name == "Reference2")
        {
            // Gives 1, 2 or 3, selecting one of three prefab names.
            int num = Random.Range(1, 4);
            GameObject g = (GameObject)Instantiate(Resources.Load("SM_Veh_Car_Sedan_0"+num), pos, rot, gameObject.transform.parent);
            // Instantiate treats pos as a world position, so it is set again here as a position
            // relative to the shared parent.
            g.transform.localPosition = pos;
            
            Destroy(gameObject);
        }
    }
}
