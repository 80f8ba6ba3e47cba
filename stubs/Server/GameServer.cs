// Stands in for the game's server: TCP listener, framing, sessions and heartbeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using game.heartBeat;
using gprotocol;
using ProtoBuf;

namespace GameServerStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1. Each request frame is a CS_PACKET; each answer (or push) is one
    /// CS_CombineMessage holding its packets in order. Frames carry a 4-byte big-endian length.
    /// </summary>
    public partial class GameServer
    {
        private readonly int requestedPort;
        private readonly object sync = new object();
        private readonly List<Session> sessions = new List<Session>();
        private TcpListener listener;
        private volatile bool running;

        public GameServer(int port) : this(port, null) { }

        /// <param name="seed">Seeds the random draws (card packs, box cards, unit types), for tests.</param>
        public GameServer(int port, int? seed)
        {
            requestedPort = port;
            rng = seed.HasValue ? new Random(seed.Value) : new Random();
            ConfigDirectory = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "DataConfig");
        }

        /// <summary>The port listened on (the chosen one when 0 was asked for), after Start.</summary>
        public int Port { get; private set; }

        /// <summary>Seconds between (2,2) heartbeats sent to each client.</summary>
        public double HeartbeatSeconds { get; set; } = 5;

        /// <summary>Receives one line per request handled; null for silence.</summary>
        public Action<string> Log { get; set; }

        /// <summary>Where crazy_info.data (unit types, stats per level) is read from at Start.</summary>
        public string ConfigDirectory { get; set; }

        public void Start()
        {
            LoadConfig();
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            new Thread(AcceptLoop) { IsBackground = true, Name = "server-accept" }.Start();
        }

        public void Stop()
        {
            running = false;
            try { listener?.Stop(); } catch (SocketException) { }
            Session[] open;
            lock (sessions) { open = sessions.ToArray(); sessions.Clear(); }
            foreach (Session s in open) s.Close();
        }

        private void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                client.NoDelay = true;
                Session s = new Session(client);
                lock (sessions) { sessions.Add(s); }
                new Thread(() => ReceiveLoop(s)) { IsBackground = true, Name = "server-recv" }.Start();
                new Thread(() => HeartbeatLoop(s)) { IsBackground = true, Name = "server-beat" }.Start();
            }
        }

        private void ReceiveLoop(Session s)
        {
            try
            {
                CS_PACKET packet;
                while ((packet = Serializer.DeserializeWithLengthPrefix<CS_PACKET>(s.Stream, PrefixStyle.Fixed32BigEndian)) != null)
                {
                    List<CS_PACKET> answer = new List<CS_PACKET>();
                    string note;
                    lock (sync)
                    {
                        try { note = Handle(s, packet, answer); }
                        catch (Exception e) { answer.Clear(); note = "error: " + e.GetType().Name + ": " + e.Message; }
                    }
                    Write(Log, s, packet, answer, note);
                    s.Send(answer);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is ProtoException || e is InvalidOperationException)
            {
            }
            s.Close();
            lock (sessions) { sessions.Remove(s); }
        }

        private void HeartbeatLoop(Session s)
        {
            while (running && !s.Closed)
            {
                Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0.01, HeartbeatSeconds)));
                if (!running || s.Closed) return;
                List<CS_PACKET> beat = new List<CS_PACKET>();
                Add(beat, Modules.Base, HeartBeatDataPool.RES_HEATTBEAT, new cs_empty());
                s.Send(beat);
            }
        }

        private static void Write(Action<string> log, Session s, CS_PACKET p, List<CS_PACKET> answer, string note)
        {
            if (log == null) return;
            string sent = answer.Count == 0 ? "nothing" : string.Join(" ", answer.ConvertAll(a => "(" + a.module + "," + a.cmd + ")"));
            log("[" + (s.AccountId == 0 ? "-" : s.AccountId.ToString()) + "] (" + p.module + "," + p.cmd + ") -> " + sent
                + (string.IsNullOrEmpty(note) ? "" : "  " + note));
        }

        /// <summary>Appends one packet with msg serialized as its body.</summary>
        internal static void Add<T>(List<CS_PACKET> answer, int module, int cmd, T msg)
        {
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, msg);
            answer.Add(new CS_PACKET { module = module, cmd = cmd, body = body.ToArray() });
        }

        internal static T Read<T>(CS_PACKET p)
        {
            return Serializer.Deserialize<T>(new MemoryStream(p.body ?? new byte[0]));
        }

        /// <summary>One client connection.</summary>
        internal sealed class Session
        {
            private readonly TcpClient client;
            public readonly NetworkStream Stream;
            public long AccountId;
            public volatile bool Closed;

            public Session(TcpClient client)
            {
                this.client = client;
                Stream = client.GetStream();
            }

            /// <summary>Sends the packets as one CS_CombineMessage; an empty list sends nothing.</summary>
            public void Send(List<CS_PACKET> packets)
            {
                if (packets.Count == 0 || Closed) return;
                CS_CombineMessage combine = new CS_CombineMessage();
                combine.list.AddRange(packets);
                try
                {
                    lock (Stream) { Serializer.SerializeWithLengthPrefix(Stream, combine, PrefixStyle.Fixed32BigEndian); }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    Close();
                }
            }

            public void Close()
            {
                Closed = true;
                client.Close();
            }
        }
    }
}
