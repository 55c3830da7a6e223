using UnityEngine;

/// <summary>
/// Singleton that plays the normal background music, and the laugh music once the evil smiles.
/// </summary>
public class ChangeBGM : MonoBehaviour
{
    public static ChangeBGM instance;
    [SerializeField] protected AudioClip normalBGM;
    [SerializeField] protected AudioClip laughBGM;
    protected AudioSource bgmSource;

    private void Awake()
    {
        instance = this;
        bgmSource = GetComponent<AudioSource>();
        PlayBGM(normalBGM);
    }

    public void onLaughBegin()
    {
        PlayBGM(laughBGM);
    }

    protected void PlayBGM(AudioClip clip)
    {
        bgmSource.Stop();
        bgmSource.clip = clip;
        bgmSource.Play();
    }
}
