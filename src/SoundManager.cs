using UnityEngine;

/// <summary>
/// Plays a clip by its name. self refers to the most recently awoken instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] clips;

    public static SoundManager self { get; private set; }

    private void Awake()
    {
        self = this;
    }

    public void PlaySound(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
            {
                audioSource.PlayOneShot(clip);
            }
        }
    }
}
