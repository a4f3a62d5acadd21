using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;



public partial class WordManager : MonoBehaviour
{
    public static WordManager Instance;
    public static bool destroy = false;

    private Data dh;
    string str;
    int count;

    public static string[] entirewords;
    public static string totalstring;


    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Destroy takes effect at end of frame, so the duplicate returns here and leaves the
            // words already parsed alone.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(this);



        entirewords = new string[50000000];
        LoadGameData();
    }

    void Start()
    {


    }

    void Update()
    {

    }

    void checkwords()
    {
    }

    public Data getCurrentRoundData()
    {


        return dh;
    }


    /// <summary>
    /// Parses text as "word" "word"...: characters between a pair of double quotes are appended to
    /// entirewords[count]; text outside quotes is ignored. Example: `"ab" x "c"` fills
    /// entirewords[0]="ab", entirewords[1]="c".
    /// </summary>
    IEnumerator createwordsfromstring(string realstring)
    { int count = 0;
        int m = 0;
        char[] totalword = new char[250];
        int y = 0;
        int c = 0;
        foreach (var x in realstring)
        { c++;
            y++;
            // A word ends on the character after its closing quote; a closing quote at the very
            // end is counted after the loop.
            if (m == 2) { m = 0; count++; }
            
            if (m == 1)
            {
                if (x == '"') { m = 2; }
                else
                {   
                    entirewords[count] = entirewords[count] + x.ToString();

                }
            }
            if (m == 0)
            {
                if (x == '"') { m = 1; }
            }
            // Yields once every 500000 characters so long input does not block a single frame.
            if (c > 500000) { yield return new WaitForEndOfFrame(); c = 0; }
        }
        if (m == 2) { count++; }
        Debug.LogError("count==" + count);
        if (count > 0)
            Debug.LogError("the last word=" + entirewords[count-1]);

    }


    public class DataHolder
    {
        public Data data;
    }


    [Serializable]
    public class Data
    {
        public string TextToPass;
    }
}
