/*
 * Runs one session of a word puzzle with two modes. In scramble the player rebuilds a shuffled
 * word by tapping letter buttons, with an optional countdown. In spelling some slots of a word
 * start blank and are filled from a pool of eight letters padded with random ones. LayoutSet_Func
 * picks the length and word list from LobbyScript, the picker methods create the slots and bind
 * each button to onButtonClick_Func, and a full set of slots goes to CheckResult_Func, which
 * starts Win_Func or Wrong_Func. Update runs the countdown and drains the multiplier bar, and
 * TimesUp_Func reveals the answer and credits coins, saved in PlayerPrefs with the best score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;


public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake each time one awakens, so the most recently awakened GameManager is the
    /// one other code reaches.
    /// </summary>
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Arrow images lit one per multiplier tier, with each arrow's first child text given the same
    /// color. fillAmountMultiplier indexes entries 0 to 4, so the list needs at least five.
    /// </summary>
    [SerializeField] private List<GameObject> mulitiplerArrowArr = new List<GameObject>();

    /// <summary>
    /// Letter buttons of the current round, taken from the active layout's children.
    /// OnRetryClick_Func strips their listeners and clears this list before LayoutSet_Func refills
    /// it.
    /// </summary>
    private List<GameObject> wordsholder = new List<GameObject>();
    /// <summary>
    /// Answer slots instantiated from placeHolder, one per letter. Child 0 is the background image
    /// and child 1 the letter text, an arrangement every method here relies on. They are destroyed
    /// and recreated for each new word.
    /// </summary>
    private List<GameObject> wordsplaceholder = new List<GameObject>();
    /// <summary>
    /// Holds the LobbyScript list itself, not a copy, because List is a reference type. Each word
    /// picked is removed from that shared list, so it is not drawn again while the list lives.
    /// </summary>
    private List<string> wordsArray = new List<string>();
    /// <summary>
    /// Letters of the current answer in order, compared slot by slot in CheckResult_Func and
    /// written out by the hints and the end screen.
    /// </summary>
    private List<char> charStoreArray = new List<char>();

    /// <summary>
    /// Spelling mode's button letters: the blanked-out letters first, then random letters from a to
    /// z until there are eight, shuffled in place.
    /// </summary>
    private List<char> spellingStore = new List<char>();
    /// <summary>
    /// Starting text of each spelling slot, either a letter or an empty string for a blank;
    /// Reset_Func restores the slots from it.
    /// </summary>
    private List<string> dummyspellingResetArr = new List<string>();
    /// <summary>
    /// Spelling slots that start blank, in word order; spelling clicks and hints target only these.
    /// </summary>
    private List<GameObject> dummyObjArr = new List<GameObject>();
    /// <summary>
    /// Buttons pressed in the current attempt, in click order; the hint methods re-enable or
    /// disable entries by comparing their letters.
    /// </summary>
    private List<GameObject> clickedbjArr = new List<GameObject>();
    /// <summary>
    /// Slot indexes left open by the last hint. While it is non-empty, onButtonClick_Func sends
    /// each click to indexno[indexInc] instead of the next slot in order.
    /// </summary>
    private List<int> indexno = new List<int>();
    /// <summary>
    /// Upper-case correct letters for the entries of dummyObjArr, same order; SpellingHint_Func
    /// compares against them and writes them.
    /// </summary>
    private List<string> spelling_letters = new List<string>();
    /// <summary>
    /// Letters written into slots, in click order; SpellingHint_Func empties it.
    /// </summary>
    private List<string> clickedLetter = new List<string>();
    /// <summary>
    /// Local positions of the spelling buttons; OnShuffle_Func permutes these and reapplies them,
    /// so the buttons move while keeping their letters.
    /// </summary>
    private List<Vector3> wordsHolderPos = new List<Vector3>();
    /// <summary>
    /// Coin cost of the next hint. It starts at 5, grows by 5 after each hint bought, and returns
    /// to 5 only when OnRetryClick_Func(1) starts a new game.
    /// </summary>
    private int hintValue = 5;
    /// <summary>
    /// Coin multiplier per tier, chosen by fillval; tier 2 gives x6. Tier 5 has no entry here,
    /// which TimesUp_Func checks before indexing.
    /// </summary>
    private int[] multiplierNo = new int[] { 2, 4, 6, 8, 10 };
    /// <summary>
    /// Full round time in seconds; the timer ring shows time divided by this. Win_Func caps bonus
    /// time at the literal 30, not at this field.
    /// </summary>
    private float timeAmount = 30;
    /// <summary>
    /// Lower bounds of tiers 0 to 3 on the multiplier bar, checked in fillAmountMultiplier. The
    /// last entry is not read, as tier 4 is tested against 0.98 and 0.99 instead.
    /// </summary>
    private float[] fillamount = new float[] { 0.165f, 0.38f, 0.58f, 0.79f, 1f };
    /// <summary>
    /// Replaced on each RequestInterstitial call and null until TimesUp_Func first requests an ad.
    /// </summary>
    private InterstitialAd interstitial;

    [SerializeField] private GameObject loading;
    [SerializeField] private GameObject threeWordsLayout;
    [SerializeField] private GameObject fourWordsLayout;
    [SerializeField] private GameObject fiveWordsLayout;
    [SerializeField] private GameObject sixWordsLayout;
    [SerializeField] private GameObject sevenwordsLayout;
    [SerializeField] private GameObject placeHolderLayout;
    [SerializeField] private GameObject placeHolder;
    [SerializeField] private GameObject spellingletterLayout;
    [SerializeField] private GameObject TimesUp;
    [SerializeField] private GameObject yourScoreText;
    [SerializeField] private GameObject addUpCoin;
    [SerializeField] private GameObject multiplierText;
    [SerializeField] public GameObject videoButton;
    [SerializeField] private GameObject hintButton;
    [SerializeField] private GameObject currentBalance;
    [SerializeField] private GameObject TimesUpsLayout;
    [SerializeField] private GameObject circleLayout;
    [SerializeField] private GameObject spellingWordsHolder;
    [SerializeField] private GameObject shuffleButton;
    [SerializeField] private GameObject insufficientCoinsLAyout;
    [SerializeField] private GameObject quitPopup;
    [SerializeField] private GameObject homebutton;
    [SerializeField] private GameObject backbutton;
    [SerializeField] private GameObject retrybutton;
    [SerializeField] private GameObject winAnim;


    [SerializeField] private Image timer;
    [SerializeField] private Image Right;
    [SerializeField] private Image Wrong;
    [SerializeField] private Image WinCircle;
    [SerializeField] private Image multiplierFill;

    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI rightWordisText;
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private TextMeshProUGUI bestScoreText;
    [SerializeField] private TextMeshProUGUI quitText;
    public Text videoText;


    [SerializeField] private Button clearButton;

    private LobbyScript lobby;

    [SerializeField] private GameObject[] dots;

    /// <summary>
    /// Letter count of the current word; it selects the layout, slot size and word list.
    /// </summary>
    private int gameModeNo;
    /// <summary>
    /// Index of the next slot to fill; when it equals the slot count, CheckResult_Func runs.
    /// </summary>
    private int increment;
    private int score;
    private int bestScore;
    private int multiNo;
    /// <summary>
    /// Multiplier tier from fillAmountMultiplier: 0 to 4 index multiplierNo, and 5 means the bar is
    /// below the first threshold.
    /// </summary>
    private int fillval;
    private int currentBalanceValue;
    /// <summary>
    /// Coins credited on the last end screen; VideoReward_Func doubles it, and the video button
    /// stays disabled while it is 0.
    /// </summary>
    private int addUp;
    /// <summary>
    /// Position in indexno of the next hinted slot to fill.
    /// </summary>
    private int indexInc;
    /// <summary>
    /// Static copy of score, written on each win.
    /// </summary>
    public static int no_of_wins;
    /// <summary>
    /// Seconds left; it counts down only while updatebool is false.
    /// </summary>
    private float time;
    /// <summary>
    /// Scale for slot backgrounds, set per word length: 1 for three or four letters, down to 0.61
    /// for seven.
    /// </summary>
    private float scaleSize;
    /// <summary>
    /// True after a hint is bought in the current attempt; cleared by resets, wrong answers and new
    /// rounds.
    /// </summary>
    private bool hintEnable;
    /// <summary>
    /// Pause flag for the countdown: false lets Update run the timer, true stops it. Spelling mode
    /// and untimed scramble keep it true.
    /// </summary>
    private bool updatebool;
    /// <summary>
    /// When true, Update stops draining the multiplier bar. It is set while the quit popup or the
    /// end screen is up.
    /// </summary>
    private bool multiplier;
    private bool reset;
    /// <summary>
    /// Set when OtherWordsCheck_Func accepts another listed word; TimesUp_Func skips the wrong
    /// flash when it is set.
    /// </summary>
    private bool win;
    /// <summary>
    /// True when the player quit through onYesClick with time still left. TimesUp_Func then skips
    /// the wrong flash, the times-up banner and the pause before the tally.
    /// </summary>
    private bool yesButton;


    private void Awake()
    {
        Instance = this;
        // With multi-touch off, only one touch is reported at a time, so letter taps arrive one by
        // one.
        Input.multiTouchEnabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A first run stores 0 under bestscores, so the key exists for later reads and
        // comparisons.
        if (PlayerPrefs.HasKey("bestscores"))
        {
            bestScore = PlayerPrefs.GetInt("bestscores");
        }
        else
        {
            bestScore = 0;
            PlayerPrefs.SetInt("bestscores", bestScore);
        }
        bestScoreText.text = "" + bestScore;
        scoreText.text = "" + score;
    }

    private void Start()
    {
        time = timeAmount;
        lobby = LobbyScript.Instance;

        // The balance is copied from LobbyScript once. From here on this class keeps its own count
        // and saves it under totalCoins.
        currentBalanceValue = lobby.coinBalance;
        currentBalance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + currentBalanceValue;
        // The timer ring starts transparent; LayoutSet_Func makes it visible only in timed
        // scramble.
        Color c = new Color();
        c = timer.GetComponent<Image>().color;
        c.a = 0;
        timer.GetComponent<Image>().color = c;

        // Only the "timer" setting lets the countdown run; any other value leaves it paused.
        if (lobby.timer_infinity == "timer")
        {
            updatebool = false;
        }
        else
        {
            updatebool = true;
        }

        LayoutSet_Func();

        // The ad SDK is initialized after the first round is built; interstitials are requested
        // later, when a game ends.
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
    }

    /// <summary>
    /// Prepares one round. It resets the hint state, chooses the word length, activates the
    /// matching layout, gathers its buttons into wordsholder and hands off to the mode's word
    /// picker. wordsplaceholder must already be empty, as OnRetryClick_Func leaves it, because the
    /// pickers append new slots to it.
    /// </summary>
    private void LayoutSet_Func()
    {
        indexno.Clear();
        indexInc = 0;
        hintButton.SetActive(true);
        winAnim.SetActive(false);
        hintEnable = false;
        win = false;
        yesButton = false;
        // The hint button is enabled only when the balance covers the current cost; a balance of 8
        // with hintValue 10 leaves it disabled.
        if (currentBalanceValue >= hintValue)
        {
            hintButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            hintButton.GetComponent<Button>().interactable = false;
        }
        // A round built while the quit popup is open, such as after a win that finishes behind it,
        // keeps the multiplier frozen.
        if (quitPopup.activeSelf == false)
        {
            multiplier = false;
        }
        // A fixed length comes from the lobby; otherwise a new random length is drawn for every
        // round.
        if (lobby.random == false)
        {
            gameModeNo = lobby.letterStartingNo;

        }
        else
        {
            if (lobby.gameMode == "scramble")
            {
                gameModeNo = Random.Range(4, 8);//Scramble random no. from 4to 7
            }
            else if (lobby.gameMode == "spelling")
            {
                gameModeNo = Random.Range(5, 8);//Spelling random no. from 5to 7 
            }
        }
        wordsholder.Clear();
        if (lobby.gameMode == "scramble")
        {
            shuffleButton.SetActive(false);
            circleLayout.SetActive(true);
            spellingWordsHolder.SetActive(false);
            timer.gameObject.SetActive(true);
            if (lobby.timer_infinity == "timer")
            {
                Color c = new Color();
                c = timer.GetComponent<Image>().color;
                c.a = 1;
                timer.GetComponent<Image>().color = c;
                // Likewise, the countdown stays paused when the next word is laid out behind the
                // quit popup.
                if (quitPopup.activeSelf == false)
                {
                    updatebool = false;
                }

            }
            else
            {
                updatebool = true;
            }

            // Each case sets the slot font size, the slot scale, the layout whose children become
            // the buttons, and the word list of that length.
            switch (gameModeNo)
            {
                // Three letters can be reached only through lobby.letterStartingNo, since the
                // random pick starts at four.
                case 3:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 70;
                    threeWordsLayout.SetActive(true);
                    scaleSize = 1;
                    for (int i = 0; i < threeWordsLayout.transform.childCount; i++)
                    {
                        wordsholder.Add(threeWordsLayout.transform.GetChild(i).gameObject);
                    }
                    wordsArray = lobby.threeWords;
                    break;

                case 4:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 70;
                    scaleSize = 1;
                    fourWordsLayout.SetActive(true);
                    for (int i = 0; i < fourWordsLayout.transform.childCount; i++)
                    {
                        wordsholder.Add(fourWordsLayout.transform.GetChild(i).gameObject);
                    }
                    wordsArray = lobby.fourWords;
                    break;

                case 5:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 70;
                    scaleSize = 0.87f;
                    fiveWordsLayout.SetActive(true);
                    for (int i = 0; i < fiveWordsLayout.transform.childCount; i++)
                    {
                        wordsholder.Add(fiveWordsLayout.transform.GetChild(i).gameObject);
                    }
                    wordsArray = lobby.fiveWords;
                    break;

                case 6:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 55;
                    scaleSize = 0.72f;
                    sixWordsLayout.SetActive(true);
                    for (int i = 0; i < sixWordsLayout.transform.childCount; i++)
                    {
                        wordsholder.Add(sixWordsLayout.transform.GetChild(i).gameObject);
                    }
                    wordsArray = lobby.sixWords;
                    break;

                case 7:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 55;
                    scaleSize = 0.61f;
                    sevenwordsLayout.SetActive(true);
                    for (int i = 0; i < sevenwordsLayout.transform.childCount; i++)
                    {
                        wordsholder.Add(sevenwordsLayout.transform.GetChild(i).gameObject);
                    }
                    wordsArray = lobby.sevenWords;
                    break;
            }

            // Buttons may have been hidden by Win_Func, Wrong_Func or TimesUp_Func, so all are
            // shown and enabled again.
            for (int i = 0; i < wordsholder.Count; i++)
            {
                wordsholder[i].gameObject.SetActive(true);
                wordsholder[i].GetComponent<Button>().interactable = true;
            }
            Scramble_WordPicker_Func(wordsArray, wordsholder);
        }

        else if (lobby.gameMode == "spelling")
        {
            circleLayout.SetActive(false);
            spellingWordsHolder.SetActive(true);
            timer.gameObject.SetActive(false);
            shuffleButton.SetActive(true);
            updatebool = true;

            // Number of blanks, set in the switch below: 2, 3 or 4 for words of 5, 6 or 7 letters.
            int i = 0;
            spellingletterLayout.SetActive(true);

            // The spelling buttons are the same objects every round, so their positions are
            // recorded again each round, as they stand.
            wordsHolderPos.Clear();
            for (int a = 0; a < spellingletterLayout.transform.childCount; a++)
            {
                wordsHolderPos.Add(spellingletterLayout.transform.GetChild(a).transform.localPosition);
                wordsholder.Add(spellingletterLayout.transform.GetChild(a).gameObject);
            }

            switch (gameModeNo)
            {
                case 5:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 70;
                    scaleSize = 0.87f;
                    wordsArray = lobby.fiveWords;
                    i = 2;
                    break;

                case 6:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 55;
                    scaleSize = 0.72f;
                    wordsArray = lobby.sixWords;
                    i = 3;
                    break;

                case 7:
                    placeHolder.transform.GetChild(1).GetComponent<TextMeshProUGUI>().fontSize = 55;
                    scaleSize = 0.61f;
                    wordsArray = lobby.sevenWords;
                    i = 4;
                    break;
            }

            for (int a = 0; a < wordsholder.Count; a++)
            {
                wordsholder[a].gameObject.SetActive(true);
                wordsholder[a].GetComponent<Button>().interactable = true;
            }
            Spelling_WordPicker_Func(wordsArray, i);
        }
    }

    /// <summary>
    /// Builds a spelling round. It makes one slot per letter, takes a random word out of the list,
    /// blanks letterNo slots, and loads the buttons with the blanked letters plus random filler.
    /// Clicks pass dummyObjArr as the target list, so they fill the blanks in word order.
    /// </summary>
    private void Spelling_WordPicker_Func(List<string> words, int letterNo)
    {
        int n = 0;
        int no = 0;
        List<int> dummy = new List<int>();
        char[] arr3 = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
        for (int j = 0; j < gameModeNo; j++)
        {
            // Created under the Canvas and then reparented to placeHolderLayout; assigning
            // transform.parent keeps the world position.
            GameObject placeholders = Instantiate(placeHolder, GameObject.Find("Canvas").transform);
            placeholders.transform.parent = placeHolderLayout.transform;
            wordsplaceholder.Add(placeholders);
        }
        // The word is removed from the shared lobby list so it is not drawn again. An empty list
        // would make words[n] throw.
        n = Random.RandomRange(0, words.Count);
        string result = words[n];
        words.RemoveAt(n);
        Debug.Log("word" + result);

        char[] array = result.ToCharArray();


        // Chooses letterNo distinct blank positions, with Contains rejecting repeats. The first
        // draw gives 1 to letterNo and any redraw 0 to letterNo-1, so blanks fall in the first
        // letterNo+1 letters; in a five-letter word that is two of indexes 0 to 2.
        for (int j = 0; j < letterNo; j++)
        {
            int val = Random.Range(0, letterNo);
            val++;
            while (dummy.Contains(val))
            {
                val = Random.Range(0, letterNo);
            }
            dummy.Add(val);
        }

        no = 0;
        dummyspellingResetArr.Clear();
        dummyObjArr.Clear();
        spellingStore.Clear();
        spelling_letters.Clear();
        // Each slot first shows its letter on a visible background. A slot whose index is in dummy
        // is then emptied, and its letter goes to spellingStore and spelling_letters.
        for (int j = 0; j < wordsplaceholder.Count; j++)
        {
            string charToString = array[j].ToString() + "";
            WordsPlaceHolder_Func(wordsplaceholder[j], 1);
            wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = charToString.ToUpper() + "";
            for (int i = 0; i < dummy.Count; i++)
            {
                if (no <= letterNo)
                {
                    if (j == dummy[i])
                    {
                        spellingStore.Add(array[j]);
                        WordsPlaceHolder_Func(wordsplaceholder[j], 0);
                        wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "";
                        dummyObjArr.Add(wordsplaceholder[j]);
                        spelling_letters.Add(charToString.ToUpper());
                        no++;
                    }
                }
            }
            // Recorded after blanking, so blanks store an empty string and Reset_Func can tell
            // them from given letters.
            dummyspellingResetArr.Add(wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        }
        dummy.Clear();

        charStoreArray.Clear();
        for (var x = 0; x < array.Length; x++)
        {
            charStoreArray.Add(array[x]);
        }

        // Pads the pool with random letters, which may repeat real ones; with 3 blanks, 5 fillers
        // are added.
        while (spellingStore.Count < 8)
        {
            int index = UnityEngine.Random.Range(0, arr3.Length);
            spellingStore.Add(arr3[index]);
        }

        // Fisher–Yates shuffle: each position swaps with a random one from itself to the end, so
        // the needed letters land anywhere among the eight.
        for (int i = 0; i < spellingStore.Count; i++)
        {
            char tmp = spellingStore[i];
            int r = Random.Range(i, spellingStore.Count);
            spellingStore[i] = spellingStore[r];
            spellingStore[r] = tmp;
        }
        increment = 0;

        // Reads spellingStore[i] for every button, so spellingletterLayout can hold at most eight
        // children.
        for (int i = 0; i < wordsholder.Count; i++)
        {
            string wordtoUppercase = spellingStore[i].ToString() + "";
            int toint = 0;
            wordsholder[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = wordtoUppercase.ToUpper() + "";
            // toint copies i inside the loop body; a lambda would otherwise capture the single
            // loop variable, and every button would pass its final value.
            toint = i;
            wordsholder[i].GetComponent<Button>().onClick.AddListener(() => onButtonClick_Func(dummyObjArr, wordtoUppercase.ToUpper(), toint));
        }
    }

    /// <summary>
    /// Builds a scramble round. It creates a slot for each letter, removes a random word from the
    /// list, saves the answer in charStoreArray, shuffles the letters twice and writes them onto
    /// the buttons. The parameter shares the field's name, and LayoutSet_Func passes that field.
    /// </summary>
    private void Scramble_WordPicker_Func(List<string> words, List<GameObject> wordsholder)
    {
        int n = 0;
        for (int j = 0; j < gameModeNo; j++)
        {
            GameObject placeholders = Instantiate(placeHolder, GameObject.Find("Canvas").transform);
            placeholders.transform.parent = placeHolderLayout.transform;
            wordsplaceholder.Add(placeholders);
        }
        n = 0;
        n = Random.RandomRange(0, words.Count);
        string result = words[n];
        words.RemoveAt(n);

        char[] array1 = result.ToCharArray();

        charStoreArray.Clear();
        for (var x = 0; x < array1.Length; x++)
        {
            charStoreArray.Add(array1[x]);
        }

        // The first pass swaps each letter with one at a later index, with r clamped to the last
        // index. For length 4 at i = 0, Range(0,4)+1 gives 1 to 4, and 4 becomes 3. The second
        // pass below is an ordinary Fisher–Yates shuffle.
        for (int i = 0; i < array1.Length; i++)
        {
            char tmp = array1[i];
            int r = Random.Range(i, array1.Length) + 1;
            if (r == array1.Length)
            {
                r--;
            }

            array1[i] = array1[r];
            array1[r] = tmp;
        }

        for (int i = 0; i < array1.Length; i++)
        {
            char tmp = array1[i];
            int r = Random.Range(i, array1.Length);
            array1[i] = array1[r];
            array1[r] = tmp;
        }

        // array1[i] is read for each button, so the layout must not hold more buttons than the
        // word has letters.
        for (int i = 0; i < wordsholder.Count; i++)
        {
            string wordtoUppercase = array1[i].ToString() + "";
            // The same per-iteration copy as in the spelling picker. Here the target list is every
            // slot, filled left to right.
            int dummy = 0;
            wordsholder[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = wordtoUppercase.ToUpper() + "";
            dummy = i;
            wordsholder[i].GetComponent<Button>().onClick.AddListener(() => onButtonClick_Func(wordsplaceholder, wordtoUppercase.ToUpper(), dummy));
        }
    }

    /// <summary>
    /// Sets the scale of a slot's background and its alpha: 1 shows it and 0 hides it. The letter
    /// text is left alone.
    /// </summary>
    private void WordsPlaceHolder_Func(GameObject obj, float val)
    {
        obj.transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
        Color c = new Color();
        c = obj.transform.GetChild(0).GetComponent<Image>().color;
        c.a = val;
        obj.transform.GetChild(0).GetComponent<Image>().color = c;
    }

    /// <summary>
    /// Writes the clicked letter into the next slot of wordsArr, disables the button, and checks
    /// the answer once the last index is filled. After a hint, indexno routes clicks to the open
    /// slots. For example, a hint leaves slots 1 and 3 of four open: the first click fills slot 1
    /// (increment becomes 2), and the second fills slot 3 (increment becomes 4, equal to the
    /// count), which starts the check.
    /// </summary>
    private void onButtonClick_Func(List<GameObject> wordsArr, string name, int n)
    {
        Debug.Log("increment in click " + indexInc);
        if (indexno.Count != 0)
        {
            increment = indexno[indexInc];
            indexInc++;
        }
        // The button is recorded before the slot check so the hint methods can later re-enable it.
        clickedbjArr.Add(wordsholder[n]);
        wordsholder[n].GetComponent<Button>().interactable = false;
        Color c = new Color();
        if (increment < wordsArr.Count)
        {
            if (hintEnable == true)
            {
                wordsArr[increment].transform.GetChild(0).transform.localScale = new Vector3(scaleSize, scaleSize);
                wordsArr[increment].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
                c = wordsArr[increment].transform.GetChild(0).GetComponent<Image>().color;
                c.a = 1;
                wordsArr[increment].transform.GetChild(0).GetComponent<Image>().color = c;
                c = wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                ColorUtility.TryParseHtmlString("#024778", out c);
                c.a = 1;
                wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
            }
            // Shows the slot background and sets the letter color to #024778 at full alpha;
            // TryParseHtmlString overwrites the color read just before it.
            wordsArr[increment].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
            c = wordsArr[increment].transform.GetChild(0).GetComponent<Image>().color;
            c.a = 1;
            wordsArr[increment].transform.GetChild(0).GetComponent<Image>().color = c;
            c = wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
            ColorUtility.TryParseHtmlString("#024778", out c);
            c.a = 1;
            wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
            wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = name + "";
            clickedLetter.Add(wordsArr[increment].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text);
            increment++;
        }
        if (increment == wordsArr.Count)
        {
            CheckResult_Func();
        }
        Debug.Log(" pleas   " + hintEnable + " " + indexno.Count + " " + wordsArr.Count + " incremm " + increment);

    }

    /// <summary>
    /// Clears the current attempt without changing the word, and does nothing once time has run
    /// out. Scramble slots are emptied entirely, while spelling slots go back to their starting
    /// text with blanks hidden. Both modes then re-enable every button and the clear and retry
    /// buttons, and the hint button if the balance covers its cost.
    /// </summary>
    public void Reset_Func()
    {
        if (wordsArray.Count < 0)
        {
            switch (gameModeNo)
            {
                case 4:
                    wordsArray = lobby.fourWords;
                    break;
                case 5:
                    wordsArray = lobby.fiveWords;
                    break;
                case 6:
                    wordsArray = lobby.sixWords;
                    break;
                case 7:
                    wordsArray = lobby.sevenWords;
                    break;
            }
        }
        // Guarded by time, so after time-up the revealed answer and locked buttons stay as
        // TimesUp_Func left them.
        if (time > 0)
        {
            if (lobby.gameMode == "scramble")
            {
                for (int i = 0; i < wordsplaceholder.Count; i++)
                {
                    wordsplaceholder[i].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
                    Color c = new Color();
                    c = wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color;
                    c.a = 0;
                    wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color = c;
                    c = wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                    ColorUtility.TryParseHtmlString("#024778", out c);
                    c.a = 1;
                    wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "";
                }

                // Dropping indexno returns clicks to plain left-to-right filling.
                indexno.Clear();
                indexInc = 0;
                hintEnable = false;
            }
            else
            {
                // Spelling mode hides the circle and timer again, since Win_Func and Wrong_Func
                // show them while displaying a result.
                Color c = new Color();
                reset = true;
                circleLayout.SetActive(false);
                timer.gameObject.SetActive(false);
                for (int i = 0; i < wordsplaceholder.Count; i++)
                {

                    // Only blanks get their background hidden; given letters keep theirs.
                    if (dummyspellingResetArr[i] == "")
                    {

                        wordsplaceholder[i].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
                        c = wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color;
                        c.a = 0;
                        wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color = c;
                    }

                    c = wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                    ColorUtility.TryParseHtmlString("#024778", out c);
                    c.a = 1;
                    wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = dummyspellingResetArr[i] + "";
                }

                // Blanks get the #AEAEAE text color at half alpha, the same style the hints use;
                // their text is already empty from the loop above.
                for (int i = 0; i < dummyObjArr.Count; i++)
                {
                    c = dummyObjArr[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                    ColorUtility.TryParseHtmlString("#AEAEAE", out c);
                    c.a = 0.5f;
                    dummyObjArr[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
                    dummyObjArr[i].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
                    c = dummyObjArr[i].transform.GetChild(0).GetComponent<Image>().color;
                    c.a = 0;
                    dummyObjArr[i].transform.GetChild(0).GetComponent<Image>().color = c;
                }

                shuffleButton.SetActive(true);
                hintEnable = false;
                increment = 0;
                indexInc = 0;
                indexno.Clear();
            }
            clickedbjArr.Clear();
            for (int i = 0; i < wordsholder.Count; i++)
            {
                wordsholder[i].SetActive(true);
                wordsholder[i].GetComponent<Button>().interactable = true;
            }
            increment = 0;
            clearButton.interactable = true;
            if (currentBalanceValue >= hintValue)
            {
                hintButton.GetComponent<Button>().interactable = true;
            }
            retrybutton.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Reads the slot letters and decides the outcome. The win branch is reachable only at the last
    /// index. For a four-letter word with the first three letters right, count reaches 3 at index
    /// 2, so index 3 takes the win branch. With any earlier mismatch, count stays short and the
    /// joined letters go to OtherWordsCheck_Func.
    /// </summary>
    public void CheckResult_Func()
    {
        bool val = false;
        int count = 0;
        string result = "";
        for (int i = 0; i < wordsplaceholder.Count; i++)
        {
            // Slot text is upper case, so it is lowered before comparing with charStoreArray and
            // with the word list.
            result = result + wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text.ToLower();
            if (wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text.ToLower() == charStoreArray[i].ToString() + "" && count < wordsplaceholder.Count - 1)
            {//Letter matches the original word and confirmed letters count is still below the last one
                count++;
            }
            else if (count >= wordsplaceholder.Count - 1)
            {//All letters before the last one confirmed, it's win
                StartCoroutine("Win_Func");
                val = true;
            }
            if (i == wordsplaceholder.Count - 1 && !val)
            {
                OtherWordsCheck_Func(result);
            }
        }
    }

    /// <summary>
    /// Accepts any other word in the same list that the slots spell, so a different valid
    /// arrangement also wins. The drawn word has already been removed from wordsArray, which is why
    /// CheckResult_Func compares it letter by letter first.
    /// </summary>
    private void OtherWordsCheck_Func(string result)
    {
        for (int i = 0; i < wordsArray.Count; i++)
        {
            if (wordsArray[i] == result)
            {
                win = true;
                StartCoroutine("Win_Func");//Win  
            }
        }
        // Once set, win stays true for the rest of the round; only LayoutSet_Func clears it.
        if (!win)
        {
            StartCoroutine("Wrong_Func");//Wrong
        }
    }

    /// <summary>
    /// Scores a correct word. It locks the controls, adds 0.1 to the multiplier bar, raises the
    /// score, adds time and shows the right-answer display for one second. It then clears the slots
    /// and builds the next word, keeping score, hint cost and time. Nothing happens once time has
    /// run out.
    /// </summary>
    private IEnumerator Win_Func()
    {
        if (time > 0)
        {
            retrybutton.GetComponent<Button>().interactable = false;
            hintButton.GetComponent<Button>().interactable = false;
            clearButton.interactable = false;

            multiplierFill.fillAmount = multiplierFill.fillAmount + 0.1f;

            shuffleButton.SetActive(false);
            score++;
            no_of_wins = score;
            scoreText.text = "" + score;

            for (int i = 0; i < wordsholder.Count; i++)
            {
                wordsholder[i].gameObject.SetActive(false);
            }
            // A bonus of 3 seconds, capped at 30: 28.5 becomes 30 and 20 becomes 23.
            if (time + 3 > 30)
            {
                time = 30;
            }
            else
            {
                time += 3;
            }

            circleLayout.SetActive(true);
            timer.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
            WinCircle.gameObject.SetActive(true);

            // Sound plays only when the soundint preference is 1; calling Stop first restarts the
            // clip if it is still playing.
            if (PlayerPrefs.GetInt("soundint") == 1)
            {
                AudioSource audio = Right.GetComponent<AudioSource>();
                audio.Stop();
                audio.Play();
            }

            yield return new WaitForSeconds(1f);
            // Reset_Func re-enables the controls while time is still positive;
            // OnRetryClick_Func(0) then destroys the old slots and lays out a fresh word.
            Reset_Func();
            OnRetryClick_Func(0);
        }
    }
    /// <summary>
    /// Handles a wrong answer. It may vibrate, empties the multiplier bar and dims every arrow,
    /// hides the letters and shows the wrong mark for one second. It then clears the hint state so
    /// the player can retry the same word through Reset_Func.
    /// </summary>
    private IEnumerator Wrong_Func()
    {
        if (time > 0)
        {
            retrybutton.GetComponent<Button>().interactable = false;
            hintButton.GetComponent<Button>().interactable = false;
            // Vibration requires the vibratersz preference to be present and equal to 1.
            if (PlayerPrefs.HasKey("vibratersz") && PlayerPrefs.GetInt("vibratersz") == 1)
            {
                Debug.Log("vibrateeee ");
                Handheld.Vibrate();
            }
            clearButton.interactable = false;
            shuffleButton.SetActive(false);
            fillval = 0;
            multiNo = 0;
            multiplierFill.fillAmount = 0;
            for (int i = 0; i < mulitiplerArrowArr.Count; i++)
            {
                Color c = new Color();
                c = mulitiplerArrowArr[i].GetComponent<Image>().color;
                c.a = 0.5f;
                mulitiplerArrowArr[i].GetComponent<Image>().color = c;
                mulitiplerArrowArr[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = c;
            }
            for (int i = 0; i < wordsholder.Count; i++)
            {
                wordsholder[i].gameObject.SetActive(false);
            }
            circleLayout.SetActive(true);
            timer.gameObject.SetActive(true);
            Wrong.gameObject.SetActive(true);

            if (PlayerPrefs.GetInt("soundint") == 1)
            {
                AudioSource audio = Wrong.GetComponent<AudioSource>();
                audio.Stop();
                audio.Play();
            }

            yield return new WaitForSeconds(1f);
            Wrong.gameObject.SetActive(false);

            indexno.Clear();
            indexInc = 0;
            hintEnable = false;
            Reset_Func();

        }
    }

    /// <summary>
    /// Buys a hint when the balance is above 4. The current cost is taken, the next hint costs 5
    /// more, the balance is saved and shown, and the mode's hint method writes the answer into the
    /// slots. With 20 coins and cost 5, the balance drops to 15 and the next hint costs 10. With 4
    /// coins or fewer, the balance is set to 0, the missing-coins popup opens, and in scramble the
    /// countdown pauses until disablePopUp.
    /// </summary>
    public void OnHintClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        // The button stays disabled after a hint; Reset_Func or the next round enables it again if
        // the coins allow.
        hintButton.GetComponent<Button>().interactable = false;
        List<GameObject> dummygameObj = new List<GameObject>();
        int number = 0;
        indexno.Clear();
        if (currentBalanceValue > 4)
        {
            hintEnable = true;
            Debug.Log("hint value " + hintValue);
            currentBalanceValue -= hintValue;
            hintValue += 5;
            hintButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "" + hintValue;
            CoinBalanceUpdate_Func();
            if (currentBalanceValue < 0)
            {
                currentBalanceValue = 0;
            }
            currentBalance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + currentBalanceValue;

            dummygameObj.Clear();
            if (lobby.gameMode == "scramble")
            {
                ScrambleHint_Func(number, dummygameObj);
            }
            else
            {
                SpellingHint_Func();
            }
        }
        else
        {
            if (lobby.gameMode == "scramble")
            {
                updatebool = true;
            }
            hintButton.GetComponent<Button>().interactable = false;
            currentBalanceValue = 0;
            CoinBalanceUpdate_Func();
            currentBalance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + currentBalanceValue;
            insufficientCoinsLAyout.SetActive(true);
        }
    }

    /// <summary>
    /// Writes the correct letter into every slot that does not already hold it, in #AEAEAE at half
    /// alpha with the background hidden, and records those slot indexes in indexno. Clicked buttons
    /// whose letter equals a hinted slot's letter are re-enabled and dropped from clickedbjArr so
    /// they can be placed again.
    /// </summary>
    private void ScrambleHint_Func(int number, List<GameObject> dummygameObj)
    {
        for (int j = 0; j < wordsplaceholder.Count; j++)
        {
            string charatoString = charStoreArray[j] + "";
            if (wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text != charatoString.ToUpper())
            {
                Color c = new Color();
                c = wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                ColorUtility.TryParseHtmlString("#AEAEAE", out c);
                c.a = 0.5f;
                wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
                wordsplaceholder[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = charatoString.ToUpper() + "";

                wordsplaceholder[j].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
                c = wordsplaceholder[j].transform.GetChild(0).GetComponent<Image>().color;
                c.a = 0;
                wordsplaceholder[j].transform.GetChild(0).GetComponent<Image>().color = c;

                dummygameObj.Add(wordsplaceholder[j]);
                indexno.Add(j);
            }
            else
            {
                number++;
            }
        }

        for (int j = 0; j < indexno.Count; j++)
        {
            Debug.Log("indexno " + indexno[j]);
            for (int i = 0; i < clickedbjArr.Count; i++)
            {
                if (wordsplaceholder[indexno[j]].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text == clickedbjArr[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text)
                {
                    clickedbjArr[i].GetComponent<Button>().interactable = true;
                    clickedbjArr.RemoveAt(i);
                }
            }
        }

        // When every slot was hinted, filling restarts from slot 0; otherwise the slots already
        // correct keep their letters, and clicks go only to the indexes in indexno.
        if (indexno.Count == wordsplaceholder.Count)
        {
            increment = 0;
        }
    }

    /// <summary>
    /// Re-enables every clicked button, then checks each blank. A correctly filled blank keeps its
    /// filled style; a wrong or empty one takes the hint style, and its index goes into indexno for
    /// the next clicks. Finally every blank shows its correct letter, so the wrong ones appear in
    /// the #AEAEAE hint color.
    /// </summary>
    private void SpellingHint_Func()
    {
        clickedLetter.Clear();
        Color c = new Color();

        if (clickedbjArr.Count > 0)
        {
            for (int j = 0; j < clickedbjArr.Count; j++)
            {
                clickedbjArr[j].GetComponent<Button>().interactable = true;
            }
        }
        c = new Color();
        List<GameObject> totemp = new List<GameObject>();
        for (int j = 0; j < dummyObjArr.Count; j++)
        {
            if (dummyObjArr[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text == spelling_letters[j].ToUpper())
            {
                c = dummyObjArr[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                ColorUtility.TryParseHtmlString("#024778", out c);
                c.a = 1;
                dummyObjArr[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
                WordsPlaceHolder_Func(dummyObjArr[j], 1);
                totemp.Add(dummyObjArr[j]);
            }
            else
            {
                indexno.Add(j);
                c = dummyObjArr[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
                ColorUtility.TryParseHtmlString("#AEAEAE", out c);
                c.a = 0.5f;
                dummyObjArr[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
                WordsPlaceHolder_Func(dummyObjArr[j], 0);
            }
        }

        // Clicked buttons whose letter matches a correctly filled blank are disabled again, so
        // those letters cannot be placed twice.
        if (clickedbjArr.Count > 0)
        {
            for (int j = 0; j < totemp.Count; j++)
            {
                for (int i = 0; i < clickedbjArr.Count; i++)
                {
                    if (clickedbjArr[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text == totemp[j].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text)
                    {
                        clickedbjArr[i].GetComponent<Button>().interactable = false;
                    }
                }
            }
        }

        for (int i = 0; i < dummyObjArr.Count; i++)
        {
            dummyObjArr[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = spelling_letters[i].ToUpper() + "";
        }
    }

    /// <summary>
    /// Saves the balance under totalCoins; callers update the balance label themselves.
    /// </summary>
    private void CoinBalanceUpdate_Func()
    {
        PlayerPrefs.SetInt("totalCoins", currentBalanceValue);
    }

    /// <summary>
    /// Closes whichever popup is open and, in timed scramble, restarts the countdown.
    /// </summary>
    public void disablePopUp()
    {
        if (lobby.gameMode == "scramble" && lobby.timer_infinity == "timer")
        {
            updatebool = false;
        }
        if (insufficientCoinsLAyout.activeSelf == true)
        {
            insufficientCoinsLAyout.SetActive(false);
        }
        if (quitPopup.activeSelf == true)
        {
            quitPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the quit popup. This pauses the scramble countdown and freezes the multiplier until
    /// onNoClick or onYesClick.
    /// </summary>
    public void OnBackClick_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        Debug.Log("clicked ");
        if (lobby.gameMode == "scramble")
        {
            updatebool = true;
        }
        multiplier = true;

        quitPopup.SetActive(true);
        quitText.text = "Your progress will be lost!";
    }

    /// <summary>
    /// Ends the game at once. yesButton is set only while time is left, so TimesUp_Func then skips
    /// the wrong flash and the times-up banner. The back button is swapped for home, the timer and
    /// multiplier are frozen, and the end screen runs.
    /// </summary>
    public void onYesClick()
    {
        if (time > 0)
        {
            yesButton = true;
        }
        ClickSoundManager.Instance.CLickClipPlay();
        backbutton.SetActive(false);
        homebutton.SetActive(true);
        quitPopup.SetActive(false);
        multiplier = true;
        updatebool = true;
        hintButton.GetComponent<Button>().interactable = false;
        clearButton.interactable = false;
        circleLayout.SetActive(true);
        timer.gameObject.SetActive(true);
        // A win or wrong answer still waiting would set up the word again over the end screen.
        StopCoroutine("Win_Func");
        // StopCoroutine with a name stops only coroutines started with that name string, which is
        // how CheckResult_Func and OtherWordsCheck_Func start Win_Func and Wrong_Func.
        StopCoroutine("Wrong_Func");

        // Started by reference rather than by name, so a StopCoroutine call using the string
        // "TimesUp_Func" would not stop it.
        StartCoroutine(TimesUp_Func());
    }

    /// <summary>
    /// Closes the quit popup and resumes the multiplier drain and, in timed scramble, the
    /// countdown.
    /// </summary>
    public void onNoClick()
    {
        multiplier = false;
        if (lobby.gameMode == "scramble" && lobby.timer_infinity == "timer")
        {
            updatebool = false;
        }
        if (quitPopup.activeSelf == true)
        {
            quitPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves for scene 0. It locks home and retry against repeated taps, saves the balance, shows
    /// the interstitial unless removeAds is stored, and starts the loading animation and the scene
    /// load.
    /// </summary>
    public void onHomeClick_Func()
    {
        homebutton.GetComponent<Button>().interactable = false;
        retrybutton.GetComponent<Button>().interactable = false;
        ClickSoundManager.Instance.CLickClipPlay();
        CoinBalanceUpdate_Func();
        // Only the presence of the removeAds key is checked; its value does not matter.
        if (!PlayerPrefs.HasKey("removeAds"))
        {
            ShowInterstitial();
        }

        StartCoroutine(LoadYourAsyncScene());
    }


    /// <summary>
    /// Shows the loading panel and lights the dots one at a time, a quarter second each. It runs
    /// one pass before the load starts, then repeated passes until the operation is done. With n
    /// dots a pass lasts n quarter seconds, so one second for four.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        loading.SetActive(true);
        for (int i = 0; i < dots.Length;)
        {
            dots[i].SetActive(true);
            yield return new WaitForSeconds(.25f);
            off();
            i++;
        }
        // Loads build index 0; LoadSceneAsync defaults to single mode, so the current scene is
        // replaced when loading finishes.
        AsyncOperation operation = SceneManager.LoadSceneAsync(0);
        while (!operation.isDone)
        {
            for (int i = 0; i < dots.Length;)
            {
                dots[i].SetActive(true);
                yield return new WaitForSeconds(.25f);
                off();
                i++;
            }
        }
    }

    /// <summary>
    /// Hides every dot, so at most one is lit at a time during the animation.
    /// </summary>
    void off()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].SetActive(false);
        }
    }

    /// <summary>
    /// Maps the multiplier bar to a tier and lights the arrows up to it. Below 0.165 gives 5
    /// (none), 0.165 tier 0, 0.38 tier 1, 0.58 tier 2, 0.79 tier 3, and 0.99 or more tier 4. After
    /// five wins the bar is near 0.5, tier 1, so arrows 0 and 1 are lit and ending then uses
    /// multiplierNo[1], x4.
    /// </summary>
    void fillAmountMultiplier()
    {
        int fillinc = 0;
        Color c = new Color();
        for (int j = 0; j < mulitiplerArrowArr.Count; j++)
        {
            c = mulitiplerArrowArr[j].GetComponent<Image>().color;
            c.a = 0.5f;
            mulitiplerArrowArr[j].GetComponent<Image>().color = c;
            mulitiplerArrowArr[j].transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = c;
        }
        if (multiplierFill.fillAmount >= fillamount[0] && multiplierFill.fillAmount < fillamount[1])
        {
            fillinc = 0;
        }
        else if (multiplierFill.fillAmount >= fillamount[1] && multiplierFill.fillAmount < fillamount[2])
        {
            fillinc = 1;
        }
        else if (multiplierFill.fillAmount >= fillamount[2] && multiplierFill.fillAmount < fillamount[3])
        {
            fillinc = 2;
        }
        else if (multiplierFill.fillAmount >= fillamount[3] && multiplierFill.fillAmount < 0.99f)
        {
            fillinc = 3;
        }
        else if (multiplierFill.fillAmount >= 0.98f)
        {
            fillinc = 4;
        }
        else
        {
            fillinc = 5;
        }
        if (fillinc < 5)
            for (int j = 0; j <= fillinc; j++)
            {
                c = new Color();
                c = mulitiplerArrowArr[j].GetComponent<Image>().color;
                c.a = 1f;
                mulitiplerArrowArr[j].GetComponent<Image>().color = c;
                mulitiplerArrowArr[j].transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = c;
            }
        fillval = fillinc;
    }

    private void Update()
    {
        // The rewarded-video result arrives as a PlayerPrefs flag; deleting it first makes each
        // flag apply the reward only once.
        if (PlayerPrefs.HasKey("videoRewarded") && PlayerPrefs.GetInt("videoRewarded") == 1)
        {
            PlayerPrefs.DeleteKey("videoRewarded");
            videoText.text = "rewarded";
            VideoReward_Func();
        }
        // While the ad script reports failed, a new ad is requested on every frame that the status
        // remains.
        if (AdcolonyScript.videoString == "failed")
        {
            videoText.text = "failed";
            AdcolonyScript.Instance.requestAD();
        }

        // The video button is usable only with a loaded ad and a non-zero credited amount, since
        // doubling 0 adds nothing.
        if (videoButton.activeSelf == true)
        {
            if (AdcolonyScript.videoString == "videoLoaded" && addUp != 0)
            {
                videoButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                videoButton.GetComponent<Button>().interactable = false;
            }
        }

        // Drains 0.0002 per frame, not per second, so the rate follows the frame rate. At 60
        // frames a second the bar loses 0.012 a second, about 17 seconds to cross from 0.38 to
        // 0.58.
        if (multiplierFill.fillAmount > 0 && multiplier == false)
        {
            multiplierFill.fillAmount = multiplierFill.fillAmount - 0.0002f;
            fillAmountMultiplier();
        }
        Debug.LogError("falseee  " + updatebool);
        // The ring's fill is time / timeAmount; 15 seconds left of 30 shows half.
        if (time > 0 && updatebool == false)
        {
            time -= Time.deltaTime;
            timer.fillAmount = time / timeAmount;
            timeText.text = time.ToString("00.00") + "";
        }
        else if (time < 0 && updatebool == false)
        {
            // This branch runs once, because setting updatebool to true keeps both branches from
            // firing again. A pending Wrong_Func is stopped before the end screen starts.
            Debug.Log("wrong  " + win);
            StopCoroutine("Wrong_Func");
            multiplier = true;
            updatebool = true;
            hintButton.GetComponent<Button>().interactable = false;
            clearButton.interactable = false;
            StartCoroutine(TimesUp_Func());
        }
    }

    /// <summary>
    /// End screen. It requests the interstitial used by the home button, locks navigation and hides
    /// the letters. Unless the player quit, it flashes a wrong mark for an unsolved full scramble
    /// and shows the times-up banner in timed scramble. It then reveals the answer, counts up the
    /// score, applies the multiplier, credits the coins, and finally enables home, back and retry.
    /// </summary>
    private IEnumerator TimesUp_Func()
    {

        if (!PlayerPrefs.HasKey("removeAds"))
        {
            RequestInterstitial();
        }
        backbutton.SetActive(false);
        homebutton.SetActive(true);
        homebutton.GetComponent<Button>().interactable = false;
        backbutton.GetComponent<Button>().interactable = false;
        retrybutton.GetComponent<Button>().interactable = false;
        shuffleButton.SetActive(false);
        int no = 0;
        timeText.text = "00.00";
        Debug.Log("amounttt  " + timer.fillAmount + " " + clickedbjArr.Count);
        timer.fillAmount = 0;
        for (int i = 0; i < wordsholder.Count; i++)
        {
            wordsholder[i].gameObject.SetActive(false);
        }
        circleLayout.SetActive(true);
        TimesUpsLayout.SetActive(true);
        if (!yesButton)
        {
            if (lobby.gameMode != "scramble")
            {
                circleLayout.SetActive(false);
            }
            else
            {

                // The flash appears only when every slot was filled without a win; a half-filled
                // board skips it.
                if (win == false && clickedbjArr.Count != 0 && !yesButton && increment == wordsplaceholder.Count)
                {
                    if (PlayerPrefs.HasKey("vibratersz") && PlayerPrefs.GetInt("vibratersz") == 1)
                    {
                        Debug.Log("vibrateeee ");
                        Handheld.Vibrate();
                    }

                    Wrong.gameObject.SetActive(true);
                    yield return new WaitForSeconds(.5f);
                    Wrong.gameObject.SetActive(false);
                }

                if (lobby.timer_infinity == "timer" && !yesButton)
                {
                    TimesUp.SetActive(true);
                }
            }
            yield return new WaitForSeconds(1f);
        }

        if (lobby.gameMode == "scramble" && lobby.timer_infinity == "timer")
        {
            TimesUp.SetActive(false);
        }
        for (int i = 0; i < wordsholder.Count; i++)
        {
            wordsholder[i].gameObject.SetActive(false);
        }
        circleLayout.SetActive(true);
        TimesUpsLayout.SetActive(true);
        hintButton.GetComponent<Button>().interactable = false;
        clearButton.GetComponent<Button>().interactable = false;

        rightWordisText.gameObject.SetActive(true);
        for (int i = 0; i < wordsplaceholder.Count; i++)
        {
            string charatoString = charStoreArray[i] + "";
            Color c = new Color();
            wordsplaceholder[i].transform.GetChild(0).transform.localScale = new Vector2(scaleSize, scaleSize);
            c = wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color;
            c.a = 1;
            wordsplaceholder[i].transform.GetChild(0).GetComponent<Image>().color = c;

            c = wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color;
            ColorUtility.TryParseHtmlString("#024778", out c);
            c.a = 1;
            wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = c;
            wordsplaceholder[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = charatoString.ToUpper() + "";
        }

        yourScoreText.GetComponent<TextMeshProUGUI>().text = "Your Score \n " + score;
        yourScoreText.SetActive(true);
        winAnim.SetActive(true);
        yield return new WaitForSeconds(1f);
        addUpCoin.SetActive(true);

        // A WaitForSeconds this short resumes no sooner than the next frame, so the counter climbs
        // about one step per frame.
        while (no < score)
        {
            Debug.Log("num1   " + no + " " + score);
            yield return new WaitForSeconds(.0005f);
            no++;
            addUpCoin.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = no + "";
        }

        if (score == 0)
        {
            addUpCoin.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "0";
        }

        CoinBalanceUpdate_Func();
        yield return new WaitForSeconds(1f);
        multiplierText.SetActive(true);
        // Shows x0 when the bar is empty, no tier is reached or nothing was scored; otherwise tier
        // 2, for example, shows x6.
        if (multiplierFill.fillAmount == 0 || fillval == 5 || score == 0)
        {
            multiplierText.GetComponent<TextMeshProUGUI>().text = "Multiplier \nx0";
        }
        else
        {
            multiplierText.GetComponent<TextMeshProUGUI>().text = "Multiplier \nx" + multiplierNo[fillval];
        }
        yield return new WaitForSeconds(.3f);
        // fillval 5 has no multiplierNo entry, so it is tested before indexing.
        if (fillval == 5)
        {
            addUp = 0;
        }
        else
        {
            if (multiplierFill.fillAmount > 0)
            {
                addUp = score * multiplierNo[fillval];
            }
        }

        // Counts on from the score to addUp, so the balance gains addUp when the multiplier
        // applied and the plain score when fillval is 5. A score of 6 at tier 2 gives addUp 36;
        // the counter goes from 6 to 36 and the balance rises by 36.
        no = score;
        if (addUp > 0)
        {
            while (no < addUp)
            {
                yield return new WaitForSeconds(.0005f);
                no++;
                addUpCoin.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = no + "";
            }
        }
        currentBalanceValue += no;
        CoinBalanceUpdate_Func();
        // addUp now holds the amount credited, which VideoReward_Func doubles.
        addUp = no;
        currentBalance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + currentBalanceValue;
        videoButton.SetActive(true);
        BestScore_Func();
        homebutton.GetComponent<Button>().interactable = true;
        backbutton.GetComponent<Button>().interactable = true;
        retrybutton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Shuffles the recorded button positions with Fisher–Yates and moves each spelling button to
    /// its new place. Letters and listeners stay with the buttons, so only the arrangement changes.
    /// </summary>
    public void OnShuffle_Func()
    {
        ClickSoundManager.Instance.CLickClipPlay();
        for (int i = 0; i < wordsHolderPos.Count; i++)
        {
            Vector3 temp = wordsHolderPos[i];
            int rd = Random.Range(i, wordsHolderPos.Count);
            wordsHolderPos[i] = wordsHolderPos[rd];
            wordsHolderPos[rd] = temp;
        }
        for (int i = 0; i < wordsholder.Count; i++)
        {
            wordsholder[i].transform.localPosition = wordsHolderPos[i];
        }
    }

    /// <summary>
    /// Saves a new best only when the score is strictly higher; a tie leaves the stored value
    /// alone.
    /// </summary>
    private void BestScore_Func()
    {
        if (bestScore < score)
        {
            bestScore = score;
            bestScoreText.text = "" + bestScore;
            PlayerPrefs.SetInt("bestscores", bestScore);
        }
    }

    /// <summary>
    /// Tears down the current word and builds a new one. With num 1 the whole game restarts: hint
    /// cost 5, 30 seconds, score 0, and an empty multiplier with fillval 5. Win_Func calls it with
    /// 0, which keeps those values. In both cases the end-screen items are hidden, the slots
    /// destroyed, the button listeners removed and the lists emptied before Reset_Func and
    /// LayoutSet_Func run.
    /// </summary>
    public void OnRetryClick_Func(int num)
    {

        CoinBalanceUpdate_Func();
        // time is restored here, before Reset_Func runs, because Reset_Func acts only while time
        // is above 0.
        if (num == 1)
        {
            ClickSoundManager.Instance.CLickClipPlay();
            hintValue = 5;
            hintButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "" + hintValue;
            timeAmount = 30;
            time = timeAmount;
            score = 0;
            scoreText.text = "" + score;
            timer.fillAmount = 1;
            updatebool = false;
            fillval = 5;
            multiNo = 0;
            addUp = 0;
            multiplierFill.fillAmount = 0;
            for (int i = 0; i < mulitiplerArrowArr.Count; i++)
            {
                Color c = new Color();
                c = mulitiplerArrowArr[i].GetComponent<Image>().color;
                c.a = 0.5f;
                mulitiplerArrowArr[i].GetComponent<Image>().color = c;
                mulitiplerArrowArr[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = c;
            }

            rightWordisText.gameObject.SetActive(false);
        }
        if (homebutton.activeSelf == true)
        {
            homebutton.SetActive(false);
            backbutton.SetActive(true);
        }
        TimesUpsLayout.SetActive(false);
        yourScoreText.GetComponent<TextMeshProUGUI>().text = "Your Score \n0 ";
        yourScoreText.SetActive(false);
        addUpCoin.SetActive(false);
        multiplierText.SetActive(false);
        videoButton.SetActive(false);
        charStoreArray.Clear();

        for (int i = 0; i < wordsplaceholder.Count; i++)
        {
            wordsplaceholder[i].SetActive(false);
            DestroyObject(wordsplaceholder[i]);
        }
        wordsplaceholder.Clear();

        for (int i = 0; i < wordsholder.Count; i++)
        {
            // The layout buttons are reused and LayoutSet_Func adds a new listener to each, so old
            // handlers bound to old slot lists are removed first.
            wordsholder[i].GetComponent<Button>().onClick.RemoveAllListeners();
            wordsholder[i].SetActive(false);
        }
        wordsholder.Clear();
        Right.gameObject.SetActive(false);
        WinCircle.gameObject.SetActive(false);
        // Runs with the lists already empty, so it only resets the button and counter state before
        // the new layout is built.
        Reset_Func();
        LayoutSet_Func();
    }

    /// <summary>
    /// Only asks AdcolonyScript to show its ad; the reward comes back later through the
    /// videoRewarded flag read in Update.
    /// </summary>
    public void onVideoClick()
    {
        videoText.text = "clicked ";
        AdcolonyScript.Instance.showTheAd();
    }

    /// <summary>
    /// Doubles the credited amount. The balance gets the other half of the new addUp. Example: 12
    /// earned becomes 24, and 12 more coins are added.
    /// </summary>
    public void VideoReward_Func()
    {
        int n = 0;
        n = addUp;
        addUp = addUp * 2;
        // Each pass writes the same doubled total, so the label ends up showing the new addUp.
        while (n < addUp)
        {
            n++;
            addUpCoin.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = " " + addUp;
        }
        currentBalanceValue += addUp / 2;
        CoinBalanceUpdate_Func();
        currentBalance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + currentBalanceValue;
        // Reports the reward to AdcolonyScript after the new balance is saved.
        AdcolonyScript.Instance.rewarded();
    }

    /// <summary>
    /// Called from TimesUp_Func at each game end, so the ad can load while the score is tallied and
    /// be shown by onHomeClick_Func.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        // The previous run's ad is released before a new one is made.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Each of these handlers only prints the event; none of them changes game state.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

    }

    /// <summary>
    /// Shows the ad only if it has finished loading; otherwise the home button goes on without it.
    /// </summary>
    private void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial  ");
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    /// <summary>
    /// args.Message carries the plugin's description of why the request failed.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);

    }
    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

}
