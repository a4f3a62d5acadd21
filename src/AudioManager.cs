using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField]
    AudioSource music;

    private void Awake()
    {
        // One instance lives through scene loads, as with WordManager.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        BGM_Func();
    }

    /// <summary>
    /// Plays the background music while "soundersz" is 1 and stops it otherwise.
    /// </summary>
    public void BGM_Func()
    {
        if (PlayerPrefs.GetInt("soundersz") == 1)
        {
            if (!music.isPlaying)
                music.Play();
        }
        else
        {
            music.Stop();
        }
    }
}
