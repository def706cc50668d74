/*
 * Switches among the main, pause and end-of-game canvases, sets timeScale, and shows the current
 * and highest scores from PlayerPrefs with Russian or English labels chosen by system language.
 * GameEnd also stores the current score as the new high score when it is higher. The remaining
 * methods load a level, delete all saved prefs and reload the scene, or quit. Before leaving,
 * LoadLevel and Exit reset timeScale to normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public GameObject mainCanvas;
    public GameObject pausedCanvas;
    public GameObject radar;
    public GameObject end;
    public Text scores;

    public string rusScore;
    public string engScore;

    public string rusHighScore;
    public string engHighScore;

    float score;
    float highScore;
	// Use this for initialization
	void Start () {
        score = PlayerPrefs.GetFloat("CurrentScore");
        highScore = PlayerPrefs.GetFloat("HighestScore");

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            scores.text = rusScore + score + "\n" + rusHighScore + highScore;
        }

        else
        {
            scores.text = engScore + score + "\n" + engHighScore + highScore;
        }
    }
	
	public void Pause ()
    {
        mainCanvas.SetActive(false);
        pausedCanvas.SetActive(true);
        radar.SetActive(false);
        end.SetActive(false);
        // Slows time almost to a stop instead of stopping it. EnemyAI's 0.5 check halts enemies at
        // this value.
        Time.timeScale = 0.001f;
    }

    public void Unpause ()
    {
        mainCanvas.SetActive(true);
        pausedCanvas.SetActive(false);
        radar.SetActive(true);
        end.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void LoadLevel (int num)
    {
        // Restores normal speed before loading, since timeScale carries over to the next scene.
        Time.timeScale = 1.0f;
        Application.LoadLevel(num);
    }

    public void GameEnd ()
    {
        mainCanvas.SetActive(false);
        pausedCanvas.SetActive(false);
        radar.SetActive(false);
        end.SetActive(true);
        Time.timeScale = 1.0f;


        score = PlayerPrefs.GetFloat("CurrentScore");
        highScore = PlayerPrefs.GetFloat("HighestScore");

        // Example: a current score of 120 against a stored 90 makes 120 the stored high score.
        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetFloat("HighestScore", highScore);
        }

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            scores.text = rusScore + score + "\n" + rusHighScore + highScore;
        }

        else
        {
            scores.text = engScore + score + "\n" + engHighScore + highScore;
        }
    }

    public void ResetProgressGame ()
    {
        // Deletes every key, including the sound settings and the "CurrentDay" value that
        // ObjectivesSystem reads.
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Exit ()
    {
        Time.timeScale = 1.0f;
        Application.Quit();
    }
}
