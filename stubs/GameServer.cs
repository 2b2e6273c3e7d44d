// A plain stand-in of the game server that UnitySocket (src/UnitySocket.cs) connects to; the real server is
// not part of the project. On 127.0.0.1 only: it answers the handshake ("jsconnect2" line, 12 scrambled bytes) with
// the 3-byte connect reply, reads the 24-byte packets, answers each keep-alive (function code 2) and acknowledges
// every other op by sending its header back with op1 = 1 and the payload echoed. Scrambling as the client does it:
// client to server bytes 4-23 of the header and the payload; server to client all 24 header bytes and the payload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
    /// <summary>One packet as the server read it: header fields and the unscrambled payload.</summary>
    public class Packet
    {
        public int counter, code, op0, op1;
        public byte[] data;
    }

    /// <summary>Every packet read so far, in order (lock it to read).</summary>
    public readonly List<Packet> received = new List<Packet>();
    /// <summary>How many clients finished the handshake.</summary>
    public int handshakes;

    TcpListener listener;
    readonly List<TcpClient> clients = new List<TcpClient>();

    /// <summary>Listens on 127.0.0.1 at port (0 picks a free one) and returns the bound port.</summary>
    public int Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>Stops listening and shuts the sending side of every connection, which the client sees as the peer
    /// going away; each connection closes once the client has closed its end.</summary>
    public void Stop()
    {
        listener.Stop();
        lock (clients)
        {
            foreach (TcpClient c in clients)
            {
                try { c.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
            }
            clients.Clear();
        }
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                lock (clients) clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (InvalidOperationException) { }
    }

    void Serve(TcpClient c)
    {
        try
        {
            NetworkStream s = c.GetStream();
            byte[] hello = Read(s, 12);
            byte[] block = Read(s, 12);
            Scramble(block, 0, 12);
            if (Encoding.UTF8.GetString(hello) != "jsconnect2\r\n" || BitConverter.ToInt32(block, 8) != 123) { c.Close(); return; }
            Interlocked.Increment(ref handshakes);
            s.Write(new byte[] { 1, 0, 0 }, 0, 3);
            while (true)
            {
                byte[] head = Read(s, 24);
                Scramble(head, 4, 20);
                Packet p = new Packet
                {
                    counter = BitConverter.ToInt32(head, 0), code = BitConverter.ToInt32(head, 4),
                    op0 = BitConverter.ToInt32(head, 8), op1 = BitConverter.ToInt32(head, 12),
                };
                p.data = Read(s, BitConverter.ToInt32(head, 16));
                Scramble(p.data, 0, p.data.Length);
                lock (received) received.Add(p);
                Send(s, p.counter, p.code, p.op0, p.code == 2 ? 0 : 1, p.code == 2 ? new byte[0] : p.data);
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
        finally { c.Close(); }
    }

    static void Send(NetworkStream s, int counter, int code, int op0, int op1, byte[] data)
    {
        byte[] b = new byte[24 + data.Length];
        int[] head = { counter, code, op0, op1, data.Length, data.Length };
        for (int i = 0; i < 6; i++) BitConverter.GetBytes(head[i]).CopyTo(b, i * 4);
        data.CopyTo(b, 24);
        Scramble(b, 0, 24);
        Scramble(b, 24, data.Length);
        s.Write(b, 0, b.Length);
    }

    static byte[] Read(NetworkStream s, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0, r; got < n; got += r)
            if ((r = s.Read(b, got, n - got)) == 0) throw new IOException("closed");
        return b;
    }

    /// <summary>The client's DataDeCode: reverses the range and inverts each swapped byte (255 - b).</summary>
    static void Scramble(byte[] d, int off, int n)
    {
        for (int i = 0; i < n / 2; i++)
        {
            byte t = d[off + n - 1 - i];
            d[off + n - 1 - i] = (byte)(255 - d[off + i]);
            d[off + i] = (byte)(255 - t);
        }
    }
}
