using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The example run as a user runs it, one command at a time, with its own saved settings, player
/// log and, when asked, the small word file in data/ or a word file of its own. A script's
/// exception fails the test.
/// </summary>
sealed class Session : IDisposable
{
    readonly Process process;
    readonly StringBuilder errors = new StringBuilder();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public string Screen { get; private set; }
    public string Printed { get; private set; }

    public Session(string prefs = "", bool testWords = true, string words = null)
    {
        File.WriteAllText(Path.Combine(folder, "prefs.txt"), prefs.Replace(' ', '\n'));
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["PLAYER_PREFS_FILE"] = Path.Combine(folder, "prefs.txt");
        start.Environment["PLAYER_LOG_FILE"] = Path.Combine(folder, "player.log");
        if (words != null)
        {
            File.WriteAllText(Path.Combine(folder, "words.json"), words);
            start.Environment["STREAMING_ASSETS_PATH"] = folder;
        }
        else if (testWords)
            start.Environment["STREAMING_ASSETS_PATH"] = Path.Combine(AppContext.BaseDirectory, "data");
        process = Process.Start(start);
        process.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
        process.BeginErrorReadLine();
        Read();
    }

    /// <summary>Sends a command; Screen is the screen printed after it, Printed the lines before it.</summary>
    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        Read();
        return Screen;
    }

    void Read()
    {
        StringBuilder screen = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && line != "---")
            screen.AppendLine(line);
        string all = screen.ToString();
        Printed = string.Concat(all.Split('\n').Where(l => l.StartsWith("(")).Select(l => l + "\n"));
        Screen = all;
    }

    public string Log => File.ReadAllText(Path.Combine(folder, "player.log"));

    /// <summary>The saved value, or null when the key is not saved.</summary>
    public string Pref(string key) => File.ReadAllLines(Path.Combine(folder, "prefs.txt")).FirstOrDefault(l => l.StartsWith(key + "="))?.Substring(key.Length + 1);

    public bool Shown(string name) => Line(name) != null;

    public string Line(string name) => Screen.Split('\n').FirstOrDefault(l => l == name || l.StartsWith(name + " "));

    /// <summary>The object's own text, or the text of its first listed child.</summary>
    public string Text(string name) => Regex.Match(Line(name) ?? "", "\"([^\"]*)\"").Groups[1].Value;

    public bool Pressable(string name) => Regex.IsMatch(Screen, "(^|\\| |\\n)" + name + "( \"[^\"]*\")?( \\(.*?\\))* \\[press\\]");

    /// <summary>The letters in the word slots, "_" for an empty one.</summary>
    public string Slots() => string.Concat(Regex.Matches(Line("placeHolderLayout") ?? "", "placeHolder\\(Clone\\) \"([A-Z]?)\"").Select(m => m.Groups[1].Value == "" ? "_" : m.Groups[1].Value));

    /// <summary>The letter tiles from left to right: name, letter and whether they can be pressed.</summary>
    public List<(string name, string letter, bool pressable)> Tiles() =>
        Regex.Matches(Screen, "\\| (\\w+Layout\\d) \"([A-Z])\" \\[(press|off)\\]").Select(m => (m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value == "press")).ToList();

    /// <summary>Taps, for each letter, a pressable tile that carries it.</summary>
    public void Spell(string word)
    {
        foreach (char letter in word.ToUpperInvariant())
            Do("click " + Tiles().First(t => t.pressable && t.letter == letter.ToString()).name);
    }

    /// <summary>Chooses the mode and the timer or endless play, and plays once the loading dots have run.</summary>
    public void Play(string mode, bool timer = false, params string[] choices)
    {
        Do("Gamemode_Func " + mode);
        foreach (string choice in choices)
            Do(choice);
        Do(timer ? "click Timerbutton" : "click Infinitybutton");
        Do("OnPlayClick");
        Do("wait 1");
    }

    /// <summary>Spells the five-letter word: in scramble all letters, in spelling the blanks.</summary>
    public void SpellPlant()
    {
        string slots = Slots();
        Spell(string.Concat("PLANT".Where((c, i) => slots[i] == '_')));
    }

    /// <summary>Wins the five-letter round and waits for the next one.</summary>
    public void WinPlant()
    {
        SpellPlant();
        Do("wait 1");
    }

    public double Time() => double.Parse(Text("timeText"), System.Globalization.CultureInfo.InvariantCulture);

    public double Fill(string name) => double.Parse(Regex.Match(Line(name), "fill ([0-9.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>How many multiplier arrows are lit.</summary>
    public int Lit() => Enumerable.Range(0, 5).Count(i => !Line("mulitiplerArrowArr" + i).Contains("alpha"));

    /// <summary>Back, a second's thought, then yes: the run ends and its coins are counted.</summary>
    public void EndRun()
    {
        Do("click backbutton");
        Do("wait 1");
        Do("onYesClick");
        Do("wait 8");
    }

    /// <summary>Home from the end of a run, then the lobby's first two seconds.</summary>
    public void GoHome()
    {
        Do("click homebutton");
        Do("wait 3");
    }

    public void Dispose()
    {
        try
        {
            process.StandardInput.WriteLine("quit");
        }
        catch (IOException)
        {
            // The app has quit already.
        }
        process.WaitForExit();
        Directory.Delete(folder, true);
        Assert.Equal("", errors.ToString().Trim());
    }
}
