// The host's frame loop and the player's input: reads commands from standard input, one a line, runs a frame after
// each, sends the physics events the engine would send, and prints what a player would see. The README lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per frame; every command moves the clock in these steps, and wait converts its time
    /// into a count of them.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Marks the harness has reported as covered, each with the candy collider it reported; Settle
    /// fills it, Leave empties it, and FreeCandies skips its candies, so no candy lies on two
    /// marks.
    /// </summary>
    static readonly Dictionary<CheckMark, Collider2D> covering = new Dictionary<CheckMark, Collider2D>();
    /// <summary>
    /// Candies already sent into the death zone; FreeCandies skips them, so none is spilled or
    /// settled again.
    /// </summary>
    static readonly HashSet<Collider2D> spilled = new HashSet<Collider2D>();
    /// <summary>
    /// Name of the scene last announced with "== scene"; Frame compares it with the host's to
    /// notice a load.
    /// </summary>
    static string shownScene;

    public static void Main()
    {
        Start();
        string line;
        // Stops at end of input or once the game has asked to quit; an exception from one command
        // is printed, and the next line is read.
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("cannot do \"" + line + "\" here: " + e.Message); }
        }
        // At end of input the game is asked to quit, as a player closing it would; if it already
        // has, no second request is made.
        if (!Host.Quitting) Application.Quit();
        Console.WriteLine("== quit");
    }

    public static void Start()
    {
        // Cleared first, so a second Start doesn't report marks or spills against colliders of
        // scenes that Scenes.Start tears down.
        covering.Clear();
        spilled.Clear();
        shownScene = null;
        Scenes.Start();
        // A zero-length first frame, so the clock stays at 0. It runs the Menu that Scenes.Start
        // loaded, and Frame then announces it and runs one more step.
        Frame(0);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // count is the second word when it is an integer, else 1: "settle 2" gives 2 and "settle"
        // gives 1; commands that don't count ignore it.
        int count = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
        switch (words[0])
        {
            case "press": Press(words); break;
            case "hold": Find("Player")?.SendMessage("StartSpawning"); break;
            case "release": Find("Player")?.SendMessage("StopSpawning"); break;
            case "wait":
                // Starts at 1 because the frame after the switch makes up the rest. For "wait 1",
                // 1/0.02 rounds to 50, the loop runs 49 frames, and one more follows: 50 in all. A
                // missing time throws, and Main prints that.
                for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i++) Frame();
                break;
            case "settle": Settle(count); break;
            case "leave": Leave(count); break;
            case "spill": Spill(count); break;
            // The key is held for exactly the next frame, since Host.Frame clears pressed keys at
            // its end.
            case "back": Host.PressKey(KeyCode.Escape); break;
            // show advances one frame before printing, and returns, so no further frame follows.
            case "show": Frame(); Show(); return;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("unknown command " + words[0]); return;
        }
        Frame();
    }

    static void Frame(float deltaTime = FrameTime)
    {
        Host.Frame(deltaTime);
        // Only a load changes the name. One extra frame then runs, and a scene loaded by that
        // frame is announced on the next call.
        if (Host.SceneName == shownScene) return;
        Console.WriteLine("== scene " + (shownScene = Host.SceneName));
        Host.Frame(FrameTime); // the new scene's first frame, before the player can touch it
    }

    /// <summary>The n-th active object of that name (1 unless name:n), a copy of a prefab by its prefab's name too.</summary>
    static GameObject Find(string name)
    {
        var parts = name.Split(':');
        // Matches a scene object and its instantiated copies, in the host's creation order:
        // "CheckMark:2" is the second active one. Too few matches give null, and a non-numeric
        // suffix throws.
        var found = Host.Objects.Where(g => g.name == parts[0] || g.name == parts[0] + "(Clone)")
            .ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0);
        if (found == null) Console.WriteLine("no " + name);
        return found;
    }

    static void Press(string[] words)
    {
        var target = Find(words[1]);
        if (target == null) return;
        // "press Name" clicks the object's Button; "press Name Message arg" sends that message to
        // its scripts instead, with the argument parsed by Argument.
        if (words.Length == 2) target.GetComponent<Button>().onClick.Invoke();
        else target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
    }

    /// <summary>
    /// Tries int, then bool, else keeps the word: "3" gives 3, "true" gives true, and "red" stays a
    /// string.
    /// </summary>
    static object Argument(string word) => int.TryParse(word, out var i) ? i : bool.TryParse(word, out var b) ? b : word;

    /// <summary>
    /// The last active CheckLine in creation order, so the most recently placed stage wins while
    /// older ones still exist. It is null outside a level, where Settle and Leave then throw and
    /// Main reports the command.
    /// </summary>
    static CheckLine LineInPlay => Host.Objects.Select(g => g.GetComponent<CheckLine>()).LastOrDefault(l => l != null);

    /// <summary>
    /// Candy colliders in the active tree under the given object, in tree order, minus those
    /// spilled or already covering a mark.
    /// </summary>
    static List<Collider2D> FreeCandies(GameObject under) => under.GetComponentsInChildren<Candy>()
        .Select(c => c.GetComponent<Collider2D>()).Where(c => !spilled.Contains(c) && !covering.ContainsValue(c)).ToList();

    static void Settle(int count)
    {
        // Candies come only from the stage that holds the line in play.
        var candies = FreeCandies(LineInPlay.transform.parent.gameObject);
        // Pairs uncovered marks with free candies in order, up to count, and reports each candy as
        // the collider entering its mark. With "settle 3" and two free candies, two marks are
        // covered and then the shortage is printed.
        foreach (var mark in LineInPlay.GetComponentsInChildren<CheckMark>().Where(m => !covering.ContainsKey(m)).Take(count))
        {
            if (candies.Count == 0) { Console.WriteLine("no spawned candy left to settle"); return; }
            covering[mark] = candies[0];
            candies.RemoveAt(0);
            mark.SendMessage("OnTriggerEnter2D", covering[mark]);
        }
    }

    static void Leave(int count)
    {
        // Uncovers the first count covered marks, sending each the same collider it was given on
        // entry.
        foreach (var mark in LineInPlay.GetComponentsInChildren<CheckMark>().Where(covering.ContainsKey).Take(count))
        {
            mark.SendMessage("OnTriggerExit2D", covering[mark]);
            covering.Remove(mark);
        }
    }

    static void Spill(int count)
    {
        var zone = Find("DeathZone");
        // Searches the tree of each root object, so a candy is found once wherever it sits. A
        // shortage is printed, but the candies found are still spilled.
        var candies = Host.Objects.Where(g => g.transform.parent == null).SelectMany(FreeCandies).Take(count).ToList();
        if (candies.Count < count) Console.WriteLine("only " + candies.Count + " spawned candies to spill");
        foreach (var candy in candies)
        {
            spilled.Add(candy);
            zone.SendMessage("OnTriggerEnter2D", candy);
        }
    }

    static IEnumerable<GameObject> Children(GameObject g) => Host.Objects.Where(c => c.transform.parent == g.transform).ToList();

    /// <summary>
    /// Transform is not a Behaviour, so an empty holder counts as bare; bare objects are printed by
    /// name.
    /// </summary>
    static bool Bare(GameObject g) => g.GetComponent<Behaviour>() == null && !Children(g).Any();

    static string Describe(GameObject g)
    {
        // Returns space-led tokens for g and, unless g is stars or a stage marker, for its
        // subtree. Stars print as lit and unlit marks: two gold images give " **-".
        if (g.GetComponent<UIStars>() != null)
        {
            int lit = g.GetComponentsInChildren<Image>().Count(i => i.color.Equals(Scenes.Gold));
            return " " + new string('*', lit) + new string('-', 3 - lit);
        }
        if (g.GetComponent<UILevel>() is UILevel marker)
        {
            var color = marker.GetComponent<Image>().color;
            // The marker's background colour gives its state, so these colours must equal the ones
            // Scenes sets as activeColor and completedColor.
            string state = color.Equals(Scenes.Gold) ? "active" : color.Equals(Scenes.Green) ? "completed" : "inactive";
            return " [" + marker.GetComponentInChildren<Text>().text + " " + state + "]";
        }
        string token = Bare(g) ? " " + g.name : "";
        // A fill of 0.456 prints as "46%", followed by the animator's last trigger.
        if (g.GetComponent<UITimer>() != null)
            token = " timer " + Math.Round(g.GetComponent<Image>().fillAmount * 100) + "% " + g.GetComponent<Animator>().lastTrigger;
        else if (g.GetComponent<Text>() is Text text) token = " \"" + text.text + "\"";
        else if (g.GetComponent<Image>()?.sprite is Sprite sprite) token = " " + sprite.name;
        return token + string.Concat(Children(g).Select(Describe));
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Host.SceneName);
        // Each direct child of Canvas is a panel; hidden panels are skipped, since Host.Objects
        // lists only active objects.
        foreach (var panel in Host.Objects.Where(g => g.transform.parent?.name == "Canvas").ToList())
        {
            var copies = Children(panel).Where(c => c.name.EndsWith("(Clone)")).ToList();
            // A panel holding instantiated copies prints one line per copy; otherwise it prints
            // one line for itself.
            foreach (var item in copies.Count > 0 ? copies : new List<GameObject> { panel })
            {
                string tokens = string.Concat(Children(item).Select(Describe));
                // A line is printed only when something below it has a token, or when the item is
                // itself bare.
                if (tokens != "" || Bare(item)) Console.WriteLine("  " + item.name + (tokens != "" ? ":" + tokens : ""));
            }
        }
        if (LineInPlay != null)
        {
            // Copies are grouped under their prefab's name, so two "Candy Sweets(Clone)" print as
            // "Candy Sweets 2".
            var candies = Host.Objects.Where(g => g.GetComponent<Candy>() != null).GroupBy(g => g.name.Replace("(Clone)", ""));
            Console.WriteLine("  stage: " + LineInPlay.transform.parent.name + " at x " + LineInPlay.transform.position.x
                + ", marks covered " + LineInPlay.GetComponentsInChildren<CheckMark>().Count(m => m.active) + "/3, candies:"
                + string.Concat(candies.Select(c => " " + c.Key + " " + c.Count())));
            Console.WriteLine("  camera x " + Camera.main.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture)
                + ", background x " + Find("Background").transform.position.x.ToString("0.##", CultureInfo.InvariantCulture));
        }
        // sources[0] is the spawn source, the first AudioSource that Scenes adds to SoundManager.
        // The played lists are cleared after printing, so each show lists only the sounds since
        // the last one.
        var sources = SoundManager.instance.GetComponentsInChildren<AudioSource>();
        Console.WriteLine("  played:" + string.Concat(sources.SelectMany(s => s.played).GroupBy(c => c.name).Select(c => " " + c.Key + " x" + c.Count()))
            + "; spawn pitch " + sources[0].pitch.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (var source in sources) source.played.Clear();
        // Printed only when the mixer gives a value for Volume.
        if (Scenes.Mixer.GetFloat("Volume", out float volume)) Console.WriteLine("  volume: " + volume + " dB");
        Console.WriteLine("  prefs:" + string.Concat(Host.Prefs.Select(p => " " + p.Key + "=" + p.Value)));
    }
}
