/*
 * Counts two score labels up to the values they showed when Animate was called, with a looping
 * sound. The Text fields hold the running count: Update parses them, adds 2 to each, and writes
 * them back. Both labels must therefore always hold integer text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsAnimation : MonoBehaviour {

    public Text txtLandingPoints;
    public Text txtTotalPoints;
        

    public AudioSource audioSouce;
    public AudioClip pointsSound;

    private bool animating = false;

    private int landingTo;
    private int totalTo;

    private int initialLand;
    private int initialTotal;

    private int INTERVAL = 2;

    // Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	    if(!animating){
            return;
        }
        initialLand = int.Parse(txtLandingPoints.text);
        initialTotal = int.Parse(txtTotalPoints.text);

        initialLand += INTERVAL;
        initialTotal += INTERVAL;

        // Both labels stop together as soon as either reaches its target. For example, landing 7
        // and total 20 start at 0 and 13; after four steps, 8 ≥ 7 snaps them to 7 and 20.
        if (initialLand >= landingTo || initialTotal >= totalTo)
        {
            initialLand = landingTo;
            initialTotal = totalTo;
            animating = false;
            audioSouce.Stop();
            audioSouce.loop = false;
        }

        txtLandingPoints.text = initialLand.ToString();
        txtTotalPoints.text = initialTotal.ToString();
	}

    public void Animate() {
        animating = true;
        landingTo = int.Parse(txtLandingPoints.text);
        totalTo = int.Parse(txtTotalPoints.text);

        txtLandingPoints.text = "0";
        // The total starts at its value before this landing, so both labels rise by the same
        // amount.
        txtTotalPoints.text = (totalTo - landingTo).ToString();

        audioSouce.loop = true;
        audioSouce.volume = 1.0f;
        audioSouce.clip = pointsSound;
        audioSouce.Play();
    }    
}
