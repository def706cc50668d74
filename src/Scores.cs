using UnityEngine;

/// <summary>
/// Adds points to the running score, kept as CurrentScore in PlayerPrefs where GameManager reads it.
/// </summary>
public class Scores : MonoBehaviour {

    public void AddScore (int points)
    {
        PlayerPrefs.SetFloat("CurrentScore", PlayerPrefs.GetFloat("CurrentScore") + points);
    }
}
