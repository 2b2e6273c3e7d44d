/*
 * Tests the app's network code against local listeners on 127.0.0.1. Responder is a minimal HTTP
 * server that records each request line. OpHandler records the callbacks of the socket client.
 * Pump steps both the engine clock and gametime, because the socket workers and the polled WWW
 * pace themselves by gametime. Each test begins with Engine.Reset. Tests that change http_proxy,
 * PlayerPrefs.path or GPSObj statics put them back in finally, since the collection shares static
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Framework jobs that talk over the network, against responders on 127.0.0.1: the web request queue (F3), the
// socket client with the game-server stand-in (F6), the raw-socket GET (F7), location and geocoding (F8) and the
// polled WWW of gamedata (F15).
[Collection("engine")]
public class FrameworkNetTests
{
    /// <summary>A tiny HTTP responder on a free loopback port: answers each request with reply(request line), or
    /// keeps the connection silent when reply gives null.</summary>
    sealed class Responder : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; it is read back from LocalEndpoint in the
        /// constructor.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly ManualResetEvent stop = new ManualResetEvent(false);
        readonly Func<string, string> reply;
        public readonly List<string> requests = new List<string>();
        public readonly int port;
        public string url { get { return "http://127.0.0.1:" + port + "/"; } }

        public Responder(Func<string, string> reply)
        {
            this.reply = reply;
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Accepts on a background thread and gives each connection its own thread, so a
            // connection held silent does not block later ones. Stopping the listener makes
            // AcceptTcpClient throw, which ends the loop.
            new Thread(() =>
            {
                try { for (;;) { TcpClient c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
                catch (SocketException) { }
                catch (InvalidOperationException) { }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    NetworkStream s = c.GetStream();
                    byte[] buf = new byte[8192];
                    string req = "";
                    // Reads only up to the blank line that ends the head; any request body is left
                    // unread.
                    while (!req.Contains("\r\n\r\n"))
                    {
                        int n = s.Read(buf, 0, buf.Length);
                        // A client that closes before its head is complete is neither recorded nor
                        // answered.
                        if (n == 0) return;
                        req += Encoding.UTF8.GetString(buf, 0, n);
                    }
                    // For "GET /a.php HTTP/1.1" this is the whole line. Through a proxy the target
                    // is the absolute URL, which the F8 proxy test checks.
                    string line = req.Substring(0, req.IndexOf('\n')).TrimEnd('\r');
                    lock (requests) requests.Add(line);
                    string body = reply(line);
                    // A null reply holds the connection open until Dispose sets stop, which gives
                    // the client a stalled request.
                    if (body == null) { stop.WaitOne(); return; }
                    byte[] b = Encoding.UTF8.GetBytes(body);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nServer: Apache/2.4.41 (Ubuntu)\r\n" +
                        "Content-Type: text/html; charset=UTF-8\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                    s.Write(head, 0, head.Length);
                    s.Write(b, 0, b.Length);
                    // Waits up to 5 s for the client to close or send before this side closes. A
                    // timeout throws IOException, which is caught below.
                    s.ReadTimeout = 5000;
                    s.Read(buf, 0, 1);
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// Releases the silent connections, then stops the accept loop.
        /// </summary>
        public void Dispose() { stop.Set(); listener.Stop(); }
    }

    /// <summary>A scene object that runs the coroutines of a plain class.</summary>
    public class CoroutineHost : MonoBehaviour { }

    /// <summary>A handler of one socket op, as a Boo callable.</summary>
    sealed class OpHandler : Boo.Lang.ICallable
    {
        public readonly List<object[]> calls = new List<object[]>();
        public object Call(object[] args)
        {
            // Clones the arguments and cuts the payload to its length in args[4], so a record
            // compares equal to the packet sent (52 bytes in F6).
            object[] copy = (object[])args.Clone();
            copy[6] = ((byte[])args[6]).Take((int)(uint)args[4]).ToArray();
            lock (calls) calls.Add(copy);
            return 0;
        }
    }

    /// <summary>Moves the engine clock and gametime on (the socket workers pace themselves by gametime) until cond holds.</summary>
    static bool Pump(Func<bool> cond, float step = 0.06f)
    {
        // Up to 1000 steps with a 10 ms sleep each: at the default step that is 60 s of engine
        // time and at least 10 s of real time. The last check after the loop catches a condition
        // that became true during the final sleep.
        for (int i = 0; i < 1000; i++)
        {
            Engine.AdvanceTime(step);
            gametime.DoUpdate();
            if (cond()) return true;
            Thread.Sleep(10);
        }
        return cond();
    }

    [Fact]
    public void F3_web_requests_run_one_at_a_time_and_the_next_is_taken_from_the_queue()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => "reply to " + line.Split(' ')[1]))
        {
            WebRequestHandle h = new WebRequestHandle();
            h.Start();
            CoroutineHost host = new GameObject("host").AddComponent<CoroutineHost>();
            // While a.php runs, the second call only queues b.php, and getcanrunwwwlisturl gives
            // nothing.
            host.StartCoroutine(h.runwww(r.url + "a.php"));
            host.StartCoroutine(h.runwww(r.url + "b.php"));
            Assert.Equal(new[] { r.url + "b.php" }, h.wwwurllist);
            Assert.Equal("", h.getcanrunwwwlisturl());

            string got = "";
            // checkwwwfinish gives the reply once and "" after that; only then does the queued URL
            // come off the list.
            Assert.True(Engine.RunUntil(() => (got = h.checkwwwfinish()) != ""));
            Assert.Equal(("reply to /a.php", 0), (got, h.nowwww));
            Assert.Equal("", h.checkwwwfinish());
            Assert.Equal(r.url + "b.php", h.getcanrunwwwlisturl());
            Assert.Empty(h.wwwurllist);
        }
    }

    [Fact]
    public void F3_a_stalled_request_is_flagged_after_its_time_out_and_the_queue_waits()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => null))
        {
            WebRequestHandle h = new WebRequestHandle();
            CoroutineHost host = new GameObject("host").AddComponent<CoroutineHost>();
            host.StartCoroutine(h.runwww(r.url + "getupdatedata.php"));
            host.StartCoroutine(h.runwww(r.url + "next.php"));
            Assert.Equal(0, h.checkrerunwww());
            // 11 s is past the time-out for this php request, so checkrerunwww flags it, while the
            // queued next.php is still held back.
            Engine.AdvanceTime(11);
            Assert.Equal(1, h.checkrerunwww());
            // The status string ends with the stalled URL, which is also kept in runfailurl.
            Assert.Equal("1,0,1,0,1," + r.url + "getupdatedata.php", h.status);
            Assert.Equal(r.url + "getupdatedata.php", h.runfailurl);
            Assert.Equal("", h.getcanrunwwwlisturl());

            WebRequestHandle pic = new WebRequestHandle();
            host.StartCoroutine(pic.runwww(r.url + "map.png"));
            // A picture's request is still not flagged 61 s after it starts.
            Engine.AdvanceTime(61);
            Assert.Equal(0, pic.checkrerunwww());
        }
    }

    [Fact]
    public void F3_a_refused_request_sets_the_error_and_is_flagged_at_once()
    {
        Engine.Reset();
        // Binds a free port and closes it, so the request meets a refused connection.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/x.php";
        l.Stop();
        WebRequestHandle h = new WebRequestHandle();
        new GameObject("host").AddComponent<CoroutineHost>().StartCoroutine(h.runwww(url));
        // errorstr is checked after each checkwwwfinish call; once it is set, the request is
        // flagged at once, with no time-out.
        Assert.True(Engine.RunUntil(() => { h.checkwwwfinish(); return h.errorstr != ""; }));
        Assert.Equal(1, h.checkrerunwww());
        Assert.StartsWith("0,1,", h.status);
    }

    [Fact]
    public void F3_history_is_kept_in_PlayerPrefs_and_a_quit_reply_quits()
    {
        Engine.Reset();
        // A prefs file of this test's own, put back in finally so later tests keep the usual path.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "fw-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        try
        {
            using (Responder r = new Responder(line => "bye: exit game finish"))
            {
                // runurlrecord 1 turns on a history kept in PlayerPrefs under keys that start with
                // urlrecordheadstr.
                WebRequestHandle h = new WebRequestHandle { runurlrecord = 1, urlrecordheadstr = "fw_" };
                new GameObject("host").AddComponent<CoroutineHost>().StartCoroutine(h.runwww(r.url + "q.php"));
                string got = "";
                Assert.True(Engine.RunUntil(() => (got = h.checkwwwfinish()) != ""));
                // A reply containing "exit game finish" sets runquitstr and makes the engine quit.
                Assert.Equal(("bye: exit game finish", "Application.Quit4", true), (got, h.runquitstr, Engine.quit));

                WebRequestHandle later = new WebRequestHandle { runurlrecord = 1, urlrecordheadstr = "fw_" };
                // A new handle with the same prefix must read back the one entry, ending in
                // ",f:0,url:" and the URL.
                later.getallurlrecord();
                Assert.Single(later.urlrecordlist);
                Assert.EndsWith(",f:0,url:" + r.url + "q.php", later.urlrecordlist[0]);
                Assert.EndsWith("," + r.url + "q.php", later.lastrunurlstr);
                later.delallurlrecord();
                Assert.Equal(0, later.geturlrecords());
            }
            // With runurlrecord left off, addurlrecord must write no fw_records key.
            WebRequestHandle off = new WebRequestHandle { urlrecordheadstr = "fw_" };
            off.addurlrecord("x");
            Assert.False(PlayerPrefs.HasKey("fw_records"));
        }
        finally
        {
            File.Delete(PlayerPrefs.path);
            PlayerPrefs.path = "playerprefs.json";
            Engine.Reset();
        }
    }

    [Fact]
    public void F6_socket_client_shakes_hands_keeps_alive_and_its_table_ops_are_acknowledged()
    {
        Engine.Reset();
        GameServer server = new GameServer();
        UnitySocket sock = new UnitySocket { ip = "127.0.0.1", port = server.Start(0) };
        OpHandler acks = new OpHandler(), alive = new OpHandler();
        sock.AddOpFunction(2001, acks);
        sock.AddOpFunction(2, alive);
        // Takes the server's lock because its threads add to received while the test counts.
        Func<int, int> Count = code => { lock (server.received) return server.received.Count(p => p.code == code); };
        try
        {
            // Brings gametime up to date before Start, since the workers pace themselves by it.
            gametime.DoUpdate();
            sock.Start();
            Assert.True(Pump(() => alive.calls.Count == 1, 0.02f));
            // One handshake and one keep-alive (op 2). The first packet's counter must be
            // 20120706.
            Assert.Equal((1, 1, 20120706), (server.handshakes, Count(2), server.received[0].counter));

            sock.JoinMjTable(7, 1, 2, 0, 0, 4, 8, 15, 100, 20, 0, 0, 1);
            Assert.True(Pump(() => acks.calls.Count == 1, 0.02f));
            GameServer.Packet join;
            lock (server.received) join = server.received.Single(p => p.code == 2001);
            // Each of the 13 int arguments takes 4 bytes in order, 52 in all; the eighth, 15, sits
            // at 7 × 4 = 28.
            Assert.Equal((52, 7, 15), (join.data.Length, BitConverter.ToInt32(join.data, 0), BitConverter.ToInt32(join.data, 28)));
            object[] ack = acks.calls[0];
            // The acknowledgement passes the join's counter, op 2001, 0, 1 and the length of 52.
            Assert.Equal(((uint)join.counter, 2001u, 0u, 1u, 52u), ((uint)ack[0], (uint)ack[1], (uint)ack[2], (uint)ack[3], (uint)ack[4]));
            Assert.Equal(join.data, (byte[])ack[6]);

            sock.SendMjNextStep(3);
            sock.LeaveMjTable();
            // Leaving sends op 2002; keep-alives go on meanwhile, and SendMjNextStep(3) goes out
            // as op 4001 carrying 3.
            Assert.True(Pump(() => Count(2002) == 1 && Count(2) >= 2));
            lock (server.received) Assert.Equal(3, BitConverter.ToInt32(server.received.Single(p => p.code == 4001).data, 0));
        }
        finally
        {
            server.Stop();
        }
        // Once the server has stopped, the client must come to runstep -1.
        Assert.True(Pump(() => sock.runstep == -1));
    }

    [Fact]
    public void F6_a_send_that_fails_on_a_dropped_connection_does_not_block_the_next_send()
    {
        Engine.Reset();
        GameServer server = new GameServer();
        UnitySocket sock = new UnitySocket { ip = "127.0.0.1", port = server.Start(0) };
        OpHandler alive = new OpHandler();
        sock.AddOpFunction(2, alive);
        gametime.DoUpdate();
        sock.Start();
        Assert.True(Pump(() => alive.calls.Count == 1, 0.02f));
        server.Stop();
        // Sends are repeated every 20 ms until one fails with IOException on the dropped
        // connection.
        Assert.Throws<IOException>(() => { for (int i = 0; i < 100; i++) { sock.LeaveMjTable(); Thread.Sleep(20); } });
        // Runs the next send on another task and gives it 2 s, so a send that hangs fails the test
        // instead of blocking it.
        Task next = Task.Run(() => Assert.Throws<IOException>(() => sock.LeaveMjTable()));
        Assert.True(next.Wait(2000));
        sock.Stop();
    }

    [Fact]
    public void F6_a_connect_reply_in_two_pieces_completes_the_handshake_and_keeps_the_packets_framed()
    {
        Engine.Reset();
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnitySocket sock = new UnitySocket { ip = "127.0.0.1", port = ((IPEndPoint)l.LocalEndpoint).Port };
        OpHandler alive = new OpHandler();
        sock.AddOpFunction(2, alive);
        gametime.DoUpdate();
        sock.Start();
        using (TcpClient c = l.AcceptTcpClient())
        {
            NetworkStream s = c.GetStream();
            byte[] b = new byte[24];
            // The client's 24-byte connect packet is read whole before any reply is sent.
            for (int got = 0; got < 24; ) got += s.Read(b, got, 24 - got);
            // Sends only the first byte of the three-byte reply; the client must keep it
            // (recvoffset 1) and wait for the rest.
            s.Write(new byte[] { 1 }, 0, 1);
            Assert.True(Pump(() => sock.recvoffset == 1 || sock.jsconnectok == 1, 0.02f));
            s.Write(new byte[] { 0, 0 }, 0, 2);
            Assert.True(Pump(() => sock.sendop2text != "", 0.02f));
            Assert.StartsWith("3 sendop2:", sock.sendop2text);
            for (int got = 0; got < 24; ) got += s.Read(b, got, 24 - got);
            // Two passes of the scrambler over the client's own packet make it a packet to send
            // back; the client must take it as op 2.
            sock.DataDeCode(b, 4, 20);
            sock.DataDeCode(b, 24);
            s.Write(b, 0, 24);
            Assert.True(Pump(() => alive.calls.Count == 1, 0.02f));
            Assert.Equal(2u, (uint)alive.calls[0][1]);
        }
        l.Stop();
        Assert.True(Pump(() => sock.runstep == -1));
    }

    [Fact]
    public void F6_packet_scrambling_reverses_and_inverts_and_undoes_itself()
    {
        UnitySocket s = new UnitySocket();
        byte[] three = { 1, 2, 3 };
        s.DataDeCode(three, 3);
        // The bytes are reversed and each is inverted: {3,2,1} becomes {0xFC, 2, 0xFE}, so the
        // middle byte of an odd length stays as it is.
        Assert.Equal(new byte[] { 0xFC, 2, 0xFE }, three);
        byte[] four = { 1, 2, 3, 4 };
        s.DataDeCode(four, 4);
        Assert.Equal(new byte[] { 0xFB, 0xFC, 0xFD, 0xFE }, four);
        // Scrambling twice gives back the original bytes.
        s.DataDeCode(four, 4);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, four);

        byte[] b = new byte[8];
        s.WriteInt(b, 0, -2);
        // Little-endian: {1,0,0,0,1,0,0,0} reads as 2^32 + 1 = 4294967297.
        Assert.Equal((-2, 4294967297L), (s.ReadInt(b, 0), s.ReadLong(new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, 0)));
        // 00 00 80 3F is 1.0f little-endian; the trailing byte, too short for a float, is dropped.
        Assert.Equal(new[] { 1f }, s.byteArrayToFloatArray(new byte[] { 0, 0, 0x80, 0x3F, 9 }));
        UnitySocketHttp h = new UnitySocketHttp();
        Assert.Equal(new[] { 1f }, h.byteArrayToFloatArray(new byte[] { 0, 0, 0x80, 0x3F, 9 }));
        // The low word 0x80000001 is read without sign extension, so the high 1 gives 0x180000001.
        Assert.Equal(0x180000001L, h.ReadLong(new byte[] { 1, 0, 0, 0x80, 1, 0, 0, 0 }, 0));
    }

    [Fact]
    public void F7_raw_socket_GET_asks_for_its_path_and_keeps_the_whole_reply()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => "result=ok;2024-01-05 09:00"))
        {
            UnitySocketHttp http = new UnitySocketHttp { ip = "http://127.0.0.1", port = r.port };
            http.httpsendstr = "getinfo.php?id=5";
            http.Start();
            // Each F7 test takes runstep 0 together with httprecvlen 6 as a finished request.
            Assert.True(Pump(() => http.runstep == 0 && http.httprecvlen == 6));
            Assert.Equal("GET /getinfo.php?id=5 HTTP/1.1", r.requests.Single());
            // httpretstr keeps the whole reply, head included.
            Assert.StartsWith("HTTP/1.1 200 OK", http.httpretstr);
            Assert.EndsWith("\r\n\r\nresult=ok;2024-01-05 09:00", http.httpretstr);
        }
    }

    [Fact]
    public void F7_a_reply_longer_than_the_first_buffer_is_kept_whole()
    {
        Engine.Reset();
        // A 12,010-byte body, which must come back whole after the head.
        string body = "result=ok;" + new string('x', 12000);
        using (Responder r = new Responder(line => body))
        {
            UnitySocketHttp http = new UnitySocketHttp { ip = "127.0.0.1", port = r.port };
            gametime.DoUpdate();
            http.Start();
            Assert.True(Pump(() => http.runstep == 0 && http.httprecvlen == 6, 0.02f));
            Assert.EndsWith("\r\n\r\n" + body, http.httpretstr);
        }
    }

    [Fact]
    public void F7_a_reply_without_result_or_a_closed_port_fails_with_its_code_and_a_retry_works()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => line.Contains("again") ? "result=ok" : "no such thing"))
        {
            UnitySocketHttp http = new UnitySocketHttp { ip = "127.0.0.1", port = r.port };
            http.Start();
            Assert.True(Pump(() => http.httprecvlen == 6));
            // A reply without "result" ends at runstep 9999994 with an empty httpretstr; Start can
            // then be called again.
            Assert.Equal((9999994, ""), (http.runstep, http.httpretstr));
            http.httpsendstr = "again";
            http.Start();
            Assert.True(Pump(() => http.runstep == 0 && http.httprecvlen == 6));
            Assert.EndsWith("result=ok", http.httpretstr);
        }
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnitySocketHttp refused = new UnitySocketHttp { ip = "127.0.0.1", port = ((IPEndPoint)l.LocalEndpoint).Port };
        l.Stop();
        refused.Start();
        Assert.True(Pump(() => refused.httprecvlen == 6));
        // A refused connection ends at runstep 9999996.
        Assert.Equal(9999996, refused.runstep);
    }

    /// <summary>Reads a request head off a raw connection, up to its blank line.</summary>
    static string ReadHead(NetworkStream s)
    {
        string head = "";
        byte[] b = new byte[1];
        while (!head.EndsWith("\r\n\r\n") && s.Read(b, 0, 1) == 1) head += (char)b[0];
        return head;
    }

    [Fact]
    public void F7_the_GET_names_its_host_and_binary_writes_follow_it_on_its_connection()
    {
        Engine.Reset();
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnitySocketHttp http = new UnitySocketHttp { ip = "http://localhost", port = ((IPEndPoint)l.LocalEndpoint).Port, httpsendstr = "x.php" };
        http.Start();
        using (TcpClient c = l.AcceptTcpClient())
        {
            NetworkStream s = c.GetStream();
            // The scheme is stripped from ip to make the Host header.
            Assert.Contains("\nHost: localhost\r\n", ReadHead(s));
            // writeBSocket writes raw bytes on the connection the GET opened.
            http.writeBSocket(new byte[] { 1, 2, 3 }, 3);
            byte[] b = new byte[3];
            for (int got = 0; got < 3; ) got += s.Read(b, got, 3 - got);
            Assert.Equal(new byte[] { 1, 2, 3 }, b);
        }
        http.Stop();
        l.Stop();
    }

    [Fact]
    public void F7_a_reply_whose_length_line_arrives_in_two_pieces_is_read_whole()
    {
        Engine.Reset();
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnitySocketHttp http = new UnitySocketHttp { ip = "127.0.0.1", port = ((IPEndPoint)l.LocalEndpoint).Port };
        gametime.DoUpdate();
        http.Start();
        using (TcpClient c = l.AcceptTcpClient())
        {
            NetworkStream s = c.GetStream();
            ReadHead(s);
            // The head stops inside the Content-Length line; 9 is the length of "result=ok".
            byte[] first = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nServer: Apache/2.4.41 (Ubuntu)\r\nContent-Type: text/html; charset=UTF-8\r\nContent-Length: 9");
            s.Write(first, 0, first.Length);
            Assert.True(Pump(() => http.recvoffset > 0, 0.02f));
            byte[] rest = Encoding.ASCII.GetBytes("\r\nConnection: close\r\n\r\nresult=ok");
            s.Write(rest, 0, rest.Length);
            Assert.True(Pump(() => http.runstep == 0 && http.httprecvlen == 6, 0.02f));
            Assert.EndsWith("\r\n\r\nresult=ok", http.httpretstr);
        }
        l.Stop();
    }

    [Fact]
    public void F8_location_service_steps_to_a_fix_from_the_device_values()
    {
        Engine.Reset();
        Device.locationEnabled = true;
        Device.latitude = 25.04f;
        Device.longitude = 121.51f;
        GPSObj gps = new GPSObj();
        gps.Start();
        // At most 10 frames for the service to reach step 4; one more workupdate fills statusmsg.
        for (int i = 0; i < 10 && gps.InitStep != 4; i++)
        {
            gps.workupdate();
            Engine.Frame();
        }
        gps.workupdate();
        Assert.Equal((4, "GPS Location: 25.04 121.51"), (gps.InitStep, gps.statusmsg));
        gps.Stop();

        Device.locationEnabled = false;
        gps.Start();
        // With location off, two updates give step 1001 and the status text as the code spells it.
        gps.workupdate();
        gps.workupdate();
        Assert.Equal((1001, "GPS Disible"), (gps.InitStep, gps.statusmsg));
        gps.Stop();
        Device.locationEnabled = true;

        gps.Start();
        gametime.DoUpdate();
        gps.workupdate();
        gps.workupdate();
        // With no frame run between updates and no fix, 21 s later the service gives up at step
        // 1000.
        Engine.AdvanceTime(21);
        gametime.DoUpdate();
        gps.workupdate();
        Assert.Equal(1000, gps.InitStep);
        gps.Stop();
    }

    [Fact]
    public void F8_lat_lon_offsets_map_to_screen_pixels_north_up_east_right()
    {
        // At a width of 640 the centre is (320, 320). A latitude offset of 0.00506 moves up 166.4
        // px to y 153.6; a longitude offset of 0.0036967 moves right 110.08 px to x 430.08.
        gamedata.standardResolutionX = 640;
        Vector2 north = GPSObj.LatLonToPixelXY(new Vector2(0.00506f, 0));
        Vector2 east = GPSObj.LatLonToPixelXY(new Vector2(0, 0.0036967f));
        Assert.Equal((320f, 153.6f), ((float)Math.Round(north.x, 2), (float)Math.Round(north.y, 2)));
        Assert.Equal((430.08f, 320f), ((float)Math.Round(east.x, 2), (float)Math.Round(east.y, 2)));
    }

    /// <summary>
    /// One geocode result at 25.0401, 121.5121, in the JSON layout that googletool parses.
    /// </summary>
    const string Geocode = "{\n \"results\" : [ {\n \"formatted_address\" : \"100台灣台北市中正區重慶南路一段122號\",\n" +
        " \"geometry\" : {\n \"location\" : {\n \"lat\" : 25.0401,\n \"lng\" : 121.5121\n },\n \"location_type\" : \"ROOFTOP\" } } ],\n \"status\" : \"OK\"\n}";

    [Fact]
    public void F8_geocode_replies_give_the_place_and_the_address_and_failure_codes()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => line.Contains("slow") ? null : line.Contains("zero") ? "{ \"results\" : [], \"status\" : \"ZERO_RESULTS\" }" :
            line.Contains("comma") ? Geocode.Replace("100台灣台北市中正區重慶南路一段122號", "122 Chongqing S. Rd., Taipei, Taiwan") : Geocode))
        {
            WWW ok = new WWW(r.url + "geocode");
            WWW zero = new WWW(r.url + "zero");
            WWW comma = new WWW(r.url + "comma");
            // A WWW not yet answered gives (-2, -1); ZERO_RESULTS gives (-3, -1) and an empty
            // address.
            Assert.Equal(new Vector2(-2, -1), GPSObj.googletool.GetLatLonFromAddress(new WWW(r.url + "slow")));
            Assert.True(Engine.RunUntil(() => ok.isDone && zero.isDone && comma.isDone));
            Assert.Equal(new Vector2(25.0401f, 121.5121f), GPSObj.googletool.GetLatLonFromAddress(ok));
            Assert.Equal("100台灣台北市中正區重慶南路一段122號", GPSObj.googletool.GetAddressFromlatlon(ok));
            // An address containing commas must come back whole.
            Assert.Equal("122 Chongqing S. Rd., Taipei, Taiwan", GPSObj.googletool.GetAddressFromlatlon(comma));
            Assert.Equal(new Vector2(-3, -1), GPSObj.googletool.GetLatLonFromAddress(zero));
            Assert.Equal("", GPSObj.googletool.GetAddressFromlatlon(zero));
        }
    }

    [Fact]
    public void F8_map_requests_go_to_the_fixed_host_through_http_proxy()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => Geocode))
        {
            // The WWW stub reads http_proxy at each request, so the app's fixed map host is served
            // by the responder, which sees the absolute URL.
            Environment.SetEnvironmentVariable("http_proxy", r.url);
            try
            {
                GPSObj.needaddresslatlon = new Vector2(25.04f, 121.51f);
                GPSObj.needaddresslatlonaddress = "";
                GPSObj.needlatlonaddress = "台北市重慶南路一段122號";
                // The asserts follow this one call directly, so it must ask and wait for both
                // lookups, address to position and position to address.
                GPSObj.GPSObjUpdate();
                Assert.Equal("100台灣台北市中正區重慶南路一段122號", GPSObj.needaddresslatlonaddress);
                Assert.Equal(new Vector2(25.0401f, 121.5121f), GPSObj.needlatlon);
                string[] asked = r.requests.Select(WebUtility.UrlDecode).ToArray();
                Assert.Equal("GET http://maps.google.com/maps/api/geocode/json?sensor=true&address=台北市重慶南路一段122號 HTTP/1.1", asked[0]);
                Assert.StartsWith("GET http://maps.google.com/maps/api/geocode/json?latlng=25.04,121.51&", asked[1]);
                // With both results in place, a second update sends no further request.
                GPSObj.GPSObjUpdate();
                Assert.Equal(2, r.requests.Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", null);
                GPSObj.needlatlonaddress = "";
                GPSObj.needaddresslatlon = Vector2.zero;
            }
        }
    }

    [Fact]
    public void F8_a_geocode_that_times_out_leaves_the_next_call_free_to_ask_again()
    {
        Engine.Reset();
        int asked = 0;
        using (Responder r = new Responder(line => Interlocked.Increment(ref asked) == 1 ? null : Geocode))
        {
            Environment.SetEnvironmentVariable("http_proxy", r.url);
            try
            {
                GPSObj.needlatlonaddress = "台北市重慶南路一段122號";
                GPSObj.GPSObjUpdate();
                // The first request is held silent; the call must give up and leave needlatlon at
                // zero.
                Assert.Equal(Vector2.zero, GPSObj.needlatlon);
                // The next call must ask again and get the position.
                GPSObj.GPSObjUpdate();
                Assert.Equal(new Vector2(25.0401f, 121.5121f), GPSObj.needlatlon);
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", null);
                GPSObj.needlatlonaddress = "";
            }
        }
    }

    [Fact]
    public void F15_polled_WWW_steps_to_4_with_the_reply_and_drives_the_game_clock()
    {
        Engine.Reset();
        using (Responder r = new Responder(line => "polled " + line.Split(' ')[1]))
        {
            gamedata.wwwurl = r.url + "p.php";
            gamedata.wwwstep = 1;
            float before = gametime.nowgametime;
            // wwwstep 1 starts the request, and each DoUpdate steps it until 4 holds the reply.
            Assert.True(Pump(() => { gamedata.DoUpdate(); return gamedata.wwwstep == 4; }));
            Assert.Equal("polled /p.php", gamedata.wwwret);
            Assert.True(gametime.nowgametime > before);
            // Puts gamedata's statics back so later tests do not poll.
            gamedata.wwwstep = 0;
            gamedata.wwwurl = "";
        }
    }
}
