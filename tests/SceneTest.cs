using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets its own stand-in server and a new player, and plays through the example's scenes.
public abstract class SceneTest : IDisposable
{
    static readonly HttpClient client = new HttpClient();
    protected readonly GameServer server = new GameServer();

    protected SceneTest()
    {
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
    }

    public void Dispose() => server.Stop();

    protected static GameObject Named(string name) => Scenes.Named(name);
    protected static bool Shown(string name) => Named(name).activeSelf;
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    protected static string SpriteOf(string name) => Named(name).GetComponent<Image>().sprite?.name;

    // The sprites of the shown objects of an array field, in order.
    protected static string[] ShownSprites(string field) =>
        Scenes.Objects().Where(o => o.name.StartsWith(field + "[") && o.activeSelf).Select(o => o.GetComponent<Image>().sprite.name).ToArray();

    protected static void Press(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Scenes.Press(line), line + " left the game waiting");
    }

    // What the engine prints while the action runs.
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    // A game route of this player (or of another uid) on the server.
    protected string Api(string route, string uid = null) =>
        client.GetStringAsync(server.Url + "_API/" + route + "&service=trainee&uid=" + (uid ?? UIDManager.GetCUID())).Result;

    protected int[] HeldCards() => Regex.Matches(Api("all_card?"), "\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    protected int CountOf(int card) => int.Parse(Regex.Match(Api("get_card?card=" + card), "\\d+").Value);
    protected int Coins() => int.Parse(Regex.Match(Api("get_user_coin?"), "-?\\d+").Value);
}
