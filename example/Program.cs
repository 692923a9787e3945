// The start: does the engine's part. It makes the four scenes in build order with the objects,
// names and references the scripts look up (placeholder values where a scene holds data), then
// runs the frame loop from typed lines: wait SECONDS, Type.Method [argument], show NAME, prefs.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts as the host: registers one builder per scene, then turns each typed line into an engine
/// call, so the game's scripts run without a real engine.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument must be a RuntimePlatform member name such as IPhonePlayer;
        // Enum.Parse matches case-sensitively and throws on any other name, which stops the
        // program before the loop. Without an argument, the host's own operating system picks the
        // platform.
        Start(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0])
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer);
        // Reads until input ends (ReadLine gives null). A line that throws is reported and
        // skipped, so one bad line never ends the session.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine($"can't do: {line} ({e.Message})");
            }
        }
    }

    public static void Start(RuntimePlatform platform)
    {
        Application.platform = platform;
        Application.identifier = "com.example.shooter";
        // Start is called again for each test run, so the builders are registered only on the
        // first call; the list therefore stays at four entries, with build indexes 0 to 3.
        if (Engine.scenes.Count == 0)
        {
            Engine.scenes.Add(("Splash", Splash));
            // The loading image is created inactive, so GameObject.Find does not see it until a
            // script activates it.
            Engine.scenes.Add(("MainMenu", () => Add<Main_Menu>("Main_Menu").loadingImage = Add<Image>("LoadingImage", false)));
            Engine.scenes.Add(("LevelSelection", LevelSelection));
            Engine.scenes.Add(("GamePlay", GamePlay));
        }
        Engine.Start();
    }

    public static void Do(string line)
    {
        // Splits at the first space only, so the argument may hold spaces:
        // "OnTrigger.OnTriggerStay FPS Player" gives the argument "FPS Player".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : null;
        // A wait whose number does not parse falls through; "wait" has no dot, so the line ends as
        // "can't do".
        if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words[0] == "show" && Engine.objects.FirstOrDefault(g => g.name == argument) is GameObject shown)
        {
            Console.WriteLine($"{shown.name}: {(shown.activeSelf ? "active" : "inactive")}, tag {shown.tag}");
            foreach (Component component in shown.components)
            {
                // Lists public instance fields only, so properties such as name and enabled-like
                // properties do not appear.
                Console.WriteLine($"  {component.GetType().Name}: " + string.Join(", ", component.GetType().GetFields()
                    .Where(f => !f.IsStatic).Select(f => f.Name + " = " + Format(f.GetValue(component)))));
            }
        }
        else if (words[0] == "prefs")
        {
            Console.Write(File.Exists(Engine.prefsFile) ? File.ReadAllText(Engine.prefsFile) : "no prefs saved\n");
        }
        else if (words[0].Split('.') is [string type, string name]
            && Engine.Live().FirstOrDefault(c => c.GetType().Name == type) is Component target
            && target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is MethodInfo method)
        {
            Type parameter = method.GetParameters().FirstOrDefault()?.ParameterType;
            // Only the first parameter is filled: an int is parsed from the argument, and
            // int.Parse throws if the argument is missing; any other type gets the first matching
            // component of the active object named by the argument, for example
            // OnTriggerStay(Collider) with "FPS Player" receives that object's Collider, or null
            // if nothing matches.
            object value = parameter == typeof(int) ? int.Parse(argument)
                : parameter == null ? null : GameObject.Find(argument)?.components.FirstOrDefault(parameter.IsInstanceOfType);
            // Going through Engine.Send means an exception inside the script is printed as the
            // engine prints it, rather than as "can't do".
            Engine.Send(target, name, parameter == null ? [] : [value]);
        }
        else if (line.Trim() != "")
        {
            Console.WriteLine("can't do: " + line);
        }
    }

    /// <summary>
    /// Collections print in brackets using each element's ToString, so ["no_ads"] shows as
    /// [no_ads]; a null value prints as "null".
    /// </summary>
    static string Format(object value) =>
        value is IEnumerable list and not string ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value?.ToString() ?? "null";

    /// <summary>
    /// SetActive runs before AddComponent because AddComponent sends Awake only to active objects;
    /// an object created inactive therefore gets no Awake.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject.AddComponent<T>();
    }

    static void Splash()
    {
        Add<SplashManager>("SplashManager");
        AudioSource music = Add<AudioSource>("SoundManager");
        SoundManager sound = music.gameObject.AddComponent<SoundManager>();
        sound.BgSound = music;
        sound.ButtonClickedSound = new AudioClip { name = "click" };
        Add<AdsManager>("AdsManager");
        PluginManager plugin = Add<PluginManager>("PluginManager");
        plugin.iosRateusAppId = "1000000000";
        plugin.isOnValvivanAccount = true;
        plugin.valvivanGalnonoUrl = "https://example.com/more-games/ios-1";
        plugin.solroniaGallanexUrl = "https://example.com/more-games/ios-2";
        plugin.renberelEvnenoUrl = "https://example.com/more-games/ios-3";
        plugin.androidMoreGamesUrl = "https://example.com/more-games/android";
        Add<IAPManager>("IAPManager").nonConsumableProduct = ["no_ads"];
    }

    static void LevelSelection()
    {
        Add<LevelManager>("LevelManager").LoadingImage = Add<Image>("LoadingImage", false);
        for (int level = 1; level <= 5; level++)
        {
            // Five buttons named Level_1 to Level_5; all start non-interactable.
            Add<Button>("Level_" + level).interactable = false;
        }
    }

    static void GamePlay()
    {
        GamePlayUi ui = Add<GamePlayUi>("GamePlayUi");
        ui.PauseImage = Add<Image>("PauseImage", false);
        ui.LevelCompleteImage = Add<Image>("LevelCompleteImage", false);
        ui.LevelFailImage = Add<Image>("LevelFailImage", false);
        ui.ObjectiveImage = Add<Image>("ObjectiveImage");
        ui.loadingImage = Add<Image>("LoadingImage", false);
        ui.CounterImage = Add<Image>("CounterImage", false);
        ui.ObjectiveText = Add<Text>("ObjectiveText");
        ui.BulletText = Add<Text>("BulletText");
        ui.PlayerHealth = Add<Text>("PlayerHealth");
        ui.CoinsText = Add<Text>("CoinsText");
        ui.FlagsCount = Add<Text>("FlagsCount");
        ui.AssistanceBtn = Add<Button>("Assistance");
        ui.LaserBtn = Add<Button>("Laser");
        // Spawn point i sits at index i - 1 and at (10·i, 0, 20·i); for example, SpawnPoint2 is at
        // (20, 0, 40).
        ui.PlayerSpawnPoints = Enumerable.Range(1, 5).Select(level => new GameObject("SpawnPoint" + level)).ToArray();
        for (int level = 1; level <= 5; level++)
        {
            ui.PlayerSpawnPoints[level - 1].transform.position = new Vector3(10 * level, 0, 20 * level);
        }
        ui.ObjectiveString = Enumerable.Range(1, 5).Select(level => "Objective of level " + level).ToArray();
        ui.Paths = [Add<PathManager>("Path1"), Add<PathManager>("Path2"), Add<PathManager>("Path3")];
        // InputControl is added first, so it is the component Add returns; the tag, FPSPlayer and
        // Collider are then added to the same object.
        ui.playerObj = Add<InputControl>("FPS Player").gameObject;
        ui.playerObj.tag = "Player";
        ui.playerObj.AddComponent<FPSPlayer>();
        ui.playerObj.AddComponent<Collider>();
        Add<HealthText>("HealthText");
        Timer timer = Add<Timer>("Timer");
        timer.TimerText = Add<Text>("TimerText");
        timer.Minute = 3;
        CountUp countUp = Add<CountUp>("CountUp");
        countUp.leaderBoardId = "playtime";
        countUp.RookieId = "rookie";
        countUp.EnthusiastId = "enthusiast";
        countUp.LoverId = "lover";
        countUp.AddictId = "addict";
        Add<OnTrigger>("HealthZone").gameObject.AddComponent<Collider>();
        // Each tuple gives a kind, its civilian count and its stickman count: Talking 4 and 4,
        // Walking 5 and 0, Dancing 3 and 3. The first name of each kind has no number, so Talking
        // yields civilian_Talking, then civilian_Talking1 to civilian_Talking3.
        foreach ((string kind, int count, int stickmen) in new[] { ("Talking", 4, 4), ("Walking", 5, 0), ("Dancing", 3, 3) })
        {
            for (int i = 0; i < count; i++)
            {
                Add<Animator>("civilian_" + kind + (i > 0 ? i : ""));
            }
            for (int i = 0; i < stickmen; i++)
            {
                // Stickmen are named "Stickman Talking", then "Stickman Talking (1)" and so on,
                // and each starts with its mover disabled.
                Add<splineMove>("Stickman " + kind + (i > 0 ? $" ({i})" : "")).enabled = false;
            }
        }
    }
}
