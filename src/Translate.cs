/*
 * Picks the label's text for the device language from "|"-separated variants: the part before the
 * first "|" for Portuguese, the part after a second "|" for Spanish, and the middle part
 * otherwise. Text without "|" is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translate : MonoBehaviour {

    private Text texto;

	void Start () {
        Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Overwrites the text in place, so calling it again changes nothing as long as the chosen
    /// variant has no "|".
    /// </summary>
    public void Refresh() {
        texto = gameObject.GetComponent<Text>();
        TranslateText(texto);
    }

    private void TranslateText(Text textRef){
        int i, len;

        string textoString = textRef.text;
        len = textoString.Length;

        i = textoString.IndexOf("|");

        bool isPtBR = Application.systemLanguage == SystemLanguage.Portuguese;
        bool isEs = Application.systemLanguage == SystemLanguage.Spanish;

        if (i > -1)
        {
            if (isPtBR)
            {
                textRef.text = textoString.Substring(0, i);
            }
            else
            {
                // Drops the first variant and the "|". For example, "Jogar|Play|Jugar" becomes
                // "Play|Jugar", and the second split then yields "Play" or, for Spanish, "Jugar".
                // With only "A|B", every non-Portuguese language gets "B".
                textRef.text = textoString.Substring(i + 1, len - (i + 1));
                textoString = textRef.text;
                len = textoString.Length;
                i = textoString.IndexOf("|");

                //Check too if its Spanish
                if (i > -1)
                {
                    if (!isEs)
                    {
                        textRef.text = textoString.Substring(0, i);
                    }
                    else
                    { 
                        textRef.text = textoString.Substring(i + 1, len - (i + 1));
                    }
                }                
            }
        }
    }
}
