/*
 * Blinks a bonus label such as "3x" and stores the multiplier it shows. Prepare rolls a random
 * value when the label is in play. setPointValue copies a value from elsewhere. The getters expose
 * the value, the in-play flag and whether any trigger currently overlaps.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class TextAnimation : MonoBehaviour {

    public Text textObject;
    private int colliding = 0;
	
    [SerializeField]
    private bool inGame;

    [SerializeField]
    private int pointValue;

    public GameObject referenceSphere;

	private float countDown = 0.6f;

	// Use this for initialization
	void Start () {
        textObject = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        /*MARQUEE EFFECTS*/
		countDown -= Time.deltaTime;
		// Every 0.6 s the label flips between fully transparent and opaque white. The exact alpha
		// test works because only 0 or 1 is ever assigned.
		if(countDown <= 0.0f)
		{
			countDown = 0.6f;
			if(textObject.color.a == 0.0f)
			{
				textObject.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				textObject.color = new Color32(255, 255, 255, 0);
			}
		}
	}

    void OnTriggerEnter(Collider other) {
        // Counts the colliders that overlap, so one leaving does not clear another.
        colliding++;
    }

    void OnTriggerExit(Collider other) {
        colliding--;
    }

    public void Prepare(bool inGame){
        this.inGame = inGame;

        if (textObject == null) {
            textObject = gameObject.GetComponent<Text>();
        }

        textObject.enabled = inGame;

        if (inGame) {
            // Gives 2 to 5; a 5 is rerolled once. So 2, 3 and 4 each have a 5/16 chance and 5 only
            // 1/16.
            int pointValue = UnityEngine.Random.Range(2, 6);
            if (pointValue >= 5) {
                pointValue = UnityEngine.Random.Range(2, 6);
            }

            this.pointValue = pointValue;

            textObject.text = pointValue+"x";
        }
        else
        {
            // Out of play the value is 0 and the old text is kept but hidden.
            this.pointValue = 0;
        }
        
    }

    public bool getColliding() {
        return colliding > 0;
    }

    public bool isItInGame() {
        return this.inGame;
    }

    public int getPointValue(){
        return this.pointValue;
    }

    public void setPointValue(int pointValue, bool inGame) {
        if (textObject == null) {
            textObject = gameObject.GetComponent<Text>();
        }

        // When inGame is false this only hides the label; the stored value and the inGame field
        // stay as they were.
        textObject.enabled = inGame;

        if (inGame)
        {
            this.pointValue = pointValue;
            textObject.text = pointValue + "x";
        }
    }
}
