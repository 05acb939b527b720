/*
 * Restores and toggles three on/off settings: sound effects, music and vibration, held in
 * buttons[0], [1] and [2], each with on and off visuals. Awake reads the "SoundFX", "Music" and
 * "Vibrations" PlayerPrefs keys, where a missing key counts as on, and the toggle methods flip the
 * stored value and the visuals. Only sound effects act directly here, through
 * AudioListener.volume. On iPhone the vibration row is hidden and shown as off. self points to the
 * last awakened instance.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Row object for the vibration option, hidden on iPhone.
    /// </summary>
    public GameObject vibrations;

    [System.Serializable]
    public class Buttons
    {
        public string settingName;
        public bool setting = true;
        public GameObject visualOn;
        public GameObject visualOff;
    }

    /// <summary>
    /// Indexed by position: 0 is sound effects, 1 is music, 2 is vibration; the array needs at
    /// least three entries with both visuals assigned.
    /// </summary>
    public Buttons[] buttons = new Buttons[3];

    public static Settings self { get; private set; }

    private void Awake()
    {       
        self = this;        

        // No saved key means the default, which is on.
        if (PlayerPrefs.HasKey("SoundFX") == false)
        {
            buttons[0].setting = true;
            buttons[0].visualOn.SetActive(true);
            buttons[0].visualOff.SetActive(false);
            // A volume of 1 is full global audio; 0 mutes every AudioSource through the listener.
            AudioListener.volume = 1;
            
        }
        else if(PlayerPrefs.GetInt("SoundFX", 0) == 1)
        {
            buttons[0].setting = true;
            buttons[0].visualOn.SetActive(true);
            buttons[0].visualOff.SetActive(false);
            AudioListener.volume = 1;
        }
        else
        {
            buttons[0].setting = false;
            buttons[0].visualOn.SetActive(false);
            buttons[0].visualOff.SetActive(true);
            AudioListener.volume = 0;
        }

        // For music, this script only sets the state and visuals; it does not touch playback.
        if (PlayerPrefs.HasKey("Music") == false)
        {
            buttons[1].setting = true;
            buttons[1].visualOn.SetActive(true);
            buttons[1].visualOff.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Music", 0) == 1 )
        {
            buttons[1].setting = true;
            buttons[1].visualOn.SetActive(true);
            buttons[1].visualOff.SetActive(false);
        }
        else
        {
            buttons[1].setting = false;
            buttons[1].visualOn.SetActive(false);
            buttons[1].visualOff.SetActive(true);            
        }
        if (PlayerPrefs.HasKey("Vibrations") == false)
        {
            buttons[2].setting = true;
            buttons[2].visualOn.SetActive(true);
            buttons[2].visualOff.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Vibrations", 0) == 1)
        {
            buttons[2].setting = true;
            buttons[2].visualOn.SetActive(true);
            buttons[2].visualOff.SetActive(false);
        }
        else
        {
            buttons[2].setting = false;
            buttons[2].visualOn.SetActive(false);
            buttons[2].visualOff.SetActive(true);
        }


        

        // Runs after the saved value is applied, so on iPhone vibration shows as off whatever was
        // stored; the stored key is left as it was.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            vibrations.SetActive(false);
            buttons[2].setting = false;
            buttons[2].visualOn.SetActive(false);
            buttons[2].visualOff.SetActive(true);
        }
        else
        {
            vibrations.SetActive(true);
        }
    }


    public void SoundFXOnOff()
    {
        // A missing key means the setting is on by default, so the first press turns it off and
        // creates the key.
        if(PlayerPrefs.HasKey("SoundFX") == false)
        {
            buttons[0].setting = false;
            buttons[0].visualOn.SetActive(false);
            buttons[0].visualOff.SetActive(true);
            PlayerPrefs.SetInt("SoundFX", 0);
            AudioListener.volume = 0;
        }

        else if(PlayerPrefs.GetInt("SoundFX", 0) == 0)
        {
            buttons[0].setting = true;
            buttons[0].visualOn.SetActive(true);
            buttons[0].visualOff.SetActive(false);
            PlayerPrefs.SetInt("SoundFX", 1);
            AudioListener.volume = 1;
            // Played after the volume is restored, so the confirmation sound can be heard.
            SoundManager.self.PlaySound("cling");
        }
        
        else
        {
            buttons[0].setting = false;
            buttons[0].visualOn.SetActive(false);
            buttons[0].visualOff.SetActive(true);
            PlayerPrefs.SetInt("SoundFX", 0);
            AudioListener.volume = 0;
        }
    }
    public void MusicOnOff()
    {
        // Same three-way toggle as sound effects: a missing key or 1 turns it off, and 0 turns it
        // on.
        if (PlayerPrefs.HasKey("Music") == false)
        {
            buttons[1].setting = false;
            buttons[1].visualOn.SetActive(false);
            buttons[1].visualOff.SetActive(true);
            PlayerPrefs.SetInt("Music", 0);
        }

        else if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            buttons[1].setting = true;
            buttons[1].visualOn.SetActive(true);
            buttons[1].visualOff.SetActive(false);
            PlayerPrefs.SetInt("Music", 1);
        }

        else
        {
            buttons[1].setting = false;
            buttons[1].visualOn.SetActive(false);
            buttons[1].visualOff.SetActive(true);
            PlayerPrefs.SetInt("Music", 0);
        }
    }
    /// <summary>
    /// Flips the stored value even on iPhone, where the next Awake shows it as off again.
    /// </summary>
    public void VibrationsOnOff()
    {
        if (PlayerPrefs.HasKey("Vibrations") == false)
        {
            buttons[2].setting = false;
            buttons[2].visualOn.SetActive(false);
            buttons[2].visualOff.SetActive(true);
            PlayerPrefs.SetInt("Vibrations", 0);
        }
    
        else if (PlayerPrefs.GetInt("Vibrations", 0) == 0)
        {
            buttons[2].setting = true;
            buttons[2].visualOn.SetActive(true);
            buttons[2].visualOff.SetActive(false);
            PlayerPrefs.SetInt("Vibrations", 1);
        }
    
        else
        {
            buttons[2].setting = false;
            buttons[2].visualOn.SetActive(false);
            buttons[2].visualOff.SetActive(true);
            PlayerPrefs.SetInt("Vibrations", 0);
        }
    }
}
