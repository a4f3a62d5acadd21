/*
 * Drives the lobby menu of a word game: it restores saved settings, coins and best score from
 * PlayerPrefs on enable, and shows timed prompts such as rate-us, remove-ads and starter-pack
 * popups. It also splits the shared word list into per-length lists that the game scene reads
 * through the static Instance. Button handlers record the chosen mode, timer style, word length
 * and random flag in public fields before the play button loads the game scene asynchronously.
 * Leaderboard and achievement buttons authenticate through Social, which Awake routes to Google
 * Play Games. Update polls a static video-ad status string each frame to enable the ad button and
 * grant a pending reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class LobbyScript : MonoBehaviour
{
    [SerializeField]
    public Button videoAd;

    /// <summary>
    /// Popup and control objects wired in the Inspector; DisablePopups_Func hides only a subset of
    /// them, so the quit, game-mode and rate-us popups must be closed separately.
    /// </summary>
    [SerializeField]
    GameObject QuitPopup, starterPackPopup, unscuccessfulPopup, gameModePopup, spellingModePopup, settingsPopup, rateUsPopup, musicToggle, sfxToggle, vibrationToggle, pushNotification, storePopup, Infinitybutton, Timerbutton, layoutblocker, difficultyMode, randomMode, rewardPopup, removeADPopup, removeAdSuccessfulPopup, loading;

    [SerializeField]
    GameObject[] dots;

    [SerializeField]
    Button[] stars;

    [SerializeField]
    Button leftArrowButton, rightArrowButton;

    [SerializeField]
    Sprite star, starDummy, disableImage, enableImage, timerImage, lifeImage;

    [SerializeField]
    Image TimerlifeImage;

    [SerializeField]
    TextMeshProUGUI gameModeText, rateText, winAmount, totalCoinsText, difficultmodeText, shadowdifficultmodeText, letterText, randomText, shadowrandomText, highScore;
    string[] difficultmodenames = new string[] { };

    [SerializeField]
    Text videoText;


    /// <summary>
    /// Set in Awake, so the most recently awakened lobby becomes the instance other scripts read
    /// mode and word lists from.
    /// </summary>
    public static LobbyScript Instance { get; private set; }
    /// <summary>
    /// Overwritten by Gamemode_Func with the chosen name; the game modes it configures are
    /// "scramble" and "spelling".
    /// </summary>
    public string gameMode = "3";
    /// <summary>
    /// Stays empty until the infinity or timer button is pressed, or spelling mode preselects
    /// "Infinity".
    /// </summary>
    public string timer_infinity = "";
    /// <summary>
    /// Not serialized, so these lists are built only at runtime by Start and start empty on each
    /// new instance.
    /// </summary>
    [System.NonSerialized]
    public List<string> threeWords = new List<string>();
    [System.NonSerialized]
    public List<string> fourWords = new List<string>();
    [System.NonSerialized]
    public List<string> fiveWords = new List<string>();
    [System.NonSerialized]
    public List<string> sixWords = new List<string>();
    [System.NonSerialized]
    public List<string> sevenWords = new List<string>();
    [System.NonSerialized]
    public List<string> threeSixRandomWords = new List<string>();
    [System.NonSerialized]
    public List<string> fiveSevenRandomWords = new List<string>();
    /// <summary>
    /// num holds a reward amount waiting to be collected; rating is the zero-based star index, so 4
    /// means five stars; scrambleModeNo counts right-arrow steps in scramble mode.
    /// </summary>
    int num = 0, rating = 4, scrambleModeNo = 0;
    public int spellingModeNo = 0, letterStartingNo = 0;
    public bool random=false;
    /// <summary>
    /// Static so each prompt is shown at most once per app session even when the lobby is
    /// re-entered.
    /// </summary>
    public static bool starterflag=false, rateusflag=false;
    /// <summary>
    /// Mirrors the saved "totalCoins" value once Prefab_Func has run; the 500 here is replaced
    /// before it is shown.
    /// </summary>
    public int coinBalance = 500;
    String Achievement_Learner = "ACHIEVEMENT_LEARNER_ID";
    String Achievement_Topper = "ACHIEVEMENT_TOPPER_ID";
    String Achievement_Graduate = "ACHIEVEMENT_GRADUATE_ID";
    String Achievement_Scholar = "ACHIEVEMENT_SCHOLAR_ID";
    String Achievement_Master = "ACHIEVEMENT_MASTER_ID";
    int bestScore;


    /// <summary>
    /// Keeps the screen awake, limits input to one touch and activates Play Games before any Social
    /// call is made.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Instance = this;
        Input.multiTouchEnabled = false;
        InitGoogleService();
    }



    public void OnLeaderBoardClick_Func()
    {
        
        // Read at click time so the score reported is the latest one saved by the game.
        bestScore = PlayerPrefs.GetInt("bestscores");
        ClickSoundManager.Instance.CLickClipPlay();

        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                // The report result is ignored and the leaderboard UI opens without waiting for
                // it.
                Social.ReportScore(bestScore, "LEADERBOARD_ID", repotred =>
                {
                });
                Social.ShowLeaderboardUI();
            }

        });
    }
    public void OnAchievementClick_Func()
    {
       
        bestScore = PlayerPrefs.GetInt("bestscores");
        ClickSoundManager.Instance.CLickClipPlay();

        Social.localUser.Authenticate(success =>
        {
            
            if (success)
            {
                   
                // Only the single achievement for the band the best score falls in is reported, at
                // full progress; for example 120 falls in 100 to 199 and reports Graduate, while
                // scores below 25 report nothing but still open the UI.
                if (bestScore >= 25 && bestScore < 50)
                {
                    updateAchievements(Achievement_Learner);
                   
                }
                else if (bestScore >= 50 && bestScore < 100)
                {
                    updateAchievements(Achievement_Topper);
                
                }
                else if (bestScore >= 100 && bestScore < 200)
                {
                    updateAchievements(Achievement_Graduate);
              
                }
                else if (bestScore >= 200 && bestScore < 500)
                {
                    updateAchievements(Achievement_Scholar);
               
                }
                else if (bestScore >= 500)
                {
                    updateAchievements(Achievement_Master);
                   
                }

                Social.ShowAchievementsUI();
            }
        });

    }

    private void updateAchievements(String s)
    {
        Social.ReportProgress(s, 100.0f, (bool success) =>
        {
        });

    }

    /// <summary>
    /// Seeds the three settings keys with 1 when missing, so the HasKey checks that follow always
    /// pass and each toggle shows its saved state: enabled uses enableImage with child 1 shown,
    /// disabled uses disableImage with child 0 shown.
    /// </summary>
    void Prefab_Func()
    {
        if (!PlayerPrefs.HasKey("soundersz")) { PlayerPrefs.SetInt("soundersz", 1); }
        if (!PlayerPrefs.HasKey("soundint")) { PlayerPrefs.SetInt("soundint", 1); }
        if (!PlayerPrefs.HasKey("vibratersz")) { PlayerPrefs.SetInt("vibratersz", 1); }

        if (PlayerPrefs.HasKey("soundersz"))
        {

            if (PlayerPrefs.GetInt("soundersz") == 1)
            {
                musicToggle.transform.GetComponent<Image>().sprite = enableImage;
                musicToggle.transform.GetChild(0).gameObject.SetActive(false);
                musicToggle.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                musicToggle.transform.GetComponent<Image>().sprite = disableImage;
                musicToggle.transform.GetChild(0).gameObject.SetActive(true);
                musicToggle.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("soundint"))
        {
            if (PlayerPrefs.GetInt("soundint") == 1) {
                sfxToggle.transform.GetComponent<Image>().sprite = enableImage;
                sfxToggle.transform.GetChild(0).gameObject.SetActive(false);
                sfxToggle.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                sfxToggle.transform.GetComponent<Image>().sprite = disableImage;
                sfxToggle.transform.GetChild(0).gameObject.SetActive(true);
                sfxToggle.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("vibratersz")) {

            if (PlayerPrefs.GetInt("vibratersz") == 1) {
                vibrationToggle.transform.GetComponent<Image>().sprite = enableImage;
                vibrationToggle.transform.GetChild(0).gameObject.SetActive(false);
                vibrationToggle.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                vibrationToggle.transform.GetComponent<Image>().sprite = disableImage;
                vibrationToggle.transform.GetChild(0).gameObject.SetActive(true);
                vibrationToggle.transform.GetChild(1).gameObject.SetActive(false);
            }
        }

        // A missing best score is shown and stored as 0, so later GetInt calls and the leaderboard
        // report have a value.
        if (PlayerPrefs.HasKey("bestscores"))
        {
            highScore.text = "" + PlayerPrefs.GetInt("bestscores");
        }
       else
        {
            highScore.text = "0";
            PlayerPrefs.SetInt("bestscores", 0);
        }


        if (PlayerPrefs.HasKey("totalCoins"))
        {
            // A negative saved balance is clamped to 0 and written back before it is displayed.
            coinBalance = PlayerPrefs.GetInt("totalCoins");
            

            if (coinBalance < 0) { coinBalance = 0; PlayerPrefs.SetInt("totalCoins", coinBalance); }
            totalCoinsText.text = "" + PlayerPrefs.GetInt("totalCoins");
        }
        else
        {
            // First launch grants 250 coins and saves them, overriding the field default.
            coinBalance = 250;
            totalCoinsText.text = "" + coinBalance;
            PlayerPrefs.SetInt("totalCoins", coinBalance);
        }
    }

    /// <summary>
    /// Prefab_Func runs first so coinBalance is loaded before the starter-pack coroutine checks it.
    /// </summary>
    private void OnEnable()
    {
        Prefab_Func();
        StartCoroutine(starterpack_func());
        highScore.text = "" + PlayerPrefs.GetInt("bestscores");
        layoutblocker.SetActive(true);
        // The rate-us prompt needs more than 25 wins, no "neverAsk" key, no earlier prompt this
        // session and a win count divisible by 3; for example 27 wins shows it and 28 does not.
        if (GameManager.no_of_wins > 25 && !PlayerPrefs.HasKey("neverAsk") && !rateusflag )
        {
            if(GameManager.no_of_wins % 3 == 0)
            {
                rateUsPopup.SetActive(true);
                rateusflag = true;
            }
        
        }

        // Unlike rate-us there is no session flag here, so at, say, 25 wins without "removeAds"
        // the popup reappears on every enable until the win count changes.
        if(GameManager.no_of_wins > 20 && !PlayerPrefs.HasKey("removeAds")){
            if(GameManager.no_of_wins % 5 == 0)
            {
                removeADPopup.SetActive(true);
            }
        }
      

    }

    /// <summary>
    /// After a one-second delay, offers the starter pack once per session to players who never
    /// bought it and hold fewer than 20 coins.
    /// </summary>
    IEnumerator starterpack_func()
    {
        yield return new WaitForSeconds(1f);
        if (!starterflag && !PlayerPrefs.HasKey("starterPack") && coinBalance < 20)
        {
            starterPackPopup.SetActive(true);
            starterflag = true;
        }
    }
    /// <summary>
    /// Waits one second, then sorts the shared word array by length, stopping at the first null
    /// entry or the end of the array.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        // Three-letter words and any other length outside 4 to 7 are skipped; threeSixRandomWords
        // gets every 4 to 7 letter word and fiveSevenRandomWords every 5 to 7 letter word. The
        // lists are never cleared, so this must run only once per instance.
        for (int i = 0; i < WordManager.entirewords.Length && WordManager.entirewords[i] != null; i++)
        {
            if (WordManager.entirewords[i].Length != 3)
            {
                if (WordManager.entirewords[i].Length == 4)
                {
                    fourWords.Add(WordManager.entirewords[i]);
                    threeSixRandomWords.Add(WordManager.entirewords[i]);
                }
                else if (WordManager.entirewords[i].Length == 5)
                {
                    fiveWords.Add(WordManager.entirewords[i]);
                    threeSixRandomWords.Add(WordManager.entirewords[i]);
                    fiveSevenRandomWords.Add(WordManager.entirewords[i]);
                }
                else if (WordManager.entirewords[i].Length == 6)
                {
                    sixWords.Add(WordManager.entirewords[i]);
                    threeSixRandomWords.Add(WordManager.entirewords[i]);
                    fiveSevenRandomWords.Add(WordManager.entirewords[i]);
                }
                else if (WordManager.entirewords[i].Length == 7)
                {
                    sevenWords.Add(WordManager.entirewords[i]);
                    threeSixRandomWords.Add(WordManager.entirewords[i]);
                    fiveSevenRandomWords.Add(WordManager.entirewords[i]);
                }
            }
        }
        Debug.Log("4 " + fourWords.Count + " 5 " + fiveWords.Count + " 6 " + sixWords.Count + " 7 " + sevenWords.Count);
    }

    public void InitGoogleService()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LogIn()
    {
        Social.localUser.Authenticate(success =>
        {
            
        });
    }

    private void Update()
    {
        // Copies the ad status text every frame, showing an empty string while no status is set.
        videoText.text = AdcolonyScript.videoString != null ? AdcolonyScript.videoString : "";

        if (PlayerPrefs.HasKey("videoRewarded"))
        {
            if (PlayerPrefs.GetInt("videoRewarded") == 1)
            {
                // The key is deleted before the reward is granted so a saved reward is paid once,
                // not on every frame.
                PlayerPrefs.DeleteKey("videoRewarded");
                AdcolonyScript.videoString = "rewarded";
                RewardPopup_Func(20);
            }
        }
        // GetKey is true on every frame the key is held, so the quit popup is reopened each frame
        // while Escape stays down.
        if (Input.GetKey(KeyCode.Escape))
            quitPopUP_func(2);

        // The video button is enabled only while the status string equals "videoLoaded".
        if (AdcolonyScript.videoString == "videoLoaded")
            videoAd.interactable = true;
        else
            videoAd.interactable = false;
    }

    /// <summary>
    /// Acts as a toggle: a second press closes the settings popup together with the other popups
    /// DisablePopups_Func handles.
    /// </summary>
    public void OnSettingsClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        if (settingsPopup.activeSelf == false)
            settingsPopup.SetActive(true);
        else
            DisablePopups_Func();
    }

    public void FacebookLike_Func()
    {
        Application.OpenURL("https://www.facebook.com/norriviosoftware");
    }

    public void InstaLike_Func()
    {
        Application.OpenURL("https://www.instagram.com/norriviosoftware/");
        
    }

    public void TwitterLike_Func()
    {
        Application.OpenURL("https://twitter.com/norrivio");
    }

    public void ContactUS_Func()
    {
        Application.OpenURL("https://www.norriviostudios.com/contact.php");
    }


    /// <summary>
    /// 0 opens the prompt, 1 closes it, 2 closes it and sets "neverAsk", and any other value sets
    /// "neverAsk" and opens a page depending on the chosen star rating.
    /// </summary>
    public void RateUs_Func(int no)
    {
        if (no == 0)
        {
            ClickSoundManager.Instance.CLickClipPlay();
            rateUsPopup.SetActive(true);
        }
        else if (no == 1)
        {
            if (rateUsPopup.active)
                rateUsPopup.SetActive(false);
        }
        else if (no == 2)
        {
            PlayerPrefs.SetString("neverAsk", "true");
            if (rateUsPopup.active)
                rateUsPopup.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetString("neverAsk", "true");
            // rating 4 is the fifth star, so only a five-star choice opens the Play Store page.
            if (rating == 4)
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.Norrivio.SpellingTutor&hl=en");
            else
                Application.OpenURL("");
        }
    }

    /// <summary>
    /// Clears the other popups first; 1 quits the app, 2 shows the quit popup and any other value
    /// hides it.
    /// </summary>
    public void quitPopUP_func(int n)
    {
        
        DisablePopups_Func();
        if (n == 1)
            Application.Quit();
        if (n == 2)
            QuitPopup.SetActive(true);
        else
            QuitPopup.SetActive(false);
    }

    /// <summary>
    /// Stars up to and including index no are made opaque and the rest transparent; for example no
    /// = 2 lights stars 0 to 2 and sets the text to "3 Star".
    /// </summary>
    public void Starselection_Func(int no)
    {
        int i = 0;
        for (int j = 0; j < 5; j++)
        {
            if (i <= no)
            {
                Color color = new Color();
                color = stars[j].GetComponent<Image>().color;
                color.a = 1f;
                stars[j].GetComponent<Image>().color = color;
            }
            else
            {
                Color color = new Color();
                color = stars[j].GetComponent<Image>().color;
                color.a = 0f;
                stars[j].GetComponent<Image>().color = color;
            }
            i++;
        }
        rating = no;
        rateText.text = "" + (no + 1) + " Star";
    }

    /// <summary>
    /// A saved 0 switches music on and anything else, including a missing key, switches it off;
    /// only no == 1 plays the click and tells AudioManager to reapply background music, so other
    /// values flip the state silently.
    /// </summary>
    public void MusicToggleClick_Func(int no)
    {
        
        Debug.Log("muscic  "+PlayerPrefs.HasKey("soundersz"));
        Debug.Log("muscic key   " + PlayerPrefs.GetInt("soundersz"));
        if (PlayerPrefs.HasKey("soundersz") && PlayerPrefs.GetInt("soundersz") == 0)
        {
            musicToggle.transform.GetComponent<Image>().sprite = enableImage;
            musicToggle.transform.GetChild(0).gameObject.SetActive(false);
            musicToggle.transform.GetChild(1).gameObject.SetActive(true);
            PlayerPrefs.SetInt("soundersz", 1);
        }
        else
        {
            musicToggle.transform.GetComponent<Image>().sprite = disableImage;
            musicToggle.transform.GetChild(0).gameObject.SetActive(true);
            musicToggle.transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("soundersz", 0);
        }

        if (no == 1)
        {
            ClickSoundManager.Instance.CLickClipPlay();
            AudioManager.Instance.BGM_Func();
        }
    }

    public void SFXToggleClick_Func(int no)
    {
        Debug.Log("soundint  " + PlayerPrefs.GetInt("soundint"));
        
        // The reverse test of the music toggle: a saved 1 turns effects off, otherwise they are
        // turned on and saved as 1.
        if (PlayerPrefs.HasKey("soundint") && PlayerPrefs.GetInt("soundint") == 1)
        {
            sfxToggle.transform.GetComponent<Image>().sprite = disableImage;
            sfxToggle.transform.GetChild(0).gameObject.SetActive(true);
            sfxToggle.transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("soundint", 0);
        }
        else
        {

            sfxToggle.transform.GetComponent<Image>().sprite = enableImage;
            sfxToggle.transform.GetChild(0).gameObject.SetActive(false);
            sfxToggle.transform.GetChild(1).gameObject.SetActive(true);
            PlayerPrefs.SetInt("soundint", 1);
        }
        // The click is played after the setting is saved, and ClickEnableDisable then applies the
        // new state.
        if (no == 1)
        {
            ClickSoundManager.Instance.CLickClipPlay();
            ClickSoundManager.Instance.ClickEnableDisable();
        }
    }

    public void VibrationToggleClick_Func(int no)
    {
        if (PlayerPrefs.HasKey("vibratersz") && PlayerPrefs.GetInt("vibratersz") == 1)
        {
            vibrationToggle.transform.GetComponent<Image>().sprite = disableImage;
            vibrationToggle.transform.GetChild(0).gameObject.SetActive(true);
            vibrationToggle.transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("vibratersz", 0);
        }
        else
        {
            vibrationToggle.transform.GetComponent<Image>().sprite = enableImage;
            vibrationToggle.transform.GetChild(0).gameObject.SetActive(false);
            vibrationToggle.transform.GetChild(1).gameObject.SetActive(true);
            PlayerPrefs.SetInt("vibratersz", 1);
        }
        if (no == 1)
            ClickSoundManager.Instance.CLickClipPlay();
    }

    /// <summary>
    /// Closes the settings, store, reward, unsuccessful, starter-pack, remove-ads and
    /// remove-ads-success popups; popups already hidden are left untouched.
    /// </summary>
    public void DisablePopups_Func()
    {
        if (settingsPopup.activeSelf)
            settingsPopup.SetActive(false);
        if (storePopup.active)
            storePopup.SetActive(false);
        if (rewardPopup.active)
            rewardPopup.SetActive(false);
        if (unscuccessfulPopup.active)
            unscuccessfulPopup.SetActive(false);
        if (starterPackPopup.active)
            starterPackPopup.SetActive(false);
        if (removeADPopup.active)
            removeADPopup.SetActive(false);
        if (removeAdSuccessfulPopup.active)
            removeAdSuccessfulPopup.SetActive(false);
    }

    public void StorePopup_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        if (!storePopup.active)
            storePopup.SetActive(true);
        else
            DisablePopups_Func();
    }

    public void RewardPopup_Func(int no)
    {
        DisablePopups_Func();
        // An amount of 20 is the video-ad reward, so the ad script is notified before the popup is
        // shown.
        if (no == 20)
            AdcolonyScript.Instance.rewarded();
        // 2000 is handled as the remove-ads purchase and shows only the success popup; any other
        // amount is shown and held in num until the player collects it.
        if (no != 2000)
        {

            rewardPopup.SetActive(true);
            winAmount.text = "" + no;
            num = no;
        }
        else
        {
            removeAdSuccessfulPopup.SetActive(true);
        }
    }

    public void CloserewardPopUp_Funcc()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        // The new total is built from the displayed coin text, so that text must hold a plain
        // integer; for example "250" plus a pending 20 saves and shows 270, and num is reset to 0
        // so a second close adds nothing.
        num += int.Parse(totalCoinsText.text);
        PlayerPrefs.SetInt("totalCoins", num);
        totalCoinsText.text = "" + num;
        coinBalance = num;
        if (rewardPopup.active)
            rewardPopup.SetActive(false);
        num = 0;
    }

    /// <summary>
    /// 0 shows the unsuccessful popup and any other value hides it.
    /// </summary>
    public void Unscuccessful_Func(int n)
    {
        if (n == 0)
            unscuccessfulPopup.SetActive(true);
        else
            unscuccessfulPopup.SetActive(false);
    }

    /// <summary>
    /// Opens the mode popup and records the mode; scramble starts at 4 letters with both timer and
    /// infinity offered, spelling starts at 5 letters with infinity preselected and the timer
    /// hidden.
    /// </summary>
    public void Gamemode_Func(string gameName)
    {
        DisablePopups_Func();
        ClickSoundManager.Instance.CLickClipPlay();
        gameModePopup.SetActive(true);
        gameMode = gameName;


        if (gameMode == "scramble")
        {
            gameModeText.text = "SCRAMBLE";
            letterStartingNo = 4;
            Timerbutton.gameObject.SetActive(true);
            // Shifts the infinity button left to sit beside the visible timer button; spelling
            // recenters it at 0.
            Infinitybutton.transform.localPosition = new Vector2(-107, Infinitybutton.transform.localPosition.y);

            randomText.text = "4 - 7 random words";
            shadowrandomText.text = "4 - 7 random words";

        }
        else if (gameMode == "spelling")
        {
            gameModeText.text = "SPELLING";
            letterStartingNo = 5;
            Timerbutton.gameObject.SetActive(false);
            Infinitybutton.transform.localPosition = new Vector2(0, Infinitybutton.transform.localPosition.y);
            Infinitybutton.transform.GetChild(2).gameObject.SetActive(true);
            timer_infinity = "Infinity";
            layoutblocker.SetActive(false);

            randomText.text = "5 - 7 random words";
            shadowrandomText.text = "5 - 7 random words";



        }
        else
        {
            // Any other name closes the popup and resets selections, arrows and step counters;
            // gameMode already holds that name here, so the inner check sets 5 letters.
            if (gameModePopup.activeSelf)
            {
                layoutblocker.SetActive(true);
                Infinitybutton.transform.GetChild(2).gameObject.SetActive(false);
                Timerbutton.transform.GetChild(2).gameObject.SetActive(false);
                rightArrowButton.interactable = true;
                leftArrowButton.interactable = false;
                scrambleModeNo = 0;
                spellingModeNo = 0;
                if (gameMode == "scramble")
                    letterStartingNo = 4;
                else
                    letterStartingNo = 5;
                difficultmodeText.text = letterStartingNo + " letter words";
                shadowdifficultmodeText.text = letterStartingNo + " letter words";
                gameModePopup.SetActive(false);


            }
        }
        // Refreshes both label copies for whichever branch ran.
        difficultmodeText.text = letterStartingNo + " letter words";
        shadowdifficultmodeText.text = letterStartingNo + " letter words";
    }

    /// <summary>
    /// Selects fixed-length mode by showing the last child of the difficulty option as its marker
    /// and hiding the random option's marker.
    /// </summary>
    public void onClickDiff_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        random = false;
        difficultyMode.transform.GetChild(difficultyMode.transform.childCount - 1).gameObject.SetActive(true);
        randomMode.transform.GetChild(randomMode.transform.childCount - 1).gameObject.SetActive(false);
    }

    public void Leftarrow_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        random = false;
        difficultyMode.transform.GetChild(difficultyMode.transform.childCount - 1).gameObject.SetActive(true);
        randomMode.transform.GetChild(randomMode.transform.childCount - 1).gameObject.SetActive(false);
        int no = 0;

        // Steps down one letter, clamped at 4 for scramble and 5 for spelling; for example
        // scramble at 5 letters with step 1 goes to 4 letters, step 0, and disables the left
        // arrow.
        letterStartingNo -= 1;
        string[] difficultmodenames = new string[] { "", "", "", "" };

        if (gameMode == "scramble")
        {
            scrambleModeNo -= 1; no = scrambleModeNo;
            if (letterStartingNo <= 4)
                letterStartingNo = 4;
        }
        else
        {
            spellingModeNo -= 1; no = spellingModeNo;
            if (letterStartingNo <= 5)
                letterStartingNo = 5;
        }
        rightArrowButton.interactable = true;
        if (no <= 0)
        {

            no = 0;
            rightArrowButton.interactable = true;
            leftArrowButton.interactable = false;
        }
        difficultmodeText.text = letterStartingNo + " letter words";
        shadowdifficultmodeText.text = letterStartingNo + " letter words";
    }

    public void Rightarrow_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        random = false;
        difficultyMode.transform.GetChild(difficultyMode.transform.childCount - 1).gameObject.SetActive(true);
        randomMode.transform.GetChild(randomMode.transform.childCount - 1).gameObject.SetActive(false);
        int no = 0;
        string[] difficultmodenames = new string[] { "", "", "", "" };

        if (gameMode == "scramble")
        {
            scrambleModeNo += 1;
            no = scrambleModeNo;
        }
        else
        {
            spellingModeNo += 1;
            no = spellingModeNo;
        }

        // For example spelling from 5 letters with step 0 goes to step 1 and 6 letters, then to
        // step 2, which exceeds 1 and pins the length at 7.
        letterStartingNo += 1;

        leftArrowButton.interactable = true;
        Debug.Log("N o   " + no);
        // Scramble allows three steps up (4 to 7 letters) and spelling two (5 to 7); the last step
        // holds the length at 7 and disables the right arrow.
        if (no > 2 && gameMode == "scramble")
        {

            no = difficultmodenames.Length - 1;
            letterStartingNo = 7;
            rightArrowButton.interactable = false;
        }
        else if (no > 1 && gameMode == "spelling")
        {

            no = difficultmodenames.Length - 2;
            letterStartingNo = 7;
            rightArrowButton.interactable = false;
        }
        difficultmodeText.text = letterStartingNo + " letter words";
        shadowdifficultmodeText.text = letterStartingNo + " letter words";
    }

    /// <summary>
    /// The chosen mode, length, timer and random settings stay in public fields on Instance for the
    /// game scene to read after loading.
    /// </summary>
    public void OnPlayClick()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        // The loading coroutine shows the dots and then loads the game scene.
        StartCoroutine(LoadYourAsyncScene());
    }
    /// <summary>
    /// Runs one full dot cycle before starting the load, 0.25 seconds per dot, so with three dots
    /// the load begins after 0.75 seconds; the dots keep cycling until the scene at build index 1
    /// finishes loading.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        loading.SetActive(true);
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].SetActive(true);
            yield return new WaitForSeconds(0.25f);
            off();
        }

        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        while (!operation.isDone)
        {
            for (int i = 0; i < dots.Length; i++)
            {
                dots[i].SetActive(true);
                yield return new WaitForSeconds(0.25f);
                off();
            }
        }
    }
    /// <summary>
    /// Hides every dot so only the dot just activated is visible during each step.
    /// </summary>
    void off()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].SetActive(false);
        }
    }

    /// <summary>
    /// Choosing infinity or timer sets timer_infinity, moves the child 2 marker to the pressed
    /// button and hides layoutblocker, which OnEnable shows again.
    /// </summary>
    public void OnInfinityClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        layoutblocker.SetActive(false);
        timer_infinity = "Infinity";
        Infinitybutton.transform.GetChild(2).gameObject.SetActive(true);
        Timerbutton.transform.GetChild(2).gameObject.SetActive(false);
    }
    public void OnTimerClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        layoutblocker.SetActive(false);
        timer_infinity = "timer";
        Infinitybutton.transform.GetChild(2).gameObject.SetActive(false);
        Timerbutton.transform.GetChild(2).gameObject.SetActive(true);
    }
    /// <summary>
    /// The reverse of onClickDiff_Func: sets random and moves the selection marker to the random
    /// option's last child.
    /// </summary>
    public void OnRandomClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        random = true;
        difficultyMode.transform.GetChild(difficultyMode.transform.childCount - 1).gameObject.SetActive(false);
        randomMode.transform.GetChild(randomMode.transform.childCount - 1).gameObject.SetActive(true);
}

}
