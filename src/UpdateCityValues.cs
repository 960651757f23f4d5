/*
 * Copies each landing place's multiplier and in-play flag from the Engine on "SceneController"
 * onto the matching label.
 */
using UnityEngine;

public class UpdateCityValues : MonoBehaviour {
    
    public TextAnimation[] textAnimationList;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateTexts() {
        Engine e = GameObject.Find("SceneController").GetComponent<Engine>();

        // Labels and landing places are paired by index, so landingPlaces needs at least as many
        // entries as the list.
        for (int i = 0; i < textAnimationList.Length; i++)
        {
            textAnimationList[i].setPointValue(e.landingPlaces[i].getPointValue(), e.landingPlaces[i].isItInGame());
        }
    }
}
