// Stand-in for the NTP time servers in GetTimeNTP's list: a UDP server on 127.0.0.1:123 answering
// each request with the real current time as a 48-byte NTP (server mode) reply.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class NtpServer
{
    static readonly DateTime Era = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public static int Lose;                                           // a test loses that many replies, as UDP may

    /// <summary>Listens on 127.0.0.1:port in the background; throws SocketException if the port is taken.</summary>
    public static void Listen(int port)
    {
        UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        new Thread(() =>
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] req;
                try { req = u.Receive(ref from); } catch (SocketException) { continue; }
                if (req.Length < 48) continue;
                if (Lose > 0) { Lose--; continue; }
                byte[] r = Reply(req, DateTime.UtcNow);
                u.Send(r, r.Length, from);
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>The reply to a request received at time now (UTC).</summary>
    public static byte[] Reply(byte[] req, DateTime now)
    {
        byte[] r = new byte[48];
        r[0] = (byte)((req[0] & 0x38) | 4);           // leap 0, the client's version, mode 4 (server)
        r[1] = 1;                                       // stratum 1: own reference clock
        r[2] = req[2];
        r[3] = 0xEC;                                    // precision 2^-20 s
        r[12] = (byte)'L'; r[13] = (byte)'O'; r[14] = (byte)'C'; r[15] = (byte)'L';
        Stamp(r, 16, now);                              // reference
        Array.Copy(req, 40, r, 24, 8);                  // originate = the client's transmit
        Stamp(r, 32, now);                              // receive
        Stamp(r, 40, now);                              // transmit: what GetTimeNTP reads
        return r;
    }

    static void Stamp(byte[] b, int at, DateTime t)
    {
        double s = (t - Era).TotalSeconds;
        uint sec = (uint)Math.Floor(s);
        uint frac = (uint)((s - Math.Floor(s)) * 4294967296.0);
        for (int i = 0; i < 4; i++) { b[at + i] = (byte)(sec >> (24 - 8 * i)); b[at + 4 + i] = (byte)(frac >> (24 - 8 * i)); }
    }
}
