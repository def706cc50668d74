/*
 * Keeps two on/off preferences, one for music and one for sounds, in PlayerPrefs, and mirrors them
 * to two UI toggles and, if one is assigned, to one AudioSource. Load reads the stored values, or
 * writes defaults of both on when the "SoundsSaved" flag is still zero. Save writes both values
 * back and sets that flag. Each frame Update first sets the source's enabled state from its music
 * or sounds role and reloads, then copies the toggles into the fields and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolume : MonoBehaviour {

    public Toggle UImusic;
    public Toggle UIsounds;

    public bool music;
    public bool sounds;

    public bool useMusic;
    public bool useSounds;

    public AudioSource source;
	// Use this for initialization
	void Start () {
        // Load runs before the toggles are set, so on first launch they show the default of on.
        Load();

        if (UIsounds == null)
            return;

        if (UImusic == null)
            return;

        UIsounds.isOn = useSounds;
        UImusic.isOn = useMusic;
	}
	
	// Update is called once per frame
	void Update () {
        if (source)
        {
           

            // When both music and sounds are set, the sounds check runs second and decides the
            // result.
            if (music)
            {
                source.enabled = useMusic;
            }

            if (sounds)
            {
                source.enabled = useSounds;
            }

            // Re-reading the prefs every frame lets an instance that has a source follow values
            // saved by another instance that has the toggles.
            Load();
        }
       

            // Without both toggles nothing below runs, so an instance with no UI never saves.
            if (UIsounds == null)
                return;

            if (UImusic == null)
                return;

            useSounds = UIsounds.isOn;
            useMusic = UImusic.isOn;

            Save();
        
	}

    void Load ()
    {
        // GetInt returns 0 for a missing key, so a fresh install takes this branch.
        if (PlayerPrefs.GetInt("SoundsSaved") == 0)
        {
            useMusic = true;
            useSounds = true;
            Save();
        }
        else
        {
            if (PlayerPrefs.GetInt("UseMusic") == 0)
            {
                useMusic = false;
            }
            else 
            {
                useMusic = true;
            }

            if (PlayerPrefs.GetInt("UseSounds") == 0)
            {
                useSounds = false;
            }
            else
            {
                useSounds = true;
            }
        }
    }

    void Save ()
    {
        if (useMusic)
        {
            PlayerPrefs.SetInt("UseMusic", 1);
        }
        else
        {
            PlayerPrefs.SetInt("UseMusic", 0);
        }

        if (useSounds)
        {
            PlayerPrefs.SetInt("UseSounds", 1);
        }
        else
        {
            PlayerPrefs.SetInt("UseSounds", 0);
        }

        PlayerPrefs.SetInt("SoundsSaved", 1);
    }
}
