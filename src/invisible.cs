/*
 * Fades a child text, or a child image if there is no text, in a fixed orange-yellow over four
 * seconds; Restart runs a 2.5 s fade.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class invisible : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by all instances; each instance adds itself in Start.
    /// </summary>
    public static List<invisible> invisibleList = new List<invisible>();

    private Text txt;
    private Image img;
    private float countdown = 4.0f;

	// Use this for initialization
	void Start () {
        invisibleList.Add(this);
        txt = gameObject.GetComponentInChildren<Text>();

        if (txt == null)
        {
            img = gameObject.GetComponentInChildren<Image>();
        }
	}
	
	// Update is called once per frame
	void Update () {

        // Once countdown has been clamped to exactly 0, colors stop being updated until Restart
        // sets a new time.
        if (countdown == 0) {
            return;
        }

        countdown -= Time.deltaTime;
        // Alpha is the seconds remaining, so it only drops below 1 during the last second.
        setInvisible(countdown);

        if (countdown <= 0) {
            countdown = 0;
        }
	}

    private void setInvisible(float alpha) {        
        if (txt != null) {
            txt.color = new Color(1f, 0.79f, 0f, alpha);
        }

        if (img != null) {
            img.color = new Color(1f, 0.79f, 0f, alpha);
        }
    }

    public void Restart() {
        this.countdown = 2.5f;
    }
}
