/*
 * Runs one objective per day, chosen by the "CurrentDay" value in PlayerPrefs, which indexes the
 * objectives array. Awake shows that day's text and number, sets the survival timer, spawns boxes
 * on finding days, and pauses on the objectives screen until StartGame is called. Update refreshes
 * the task label and calls CompleteTask once the remaining count or time reaches zero. Kills
 * arrive through ChangeValue and found boxes through FindBox. Exit and LoadLevel advance the
 * stored day unless it is the last one, so the next run starts on the next objective.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivesSystem : MonoBehaviour {

    /// <summary>
    /// The type decides what value counts: enemies left to kill, seconds to survive, or boxes left
    /// to find.
    /// </summary>
    public enum ObjectiveType { hunting, surviving, findingBox }
    [System.Serializable]
    public class Objective
    {
        public ObjectiveType objectiveType;
        /// <summary>
        /// On hunting and finding days this is decremented in place during play, so it holds the
        /// amount still remaining.
        /// </summary>
        public int value;
        /// <summary>
        /// A finding day reads one position per box, so this array needs at least value entries.
        /// </summary>
        public Vector3[] findingObjectPos;
        public bool taskComplete;

        public string rusText;
        public string engText;
    }

    public Objective[] objectives;
    public Text objectiveText;
    public Text taskText;

    public Text dayNum;

    /// <summary>
    /// The survival countdown works on this copy, so value is not changed on surviving days.
    /// </summary>
    private float time;

    /// <summary>
    /// The day is stored from 0 and shown plus one, so a stored 0 displays as Day 1. A missing key
    /// reads as 0, so a first run starts at the first objective.
    /// </summary>
    int currentDay;

    public GameObject mainCanvas;
    public GameObject objectivesCanvas;
    public GameObject objectivesComplete;
    public GameObject allTaskComplete;

    public GameObject findingObject;
	// Use this for initialization
	void Awake () {
        currentDay = PlayerPrefs.GetInt("CurrentDay");

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            objectiveText.text = objectives[currentDay].rusText;
            dayNum.text = "День " + (currentDay + 1);
        }

        else
        {
            objectiveText.text = objectives[currentDay].engText;
            dayNum.text = "Day " + (currentDay+1);
        }
        
        // This is set for every objective type but is used only on surviving days.
        time = objectives[currentDay].value;

        if (objectives[currentDay].objectiveType == ObjectiveType.findingBox)
        {
            for (int i = 0; i < objectives[currentDay].value; i++)
            {
                Instantiate(findingObject, objectives[currentDay].findingObjectPos[i], Quaternion.identity);
            }
        }

        // The scene opens slowed down on the objectives screen; StartGame restores normal speed.
        SetPause();
	}

    public void CompleteTask ()
    {
        // Setting the flag stops Update from checking this objective again, so CompleteTask runs
        // once per scene.
        objectives[currentDay].taskComplete = true;
        // On the last objective, the all-complete screen replaces the per-day one.
        if (currentDay == objectives.Length - 1)
        {
            AllTaskComplete();
        }
        else
        {
            mainCanvas.SetActive(false);
            objectivesCanvas.SetActive(false);
            objectivesComplete.SetActive(true);
            allTaskComplete.SetActive(false);
            // Slows time instead of stopping it, which is below EnemyAI's 0.5 threshold.
            Time.timeScale = 0.01f;
        }
    }

    public void AllTaskComplete ()
    {
        mainCanvas.SetActive(false);
        objectivesCanvas.SetActive(false);
        objectivesComplete.SetActive(false);
        allTaskComplete.SetActive(true);
        Time.timeScale = 0.01f;
    }

    /// <summary>
    /// Kill messages count only on hunting days.
    /// </summary>
    public void ChangeValue (int value)
    {
        // The value may fall below zero, and Update treats zero or less as done.
        if (objectives[currentDay].objectiveType == ObjectiveType.hunting)
        objectives[currentDay].value -= value;
    }

    void SetPause ()
    {
        mainCanvas.SetActive(false);
        objectivesCanvas.SetActive(true);
        objectivesComplete.SetActive(false);
        Time.timeScale = 0.01f;
    }

    public void StartGame ()
    {
        mainCanvas.SetActive(true);
        objectivesCanvas.SetActive(false);
        objectivesComplete.SetActive(false);
        allTaskComplete.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void Exit ()
    {
        // The stored day advances whether or not the task was completed, but never past the last
        // index.
        if (currentDay != objectives.Length - 1)
        {
            PlayerPrefs.SetInt("CurrentDay", currentDay + 1);
        }
        Application.Quit();
    }

    public void LoadLevel (int level)
    {
        if (currentDay != objectives.Length - 1)
        {
            PlayerPrefs.SetInt("CurrentDay", currentDay + 1);
        }
        Application.LoadLevel(level);
    }

	// Update is called once per frame
	void Update () {
        // Once the task is complete, the label keeps its last text.
        if (!objectives[currentDay].taskComplete)
        {
            if (objectives[currentDay].objectiveType == ObjectiveType.hunting)
            {
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    // "F0" prints the integer count with no decimals.
                    taskText.text = "Убить врагов: " + objectives[currentDay].value.ToString("F0");
                }

                else
                {
                    taskText.text = "Destroy " + objectives[currentDay].value.ToString("F0") + " enemies";
                }

                if (objectives[currentDay].value <= 0)
                {
                    CompleteTask();
                }
            }

            if (objectives[currentDay].objectiveType == ObjectiveType.surviving)
            {
                // Time can end slightly below zero, for example 0.01 minus a 0.02 frame gives
                // -0.01.
                if (time > 0)
                {
                    time -= Time.deltaTime;
                }

                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    // FloatToTime returns the raw pattern when time is zero or less, so the
                    // finished timer shows "0:00.000".
                    taskText.text = "Осталось " + FloatToTime(time, "0:00.000");
                }

                else 
                {
                    taskText.text = "Time left: " + FloatToTime(time, "0:00.000");
                }

                if (time <= 0)
                {
                    CompleteTask();
                }
            }

            if (objectives[currentDay].objectiveType == ObjectiveType.findingBox)
            {
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    taskText.text = "Найди еще " + objectives[currentDay].value + " ящик (ов)";
                }

                else
                {
                    taskText.text = "Find " + objectives[currentDay].value + " box(es)";
                }

                if (objectives[currentDay].value <= 0)
                {
                    CompleteTask();
                }
            }
        }
	}

    public void FindBox ()
    {
        // The guard keeps the box count from dropping below zero when extra boxes are collected.
        if (objectives[currentDay].value > 0)
        objectives[currentDay].value--;
    }

	/// <summary>
	/// Formats a number of seconds as text using one of a fixed set of patterns; any other pattern
	/// returns "error".
	/// </summary>
	public string FloatToTime(float toConvert, string format) {
		// A time at or below zero returns the raw pattern.
		if (toConvert <= 0) return format;			
		
		switch(format) 
		{
		// Patterns without minutes show the seconds modulo 60 and a fraction. For example, 75.25
		// with "00.00" gives 15 and 25, which prints "15:25".
		case "00.0":
			return string.Format("{0:00}:{1:0}", 
			                     Mathf.Floor(toConvert)%60, 
			                     Mathf.Floor((toConvert*10)%10));
		case "#0.0":
			return string.Format("{0:#0}:{1:0}", 
			                     Mathf.Floor(toConvert)%60, 
			                     Mathf.Floor((toConvert*10)%10));
		case "00.00":
			return string.Format("{0:00}:{1:00}", 
			                     Mathf.Floor(toConvert)%60, 
			                     Mathf.Floor((toConvert*100)%100));	
		case "00.000":
			return string.Format("{0:00}:{1:000}", 
			                     Mathf.Floor(toConvert)%60, 
			                     Mathf.Floor((toConvert*1000)%1000));	
		case "#00.000":
			return string.Format("{0:#00}:{1:000}", 
			                     Mathf.Floor(toConvert)%60, 
			                     Mathf.Floor((toConvert*1000)%1000));	
		// Minute patterns split the time into floor(t/60) and the seconds modulo 60. For example,
		// 125 with "#0:00" gives "2:05".
		case "#0:00":
			return string.Format("{0:#0}:{1:00}",
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60);			
		case "#00:00":
			return string.Format("{0:#00}:{1:00}",
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60);
		case "0:00.0":
			return string.Format("{0:0}:{1:00}.{2:0}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*10)%10));			
		case "#0:00.0":
			return string.Format("{0:#0}:{1:00}.{2:0}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*10)%10));	
		case "0:00.00":
			return string.Format("{0:0}:{1:00}.{2:00}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*100)%100));			
		case "#0:00.00":
			return string.Format("{0:#0}:{1:00}.{2:00}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*100)%100));
		// The surviving task uses this pattern. For example, 65.5 gives 1, 5 and 500, which prints
		// "1:05.500".
		case "0:00.000":
			return string.Format("{0:0}:{1:00}.{2:000}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*1000)%1000));			
		case "#0:00.000":
			return string.Format("{0:#0}:{1:00}.{2:000}", 
			                     Mathf.Floor(toConvert/60), 
			                     Mathf.Floor(toConvert)%60,
			                     Mathf.Floor((toConvert*1000)%1000));
		default:return "error";

		}		
	}
}
