// Starts the stand-ins for the game's outside servers (ranking HTTP on 127.0.0.1:80, NTP on
// 127.0.0.1:123) in this process; the game reaches them by its own names through the hosts
// entries written by .ci/hosts.sh.
using System;
using System.Net.Sockets;

public static class StubServers
{
    /// <summary>True when this process runs that server (false: its port was taken, e.g. by a host already running).</summary>
    public static bool RankingHere, NtpHere;
    static bool started;
    static readonly object gate = new object();

    /// <summary>Idempotent; a server whose port is taken is taken to be running already and skipped.</summary>
    public static void Start()
    {
        lock (gate)
        {
            if (started) return;
            started = true;
            RankingHere = Try("ranking server on :80", () => RankServer.Listen(80));
            NtpHere = Try("NTP server on :123", () => NtpServer.Listen(123));
        }
    }

    static bool Try(string what, Action listen)
    {
        try { listen(); return true; }
        catch (SocketException e) { Console.Error.WriteLine("[servers] " + what + " not started (" + e.SocketErrorCode + "); using the one running"); return false; }
    }
}
