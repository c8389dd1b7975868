// Stand-in for the game server (the REST calls under /rest/wapi_zero_app/) and for Twitter (the OAuth and status
// endpoints that Twitter.API calls), on 127.0.0.1. Players, plays and totals are kept in memory, so each answer
// follows from the requests before it.
//   usage: Server PORT [TWITTER_PIN [TWITTER_USER_ID TWITTER_SCREEN_NAME]]
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

public class GameServer
{
    public static void Main(string[] args)
    {
        var server = new GameServer(int.Parse(args[0]),
            args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("TWITTER_PIN") ?? "",
            args.Length > 2 ? args[2] : "1001", args.Length > 3 ? args[3] : "player");
        server.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    class Player
    {
        public string Zid, Nickname, IconUrl, Gaid;
        public int Syvelio, UserMl;
        public readonly Dictionary<string, int> Plays = new();
    }

    static readonly int[] Goals = { 100000000, 200000000, 300000000, 400000000, 500900000 };
    static readonly byte[] BlankPng = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    readonly int port;
    readonly string pin, userId, screenName;
    readonly HttpListener listener = new();
    readonly Dictionary<string, Player> players = new();
    readonly Dictionary<string, int> gaidAccounts = new(), locationPlays = new();
    readonly Dictionary<string, string> requestTokens = new(), accessTokens = new();
    long total;
    int issued;

    /// <summary>The game server's calls, in order of arrival.</summary>
    public readonly List<string> Calls = new();
    /// <summary>Statuses posted to the Twitter stand-in, and the sessions ended there.</summary>
    public readonly List<string> Statuses = new();
    public int EndedSessions;

    public GameServer(int port, string twitterPin, string twitterUserId, string twitterScreenName)
    {
        this.port = port;
        pin = twitterPin;
        userId = twitterUserId;
        screenName = twitterScreenName;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public void Start()
    {
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                lock (this) Handle(context);
            }
        });
    }

    public void Stop() => listener.Close();

    void Handle(HttpListenerContext context)
    {
        var path = context.Request.Url.AbsolutePath;
        var body = new StreamReader(context.Request.InputStream).ReadToEnd();
        int status = 200;
        string type = "text/xml; charset=utf-8", text;
        byte[] bytes = null;
        if (path.StartsWith("/rest/wapi_zero_app/"))
            text = Game(path.Split('/')[3], HttpUtility.ParseQueryString(context.Request.Url.Query));
        else if (path.StartsWith("/icon/"))
        {
            bytes = BlankPng;
            type = "image/png";
            text = null;
        }
        else
        {
            type = "text/plain";
            text = Twitter(path, OAuth(context.Request.Headers["Authorization"]), HttpUtility.ParseQueryString(body), ref status);
        }
        Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + status);
        bytes ??= Encoding.UTF8.GetBytes(text);
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    static string Reply(int code, params (string name, object value)[] fields)
    {
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><data><response_code>" + code + "</response_code>");
        foreach (var (name, value) in fields)
            sb.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value.ToString())).Append("</").Append(name).Append('>');
        return sb.Append("</data>").ToString();
    }

    string Game(string call, System.Collections.Specialized.NameValueCollection q)
    {
        Calls.Add(call);
        if (call == "applyApp")
        {
            var p = new Player { Zid = "Z" + (players.Count + 1).ToString("D6"), Nickname = q["nickname"], IconUrl = q["icon_url"], Gaid = q["gaid"] };
            players[p.Zid] = p;
            return Reply(0, ("zid", p.Zid));
        }
        if (call == "getIconUrl")
            return string.IsNullOrEmpty(q["gaid"]) ? Reply(2)
                : Reply(0, ("icon_url", "http://127.0.0.1:" + port + "/icon/" + Uri.EscapeDataString(q["gaid"]) + ".png"));
        if (q["zid"] == null || !players.TryGetValue(q["zid"], out var player))
            return Reply(1);
        string game = q["game_id"] ?? "";
        switch (call)
        {
            case "setProfiles":
                player.Nickname = q["nickname"];
                player.IconUrl = q["icon_url"];
                player.Gaid = q["gaid"];
                return Reply(0);
            case "getStatus":
                return Reply(0, ("next_ml", Goals.FirstOrDefault(g => g > total, Goals[^1])), ("total_ml", total),
                    ("user_ml", player.UserMl), ("participants", players.Count));
            case "getGameStatus":
                return Reply(0, ("syvelio_z", player.Syvelio), ("count", player.Plays.GetValueOrDefault(game)));
            case "playGame":
            case "playGameWith":
                Play(player, game, int.Parse(q["get_syvelio_z"]));
                return Reply(0, ("syvelio_z", player.Syvelio), ("count", player.Plays[game]));
            case "playGameAr":
                var location = Location(q["location"]);
                int order = locationPlays[location] = locationPlays.GetValueOrDefault(location) + 1;
                int bonus = order == 1 ? 100 : 0;
                Play(player, game, int.Parse(q["get_syvelio_z"]) + bonus);
                return Reply(0, ("syvelio_z", player.Syvelio), ("count", player.Plays[game]), ("bonus", bonus), ("order", order));
            case "changeZero":
                if (string.IsNullOrEmpty(q["gaid"])) return Reply(2);
                int moved = player.Syvelio;
                player.Syvelio = 0;
                gaidAccounts[q["gaid"]] = gaidAccounts.GetValueOrDefault(q["gaid"]) + moved;
                return Reply(0, ("syvelio_g", player.Syvelio), ("get_syvelio_g", moved));
        }
        return Reply(9);
    }

    void Play(Player player, string game, int ml)
    {
        player.Syvelio += ml;
        player.UserMl += ml;
        total += ml;
        player.Plays[game] = player.Plays.GetValueOrDefault(game) + 1;
    }

    /// <summary>The location name that GetStatus.LocationEnc encodes: AES-128-CBC, URL-safe base64 without padding.</summary>
    static string Location(string encoded)
    {
        var b64 = encoded.Replace('-', '/').Replace('_', '+');
        b64 += new string('=', (4 - b64.Length % 4) % 4);
        using var aes = Aes.Create();
        aes.Key = aes.IV = Encoding.UTF8.GetBytes("YOUR_AES_KEY_16B");
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(b64), aes.IV));
    }

    static Dictionary<string, string> OAuth(string header)
    {
        var values = new Dictionary<string, string>();
        if (header == null || !header.StartsWith("OAuth ")) return values;
        foreach (var part in header.Substring(6).Split(','))
        {
            var kv = part.Trim().Split('=', 2);
            if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1].Trim('"'));
        }
        return values;
    }

    string Issue(Dictionary<string, string> tokens, string prefix)
    {
        var token = prefix + (++issued) + "-" + Guid.NewGuid().ToString("N")[..8];
        tokens[token] = Guid.NewGuid().ToString("N");
        return "oauth_token=" + token + "&oauth_token_secret=" + tokens[token];
    }

    string Twitter(string path, Dictionary<string, string> oauth, System.Collections.Specialized.NameValueCollection form, ref int status)
    {
        var token = oauth.GetValueOrDefault("oauth_token", "");
        switch (path)
        {
            // Only the presence of a consumer key is checked here, not the signature, nonce or
            // timestamp, unlike Twitter, which refuses a request whose OAuth signature does not
            // verify.
            case "/oauth/request_token" when oauth.ContainsKey("oauth_consumer_key"):
                return Issue(requestTokens, "rt") + "&oauth_callback_confirmed=true";
            case "/oauth/access_token" when requestTokens.Remove(token) && pin != "" && oauth.GetValueOrDefault("oauth_verifier") == pin:
                return Issue(accessTokens, "at") + "&user_id=" + userId + "&screen_name=" + screenName;
            // Any status text is accepted, repeats included, and the reply holds only an id,
            // unlike Twitter, which refuses a duplicate status and answers with the whole Tweet
            // object.
            case "/1.1/statuses/update.json" when accessTokens.ContainsKey(token) && form["status"] != null:
                Statuses.Add(form["status"]);
                return "{\"id\":" + Statuses.Count + "}";
            case "/1.1/account/end_session.json" when accessTokens.ContainsKey(token):
                EndedSessions++;
                return "{}";
        }
        status = path.StartsWith("/oauth/") || path.StartsWith("/1.1/") ? 401 : 404;
        return "refused";
    }
}
