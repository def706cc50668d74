/*
 * Waits timeLeft seconds, then loads the next scene by build index unless the license check fails.
 * When it fails, OnGUI shows a full-screen error label instead. The check runs only when
 * requireLicense is set and uses Application.genuine and the installer package name reported by
 * Android.
 */
using UnityEngine;

public class LevelLoadByTimeLeft : MonoBehaviour {

    public float timeLeft = 6.0f;

    public bool requireLicense;

    bool pirate;
    public GUIStyle style;
	// Use this for initialization
	void Start () {
        Invoke("Load", timeLeft);
	}

    void Load ()
    {
        if (requireLicense)
        {
            // The installer name comes from Java calls through the activity's package manager, and
            // any name other than the fixed one sets the flag.
            if (!Application.genuine || GetAndroidInstallSource() != "com.android.vending")
            {
                pirate = true;
            }
        }
        
        else
        {
            pirate = false;
        }

        if (!pirate)
        {
            // The next level is the current build index plus one.
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    void OnGUI ()
    {
        if (pirate)
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "License error.\nIt looks like you have not purchased the game!", style);
    }

    string GetAndroidInstallSource ()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = currentActivity.Call<string>("getPackageName");
        return packageManager.Call<string>("getInstallerPackageName", new object[] { packageName });
    }
	
}
