/*
 * Stretches the object vertically by the screen's aspect ratio relative to the 1280x720 work size,
 * capped at 1.34.
 */
using UnityEngine;

public class RatioFixer : MonoBehaviour {

    public int workWidth = 1280;
    public int workHeight = 720;

	// Use this for initialization
	void Start () {
        
        float heightPercent = (float)Screen.height / Screen.width;
        float height = heightPercent * workWidth;
        // For 1920x1080, 0.5625 × 1280 = 720, giving 1. For 1024x768, 960 / 720 ≈ 1.33.
        float scaleToWidth = height / workHeight;

        if (scaleToWidth > 1.34f) {
            scaleToWidth = 1.34f;
        }
        transform.localScale = new Vector3(1f, scaleToWidth, 1f);
        Debug.Log(scaleToWidth);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
