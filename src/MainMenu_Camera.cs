/*
 * Keeps the menu camera aimed at a target while sliding it sideways, so it circles the scene, and
 * handles the play and store buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu_Camera : MonoBehaviour {

    public Transform target;
    public float speed;
    public AudioClip buttonClick;
    public AudioSource audioSource;

    // Use this for initialization
	void Start () {

        
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(target);
        // Moving along the camera's own right axis after aiming makes the path curve around the
        // target, at speed units per second.
        transform.Translate(Vector3.right * Time.deltaTime * speed); 
	}

    public void OnPlayClick() {
        audioSource.PlayOneShot(buttonClick);
        SceneManager.LoadScene(1);
    }

    public void OnMoreGames(){
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
}
