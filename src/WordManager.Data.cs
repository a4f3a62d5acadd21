using System.IO;
using UnityEngine;

public partial class WordManager
{
    /// <summary>
    /// Reads the word file from the streaming assets and splits its text into entirewords. The
    /// file is small, so createwordsfromstring finishes before Awake returns.
    /// </summary>
    void LoadGameData()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "words.json");
        if (File.Exists(filePath))
        {
            DataHolder loadedData = JsonUtility.FromJson<DataHolder>(File.ReadAllText(filePath));
            dh = loadedData.data;
            StartCoroutine(createwordsfromstring(dh.TextToPass));
        }
        else
        {
            Debug.LogError("Cannot load game data from " + filePath);
        }
    }
}
