// Runs the game as examples/Play does, each run with its own PlayerPrefs file, and reads what a player would see.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static string prefsFile;
    public static StringWriter Out;

    /// <summary>A new run at FirstLoad with the given saved data and SDK flags, e.g. "SHOW_NOTICE=1 SHOW_AD=1".</summary>
    public static void Start(string prefs = "{}", string flags = "")
    {
        if (prefsFile != null) File.Delete(prefsFile);
        prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        File.WriteAllText(prefsFile, prefs);
        foreach (var name in new[] { "SHOW_NOTICE", "SHOW_SHOP", "SHOW_AD" })
            Environment.SetEnvironmentVariable(name, flags.Split(' ').FirstOrDefault(f => f.StartsWith(name + "="))?.Substring(name.Length + 1));
        Environment.SetEnvironmentVariable("RANDOM_SEED", "7");
        Console.SetOut(Out = new StringWriter());
        Scenes.Start(prefsFile);
    }

    public static void Menu(string prefs = "{}", string flags = "")
    {
        Start(prefs, flags);
        Do("wait 8");
    }

    public static void Play(string prefs = "{}", string flags = "")
    {
        Menu(prefs, flags);
        Do("click StartButton", "wait 8");
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static float Fill(string name) => Get<Image>(name).fillAmount;
    public static Vector3 Local(string name) => GameObject.Find(name).transform.localPosition;
    public static int Gold => PlayerPrefs.GetInt("Golds");

    public static bool Shown(string name) => GameObject.Find(name) is GameObject g && Commands.Visible(g);

    public static PlayerState Player => GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();

    /// <summary>Puts the first animal with the tag next to the player, in reach of its attack.</summary>
    public static T Beside<T>(string tag) where T : Component
    {
        var animal = GameObject.FindGameObjectsWithTag(tag)[0];
        animal.transform.position = Player.transform.position + new Vector3(0, 0, 3);
        return animal.GetComponent<T>();
    }

    public static TaskBase Task => GameObject.Find("taskPos").transform.GetComponentsInChildren<TaskBase>().FirstOrDefault();

    public static void Paid() => LorbetraPay.Instance.javaToU3d_back("success");
}
