// Stand-in for the game's servers: cards, coins, the event ranking, the daily ad reward, the assets
// version file and the four card bundles. A small HTTP server on 127.0.0.1 whose state lives in
// memory, keyed by uid. A route is the last part of a URL's path (the game's hosts are ignored), and
// the bodies keep the shapes that the game cuts by character position.
// Options: --port (default 5080), --coins (what a new player starts with, default 0), --event-end
// (yyyy-MM-dd, default the last day of this month), --detail-version (default 1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    // The card ids that the game has lines for (UI_Profile_Manager.Set_ProfileData).
    static readonly int[] cardIds = Enumerable.Range(1, 64).Except(new[] { 10, 11, 12, 38, 41, 42, 43, 47, 48 }).ToArray();

    static readonly Dictionary<string, string> bundles = new Dictionary<string, string>
    {
        { "cardtag", "TAG_" }, { "cardmain", "standing_" }, { "cardproceed", "gatcha_" }, { "carddetail", "gacha_" }
    };

    class Player
    {
        public readonly SortedDictionary<int, int> cards = new SortedDictionary<int, int>();
        public int coin;
        public int? score;
        public readonly HashSet<string> adDays = new HashSet<string>();
    }

    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly HttpListener listener = new HttpListener();

    public int StartCoin { get; set; }
    public DateTime EventEnd { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);
    public int DetailVersion { get; set; } = 1;
    public string Url { get; private set; }
    // Routes that answer 404, as when a file or a service of the game's servers is lost.
    public HashSet<string> Failing { get; } = new HashSet<string>();

    public static void Main(string[] args)
    {
        GameServer server = new GameServer();
        int port = 5080;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--coins": server.StartCoin = int.Parse(args[i + 1]); break;
                case "--event-end": server.EventEnd = DateTime.ParseExact(args[i + 1], "yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                case "--detail-version": server.DetailVersion = int.Parse(args[i + 1]); break;
                default: Console.WriteLine("options: --port N --coins N --event-end yyyy-MM-dd --detail-version N"); return;
            }
        }
        server.Start(port);
        Console.WriteLine("game server stand-in on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    // Port 0 takes a free one.
    public void Start(int port)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    // One request at a time, so the state needs no lock.
    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
            string body = Failing.Contains(context.Request.Url.Segments.Last()) ? null : Answer(context.Request);
            context.Response.StatusCode = body == null ? 404 : 200;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body ?? "not found"));
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request)
    {
        string route = request.Url.Segments.Last();
        var query = HttpUtility.ParseQueryString(request.HttpMethod == "POST" ? new StreamReader(request.InputStream).ReadToEnd() : request.Url.Query);
        if (bundles.TryGetValue(route, out string prefix)) return string.Concat(cardIds.Select(id => prefix + id + "\n"));
        if (route.EndsWith(".txt")) return "1/1/1/1/1/1/1/" + DetailVersion + "\n";
        string uid = query["uid"];
        Player player = uid == null ? null : PlayerOf(uid);
        switch (route)
        {
            case "all_card":
                if (player.cards.Count == 0) return "{\"count\":0}";
                return "{\"count\":" + player.cards.Count + ",\"cards\":[" + string.Join(",", player.cards.Keys.Select(id => "\"" + id + "\"")) + "]}";
            case "set_card":
                int card = int.Parse(query["card"]);
                player.cards[card] = player.cards.GetValueOrDefault(card) + int.Parse(query["cnt"]);
                return "{\"status\":0}";
            case "get_card":
                return "{\"count\":[\"" + player.cards.GetValueOrDefault(int.Parse(query["card"])) + "\"]}";
            case "get_user_coin":
                return "{\"coin\":" + player.coin + "}";
            case "set_user_coin":
                player.coin -= int.Parse(query["coin"]);
                return "{\"coin\":" + player.coin + "}";
            case "set_score":
                player.score = player.score.GetValueOrDefault() + int.Parse(query["score"]);
                return "{\"status\":0}";
            case "get_score":
                string start = EventEnd.ToString("yyyy-MM-01"), end = EventEnd.ToString("yyyy-MM-dd");
                return "{\"status\":0,\"uid\":\"" + uid + "\",\"score\":" + player.score.GetValueOrDefault() + ",\"name\":\"" + uid
                    + "\",\"start\":\"" + start + "\",\"end\":\"" + end + "\",\"rank\":" + (Ranking().IndexOf(uid) + 1) + "}";
            case "get_rank":
                List<string> ranking = Ranking();
                return "{\"status\":0,\"list\":[" + string.Join(",", ranking.Take(10).Select(id => "{\"name\":\"" + id + "\",\"score\":" + players[id].score + "}").Prepend(ranking.Count.ToString())) + "]}";
        }
        if (route.EndsWith(".php"))
        {
            if (!player.adDays.Add(DateTime.Now.ToString("yyyy-MM-dd"))) return "FAIL";
            player.coin += int.Parse(query["amount"]);
            return "OK";
        }
        return null;
    }

    Player PlayerOf(string uid)
    {
        if (!players.TryGetValue(uid, out Player player)) players[uid] = player = new Player { coin = StartCoin };
        return player;
    }

    // The uids of the players with a score, highest first.
    List<string> Ranking() => players.Where(p => p.Value.score != null).OrderByDescending(p => p.Value.score)
        .ThenBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key).ToList();
}
