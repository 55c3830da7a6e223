using UnityEngine;

/// <summary>
/// One-shot player for SoundManager; free while its AudioSource is not playing.
/// </summary>
public class AUDIOPlayer : MonoBehaviour
{
    protected AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public bool CheckCanPlay()
    {
        return !audioSource.isPlaying;
    }

    public void playClip(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }
}
