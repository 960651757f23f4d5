using UnityEngine;

public class HeliceRotation : MonoBehaviour
{
    public Vector3 vectorRotation;
    public float speed;
    public bool rotate = true;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (rotate) {
            gameObject.transform.Rotate(vectorRotation * speed * Time.deltaTime);
        }

    }
}
