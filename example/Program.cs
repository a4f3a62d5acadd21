// The host's part, as the engine and its scene files would do it: builds the lobby (scene 0) and
// the game (scene 1) in code, runs frames at 60 per second of game time, takes a user's commands
// from standard input and prints the screen after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Script turns each script class into a holder object and, by reflection, fills its UI and sprite
/// fields with generated objects that carry five UI components and two levels of children, then
/// nests and hides them by the name tables. Every generated part joins the shared named list, which
/// the click command searches and PrintScreen walks. Both builders are registered with Engine
/// before the first load. Engine calls a builder at the end of a frame and only then wakes the new
/// scripts, so Wire has attached every button before they wake. Each input line becomes a command
/// that runs frames and then prints the screen.
/// </summary>
static class Program
{
    /// <summary>
    /// Instance fields of any access, so private fields marked SerializeField are found by Script,
    /// Field and Wire alike.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // Tile and element counts that the scripts index; every other object gets three children.
    static readonly Dictionary<string, int> counts = new Dictionary<string, int>
    {
        ["fourWordsLayout"] = 4, ["fiveWordsLayout"] = 5, ["sixWordsLayout"] = 6, ["sevenwordsLayout"] = 7,
        ["spellingletterLayout"] = 8, ["placeHolderLayout"] = 0, ["mulitiplerArrowArr"] = 5, ["stars"] = 5, ["dots"] = 4,
    };

    // Objects that sit inside another, so they show only with it.
    static readonly Dictionary<string, string[]> insides = new Dictionary<string, string[]>
    {
        ["settingsPopup"] = new[] { "musicToggle", "sfxToggle", "vibrationToggle", "pushNotification" },
        ["gameModePopup"] = new[] { "gameModeText", "Infinitybutton", "Timerbutton", "layoutblocker", "difficultyMode", "randomMode", "leftArrowButton", "rightArrowButton", "difficultmodeText", "shadowdifficultmodeText", "letterText", "randomText", "shadowrandomText", "TimerlifeImage" },
        ["rateUsPopup"] = new[] { "stars", "rateText" },
        ["rewardPopup"] = new[] { "winAmount" },
        ["loading"] = new[] { "dots" },
        ["quitPopup"] = new[] { "quitText" },
    };

    // Objects that the scripts show later.
    static readonly string[] hidden =
    {
        "QuitPopup", "starterPackPopup", "unscuccessfulPopup", "gameModePopup", "spellingModePopup", "settingsPopup", "rateUsPopup",
        "storePopup", "rewardPopup", "removeADPopup", "removeAdSuccessfulPopup", "loading", "threeWordsLayout", "fourWordsLayout",
        "fiveWordsLayout", "sixWordsLayout", "sevenwordsLayout", "spellingletterLayout", "TimesUp", "yourScoreText", "addUpCoin",
        "multiplierText", "rightWordisText", "TimesUpsLayout", "videoButton", "homebutton", "Right", "Wrong", "WinCircle", "winAnim",
        "insufficientCoinsLAyout", "quitPopup", "dots",
    };

    /// <summary>
    /// Every part that Part made, across both scenes and in creation order; parts removed by a
    /// scene load stay listed but test false, hence the g &amp;&amp; at the start of each query.
    /// </summary>
    static readonly List<GameObject> named = new List<GameObject>();

    static void Main()
    {
        // Registered before the load below, since Engine calls the builder in the frame that
        // performs the load.
        Engine.RegisterScene(0, BuildLobby);
        Engine.RegisterScene(1, BuildGame);
        SceneManager.LoadScene(0);
        // The frame that loads the lobby, then its first second, in which it splits the word list.
        Run(Engine.FramesPerSecond + 2);
        PrintScreen();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            Command(line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries));
            if (!Engine.quitRequested)
                PrintScreen();
        }
    }

    static void BuildLobby()
    {
        // Scripts are added to Engine in this order, and it sends Awake and OnEnable in the same
        // order, so the managers wake before LobbyScript.
        Script<WordManager>("WordManager");
        Script<AudioManager>("AudioManager");
        Script<ClickSoundManager>("ClickSoundManager");
        Script<AdcolonyScript>("AdcolonyScript");
        LobbyScript lobby = Script<LobbyScript>("Lobby");
        // As set in the scene: the length starts at its lowest, so the left arrow is off.
        Field<Button>(lobby, "leftArrowButton").interactable = false;
        // The lambda reads AdcolonyScript.Instance at press time, since Awake, which sets it, runs
        // only after this builder returns.
        Wire(lobby, "videoAd", () => AdcolonyScript.Instance.showTheAd());
        Wire(lobby, "leftArrowButton", lobby.Leftarrow_Func);
        Wire(lobby, "rightArrowButton", lobby.Rightarrow_Func);
        Wire(lobby, "Infinitybutton", lobby.OnInfinityClick_Func);
        Wire(lobby, "Timerbutton", lobby.OnTimerClick_Func);
        Button[] stars = Field<Button[]>(lobby, "stars");
        for (int i = 0; i < stars.Length; i++)
        {
            // A copy per pass, so star buttons 0 to 4 pass their own index; capturing i would give
            // every listener 5.
            int star = i;
            stars[i].onClick.AddListener(() => lobby.Starselection_Func(star));
        }
    }

    static void BuildGame()
    {
        GameManager game = Script<GameManager>("Canvas");
        Wire(game, "hintButton", game.OnHintClick_Func);
        Wire(game, "clearButton", game.Reset_Func);
        Wire(game, "retrybutton", () => game.OnRetryClick_Func(1));
        Wire(game, "homebutton", game.onHomeClick_Func);
        Wire(game, "backbutton", game.OnBackClick_Func);
        Wire(game, "videoButton", game.onVideoClick);
        Wire(game, "shuffleButton", game.OnShuffle_Func);
        // As set in the scene: an empty multiplier bar, dim arrows and the first hint price.
        Field<Image>(game, "multiplierFill").fillAmount = 0;
        foreach (GameObject arrow in Field<List<GameObject>>(game, "mulitiplerArrowArr"))
            arrow.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        // Index 1 exists because hintButton, missing from counts, gets three children.
        Field<GameObject>(game, "hintButton").transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "5";
    }

    /// <summary>
    /// An object holding the script; every serialized field of a UI type points to an object named
    /// after the field, inside the script's object, as the scene file would fill it.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject holder = new GameObject(name);
        T script = holder.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(Fields).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
        {
            Type type = field.FieldType;
            // The element type of an array or of a generic such as List<GameObject> decides
            // whether the field takes generated parts.
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
            if (type == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
            else if (!IsPart(element))
                continue;
            else if (element == type)
                field.SetValue(script, Part(field.Name, holder.transform, type));
            else
            {
                // Collections take their length from counts and name their parts by index, so
                // stars becomes stars0 to stars4; a collection field whose name counts lacks
                // throws KeyNotFoundException.
                Array parts = Array.CreateInstance(element, counts[field.Name]);
                for (int i = 0; i < parts.Length; i++)
                    parts.SetValue(Part(field.Name + i, holder.transform, element), i);
                field.SetValue(script, type.IsArray ? parts : Activator.CreateInstance(type, parts));
            }
        }
        // Moves each part named in a popup's list, or whose name starts with a listed counts key
        // (stars3 for stars), under that popup's part, so hiding the popup hides them; popups this
        // script lacks move nothing.
        foreach (KeyValuePair<string, string[]> inside in insides)
            foreach (GameObject part in named.Where(g => g && Inside(g, holder) && inside.Value.Any(n => g.name == n || g.name.StartsWith(n) && counts.ContainsKey(n))))
                if (named.FirstOrDefault(g => g && g.name == inside.Key && Inside(g, holder)) is GameObject outside)
                    part.transform.parent = outside.transform;
        // Runs after nesting and uses the same name rule, so dots0 to dots3 start hidden too.
        foreach (GameObject part in named.Where(g => g && Inside(g, holder) && hidden.Any(n => g.name == n || g.name.StartsWith(n) && counts.ContainsKey(n))))
            part.SetActive(false);
        return script;
    }

    /// <summary>
    /// True when holder is g or any ancestor, so each Script call touches only its own holder's
    /// parts.
    /// </summary>
    static bool Inside(GameObject g, GameObject holder)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.gameObject == holder)
                return true;
        return false;
    }

    static bool IsPart(Type type)
    {
        return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
    }

    static object Part(string name, Transform parent, Type type)
    {
        // Depth 2 gives children and grandchildren: fourWordsLayout gets fourWordsLayout0 to
        // fourWordsLayout3, each with three children of its own, while placeHolderLayout gets
        // none.
        GameObject part = Make(name, parent, counts.TryGetValue(name, out int count) ? count : 3, 2);
        named.Add(part);
        return type == typeof(GameObject) ? part : part.GetComponent(type);
    }

    /// <summary>
    /// Every object carries all five components, so Describe and Wire can read any of them without
    /// null checks.
    /// </summary>
    static GameObject Make(string name, Transform parent, int children, int depth)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        g.AddComponent<Text>();
        g.AddComponent<TextMeshProUGUI>();
        g.AddComponent<AudioSource>();
        // Children stand in a row, left to right.
        for (int i = 0; depth > 0 && i < children; i++)
            Make(name + i, g.transform, 3, depth - 1).transform.localPosition = new Vector3(100 * i, 0);
        return g;
    }

    static T Field<T>(object script, string name)
    {
        return (T)script.GetType().GetField(name, Fields).GetValue(script);
    }

    static void Wire(object script, string name, UnityEngine.Events.UnityAction handler)
    {
        object part = script.GetType().GetField(name, Fields).GetValue(script);
        (part as Button ?? ((GameObject)part).GetComponent<Button>()).onClick.AddListener(handler);
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.quitRequested; i++)
            Engine.Frame();
    }

    /// <summary>
    /// click NAME, wait SECONDS, key escape, or METHOD [ARG]: a public handler of a script in the
    /// open scene, as a popup's button calls it. Each command but wait takes two frames.
    /// </summary>
    static void Command(string[] words)
    {
        if (words.Length == 0)
            return;
        string argument = words.Length > 1 ? words[1].Trim() : null;
        if (words[0] == "wait")
        {
            // Seconds become whole frames of game time, read with a dot as decimal point: wait 0.5
            // runs 30 frames.
            Run((int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * Engine.FramesPerSecond));
            return;
        }
        // Engine clears a held key at the end of each frame, so escape is seen only in the first
        // of the two frames below.
        if (words[0] == "key" && argument == "escape")
            Engine.Hold(KeyCode.Escape);
        else if (words[0] == "click")
        {
            // Searches every shown object under the named parts, depth first in creation order, so
            // generated children and clones can be clicked by exact name.
            GameObject target = named.Where(g => g).SelectMany(Subtree).FirstOrDefault(g => g.name == argument && g.activeInHierarchy);
            if (target == null || !Engine.Press(target.GetComponent<Button>()))
                Console.WriteLine("(no shown button " + argument + " can be pressed)");
        }
        else
        {
            // The newest script that declares the handler wins, so the open scene's scripts are
            // tried before ones kept from an earlier scene.
            MonoBehaviour script = Engine.Scripts.Reverse().FirstOrDefault(s => Handler(s, words[0]) != null);
            MethodInfo handler = script == null ? null : Handler(script, words[0]);
            if (handler == null)
                Console.WriteLine("(no command or handler " + words[0] + ")");
            else
            {
                object[] arguments = handler.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(argument) : (object)argument).ToArray();
                // The handler's own exception is unwrapped from TargetInvocationException and
                // reported by Engine.Call instead of ending the host.
                Engine.Call(() => handler.Invoke(script, arguments));
            }
        }
        // Two frames: a scene load requested by the handler happens at the end of the first, and
        // the new scripts get Start and Update in the second, before the screen prints.
        Run(2);
    }

    static MethodInfo Handler(MonoBehaviour script, string name)
    {
        // Only public methods declared on the script's own class with at most one parameter; the
        // first with that name is taken.
        return script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
    }

    static IEnumerable<GameObject> Subtree(GameObject g)
    {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
            foreach (GameObject d in Subtree(g.transform.GetChild(i).gameObject))
                yield return d;
    }

    /// <summary>
    /// A line for each shown object that a script names: its text, picture, sound and button
    /// state, then, from left to right, its shown children that hold text or a button, or that a
    /// script made.
    /// </summary>
    static void PrintScreen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject g in named.Where(g => g && g.activeInHierarchy))
        {
            screen.Append(g.name + Describe(g, false));
            // Sorting by localPosition.x prints the children Make placed 100 apart from left to
            // right; OrderBy is stable, so equal positions keep child order.
            foreach (GameObject child in Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).OrderBy(c => c.transform.localPosition.x))
            {
                string about = Describe(child, true);
                // Named parts nested here get their own line instead; children with nothing to
                // show are left out unless they are clones, which print with an empty "" text.
                if (child.activeInHierarchy && !named.Contains(child) && (about != "" || child.name.EndsWith("(Clone)")))
                    screen.Append(" | " + child.name + (about == "" ? " \"\"" : about));
            }
            screen.AppendLine();
        }
        Console.Write(screen.Append("---").AppendLine());
    }

    static string Describe(GameObject g, bool withChildren)
    {
        // For a child, its text and that of all its shown descendants is joined, TextMeshPro
        // before Text for each; for a line's own object, only its own text.
        string text = string.Concat((withChildren ? Subtree(g).Where(d => d.activeInHierarchy) : new[] { g }).Select(d => d.GetComponent<TextMeshProUGUI>().text + d.GetComponent<Text>().text));
        string about = text == "" ? "" : " \"" + text.Replace("\n", " ") + "\"";
        Image image = g.GetComponent<Image>();
        AudioSource audio = g.GetComponent<AudioSource>();
        Button button = g.GetComponent<Button>();
        if (!withChildren && image.sprite != null)
            about += " (" + image.sprite.name + ")";
        if (!withChildren && image.fillAmount < 1)
            about += string.Format(CultureInfo.InvariantCulture, " (fill {0:0.000})", image.fillAmount);
        if (!withChildren && image.color.a < 1)
            about += string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.0})", image.color.a);
        if (audio.isPlaying || audio.mute)
            about += audio.mute ? " (muted)" : " (playing)";
        // Every object has a Button, so only wired ones, with listeners, are marked [press] or
        // [off].
        if (button.onClick.listenerCount > 0)
            about += button.interactable ? " [press]" : " [off]";
        return about;
    }
}
