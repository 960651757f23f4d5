/*
 * Follows the target, keeping the offset it starts with: smoothly each frame while enabled, or at
 * once through moveNow.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour {

    public Transform target;
    private float smoothSpeed = 5f;
    private Vector3 offset;

	// Use this for initialization
	void Start () {
        offset = transform.position - target.position;
	}

	// LateUpdate, after the target has moved
	void LateUpdate () {
        transform.position = Vector3.Lerp(transform.position, target.position + offset, smoothSpeed * Time.deltaTime);
	}

    public void moveNow() {
        transform.position = target.position + offset;
    }
}
