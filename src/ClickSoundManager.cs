/*
 * Keeps a single click player that survives scene loads, since a later copy destroys its own
 * object in Awake; Start applies the saved "soundint" mute setting and ClickEnableDisable
 * reapplies it.
 */
using UnityEngine;

public class ClickSoundManager : MonoBehaviour
{
    public static ClickSoundManager Instance;

    [SerializeField]
    AudioSource click;

    private void Awake()
    {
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
        ClickEnableDisable();
    }

    public void CLickClipPlay()
    {
        click.Play();
    }

    /// <summary>
    /// The click is muted unless "soundint" is 1.
    /// </summary>
    public void ClickEnableDisable()
    {
        click.mute = PlayerPrefs.GetInt("soundint") != 1;
    }
}
