/*
 * Shows a smoothed frame rate next to the current frame's instant rate, refreshing the label every
 * 30 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class dsFPS : MonoBehaviour {

    public Text txtFPS;

    float deltaTime = 0.0f;
	float frames = 0.0f;
	float lastMed = 0f;

    int frameCount = 0;

    void Update(){
        frameCount++;
        float fps = compute(Time.deltaTime);

        if (frameCount % 30 == 0 && txtFPS != null)
        {
            txtFPS.text = fps.ToString("F") + " (" + (1.0f / Time.deltaTime).ToString("F")  + ")";
        }
    }

    public float compute(float dt)
	{
		deltaTime += dt;
		frames++;
		if(deltaTime >= 3.0f)
		{
			// At each 3-second window the average is frames over time, e.g. 180 / 3.0 = 60.
			// Between windows the running rate is averaged with the last window: 50 and 60 give
			// 55.
			lastMed = frames / deltaTime;
			deltaTime = 0.0f;
			frames = 0;
			return lastMed;
		}
		else if(deltaTime != 0.0f)
		{
			if(lastMed == 0)
			{
				return frames / deltaTime;
			}
			return (frames / deltaTime + lastMed) / 2f;
		}
		return 0f;
	}
}
