/*
 * Sets the Text on the same object once, at Start: the Russian string when the system language is
 * Russian and the English string otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localisation : MonoBehaviour {

    public string rus;
    public string eng;

    Text text;
	// Use this for initialization
	void Start () {
        text = gameObject.GetComponent<Text>();

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            text.text = rus;
        }

        else
		{
            text.text = eng;
        }
	}
}
