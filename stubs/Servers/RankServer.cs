// Stand-in for the game's ranking server (http://api.rankserver.example, RankingScripts): a minimal
// HTTP/1.1 server on 127.0.0.1:80 keeping devices, leagues, points, names and feedback in memory.
// Replies are [status, message, data] with HTTP 200 (the status is read from the JSON); data is
// [group_id, level, members, seconds_left] for a join and [group_id, level, seconds_left,
// top ten [points, uuid, name]] for a ranking. Settings: RANKSERVER_LEAGUE_SECONDS (default 86400);
// RANKSERVER_PATH, the JSON file the state is kept in across runs like a real server's (default
// rankserver.json in the working folder; "" keeps it in memory only), since the game keeps its
// group id in its prefs and never joins again while the server doesn't know that group.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class RankServer
{
    public class League
    {
        public int id, level;
        public DateTime end;
        public List<string> members = new List<string>();            // join order breaks ties
        public Dictionary<string, int> points = new Dictionary<string, int>();
    }

    public static double LeagueSeconds = double.TryParse(Environment.GetEnvironmentVariable("RANKSERVER_LEAGUE_SECONDS"), out double s) ? s : 86400;
    public const int LeagueSize = 10;
    public const string DefaultName = "miner";                     // the name the game itself starts with
    public static readonly List<Dictionary<string, string>> Feedbacks = new List<Dictionary<string, string>>();
    public static readonly Dictionary<int, League> Leagues = new Dictionary<int, League>(); // by id; a test may move an end
    static readonly Dictionary<string, string> names = new Dictionary<string, string>();
    static readonly Dictionary<string, int> deviceLeague = new Dictionary<string, int>();
    static readonly object gate = new object();
    static int nextId = 1;
    public static bool Down;                                          // a test takes the server down: connections close unanswered
    public static string StatePath = Environment.GetEnvironmentVariable("RANKSERVER_PATH") ?? "rankserver.json";
    static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>Listens on 127.0.0.1:port in the background; throws SocketException if the port is taken.</summary>
    public static void Listen(int port)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        if (StatePath != "" && File.Exists(StatePath))
        {
            JsonElement[] st = JsonSerializer.Deserialize<JsonElement[]>(File.ReadAllText(StatePath));
            nextId = st[0].GetInt32();
            foreach (League g in st[1].Deserialize<List<League>>(fields)) Leagues[g.id] = g;
            foreach (var kv in st[2].Deserialize<Dictionary<string, string>>()) names[kv.Key] = kv.Value;
            foreach (var kv in st[3].Deserialize<Dictionary<string, int>>()) deviceLeague[kv.Key] = kv.Value;
            Feedbacks.AddRange(st[4].Deserialize<List<Dictionary<string, string>>>());
        }
        new Thread(() => { while (true) { TcpClient c = l.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } }) { IsBackground = true }.Start();
    }

    static void Serve(TcpClient c)
    {
        using (c)
        using (NetworkStream ns = c.GetStream())
        {
            if (Down) return;
            try
            {
                List<byte> buf = new List<byte>();
                int end;
                while ((end = IndexOfHeaderEnd(buf)) < 0) { int b = ns.ReadByte(); if (b < 0) return; buf.Add((byte)b); }
                string[] head = Encoding.ASCII.GetString(buf.ToArray()).Split("\r\n");
                string[] line = head[0].Split(' ');
                string lenHeader = head.FirstOrDefault(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                byte[] body = new byte[lenHeader == null ? 0 : int.Parse(lenHeader.Substring(15).Trim())];
                for (int got = 0, n; got < body.Length; got += n) if ((n = ns.Read(body, got, body.Length - got)) <= 0) return;
                string target = line.Length > 1 ? line[1] : "/";
                int q = target.IndexOf('?');
                string path = q < 0 ? target : target.Substring(0, q);
                Dictionary<string, string> args = Form(q < 0 ? "" : target.Substring(q + 1));
                foreach (KeyValuePair<string, string> kv in Form(Encoding.UTF8.GetString(body))) args[kv.Key] = kv.Value;
                string reply;
                lock (gate)
                {
                    reply = Handle(line[0] + " " + path, args);
                    if (StatePath != "" && line[0] == "POST")
                        File.WriteAllText(StatePath, JsonSerializer.Serialize(new object[] { nextId, Leagues.Values, names, deviceLeague, Feedbacks }, fields));
                }
                byte[] rb = Encoding.UTF8.GetBytes(reply ?? "not found");
                string status = reply == null ? "404 Not Found" : "200 OK";
                string type = reply == null ? "text/plain" : "application/json";
                byte[] hb = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "; charset=utf-8\r\nContent-Length: " + rb.Length + "\r\nConnection: close\r\n\r\n");
                ns.Write(hb, 0, hb.Length);
                ns.Write(rb, 0, rb.Length);
            }
            catch (Exception e) { Console.WriteLine("[rankserver] " + e.Message); }
        }
    }

    static int IndexOfHeaderEnd(List<byte> b)
    {
        int n = b.Count;
        return n >= 4 && b[n - 4] == '\r' && b[n - 3] == '\n' && b[n - 2] == '\r' && b[n - 1] == '\n' ? n : -1;
    }

    static Dictionary<string, string> Form(string s)
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        foreach (string part in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            d[WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(part.Substring(eq + 1));
        }
        return d;
    }

    static string Reply(int status, string message, object data) { return JsonSerializer.Serialize(new object[] { status, message, data }); }

    static int SecondsLeft(League g) { return Math.Max(0, (int)Math.Ceiling((g.end - DateTime.UtcNow).TotalSeconds)); }

    /// <summary>Answers one request ("METHOD /path" and its query and form fields); null for an unknown path.</summary>
    public static string Handle(string request, Dictionary<string, string> a)
    {
        string uuid = a.GetValueOrDefault("uuid", "");
        switch (request)
        {
            case "POST /devices.json":
                if (uuid == "" || !int.TryParse(a.GetValueOrDefault("level"), out int level)) return Reply(400, "uuid and level required", null);
                // A device still in a running league gets that league again (the game reads this as "no event").
                League g = deviceLeague.TryGetValue(uuid, out int cur) && SecondsLeft(Leagues[cur]) > 0 ? Leagues[cur]
                    : Leagues.Values.FirstOrDefault(x => x.level == level && x.members.Count < LeagueSize && SecondsLeft(x) > 0);
                if (g == null)
                {
                    g = new League { id = nextId++, level = level, end = DateTime.UtcNow.AddSeconds(LeagueSeconds) };
                    Leagues[g.id] = g;
                }
                if (!g.points.ContainsKey(uuid)) { g.members.Add(uuid); g.points[uuid] = 0; }
                deviceLeague[uuid] = g.id;
                return Reply(200, "joined", new object[] { g.id, g.level, g.members.Count, SecondsLeft(g) });
            case "GET /devices/ranking.json":
                if (!int.TryParse(a.GetValueOrDefault("group_id"), out int gid) || !Leagues.TryGetValue(gid, out g)) return Reply(404, "no such group", null);
                object[] top = g.members.OrderByDescending(m => g.points[m]).Take(10)
                    .Select(m => (object)new object[] { g.points[m], m, names.GetValueOrDefault(m, DefaultName) }).ToArray();
                return Reply(200, "ok", new object[] { g.id, g.level, SecondsLeft(g), top });
            case "POST /devices/point.json":
                if (!int.TryParse(a.GetValueOrDefault("point"), out int point) || !int.TryParse(a.GetValueOrDefault("group_id"), out gid)) return Reply(400, "point and group_id required", null);
                if (!Leagues.TryGetValue(gid, out g) || !g.points.ContainsKey(uuid)) return Reply(404, "device not in group", null);
                if (SecondsLeft(g) == 0) return Reply(409, "league is over", null);
                g.points[uuid] = point;
                return Reply(200, "ok", null);
            case "POST /devices/username.json":
                string name = a.GetValueOrDefault("username", "").Trim();
                if (uuid == "" || name == "") return Reply(400, "uuid and username required", null);
                names[uuid] = name;
                return Reply(200, "ok", null);
            case "POST /feedbacks.json":
                if (a.GetValueOrDefault("content", "") == "") return Reply(400, "content required", null);
                Feedbacks.Add(new Dictionary<string, string>(a));
                Console.WriteLine("[rankserver] feedback from " + uuid + ": " + a["content"]);
                return Reply(200, "ok", null);
        }
        return null;
    }
}
