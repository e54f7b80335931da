// Stand-in for the game's server: one TCP port on 127.0.0.1 speaking the client's framing, plus app_config.json and the hot update over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CyveNex;
using MainLogic;

namespace GameServer
{
    /// <summary>One client connection; the account is set by login.</summary>
    public class Session
    {
        public Socket Socket;
        public Account Account;
        public string Who => Account != null ? Account.Id.ToString() : "conn";
    }

    /// <summary>
    /// The server. Every request, timer step and send runs under one lock, so the state needs no other guarding.
    /// Frames are [u16 N][_PACK_HEAD: operateCode, wUId, roomID][body], N = 12 + body length, little-endian;
    /// bodies are the game's own message classes (Dump/Load).
    /// </summary>
    public partial class Server
    {
        readonly object gate = new object();
        readonly double speed;
        readonly Random rng = new Random();
        readonly Configs cfg;
        readonly List<Session> sessions = new List<Session>();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        TcpListener listener, httpListener;

        public int Port { get; private set; }
        public int HttpPort { get; private set; }

        /// <param name="port">game port on 127.0.0.1 (0 picks a free one)</param>
        /// <param name="speed">divides every stage duration</param>
        /// <param name="httpPort">app_config.json port; -1 means the game port + 1 (0 picks a free one)</param>
        public Server(int port, double speed = 1, int httpPort = -1)
        {
            Port = port;
            this.speed = speed > 0 ? speed : 1;
            HttpPort = httpPort >= 0 ? httpPort : (port == 0 ? 0 : port + 1);
            cfg = Configs.Load();
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            httpListener = new TcpListener(IPAddress.Loopback, HttpPort);
            httpListener.Start();
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
            Log($"server on 127.0.0.1:{Port}, http on 127.0.0.1:{HttpPort}, speed {speed}");
            _ = AcceptLoop();
            _ = HttpLoop();
            _ = HeartbeatLoop();
        }

        public void Stop()
        {
            stop.Cancel();
            listener?.Stop();
            httpListener?.Stop();
            lock (gate)
            {
                foreach (var r in rooms.ToArray()) EndRoom(r);
                foreach (var s in sessions.ToArray()) s.Socket.Close();
                sessions.Clear();
            }
            Log("server stopped");
        }

        static void Log(string line) => Console.WriteLine(line);

        /// <summary>Waits a stage's length (eTimer_ExpTime milliseconds) divided by the speed.</summary>
        Task Stage(int ms) => Task.Delay(TimeSpan.FromMilliseconds(ms / speed), stop.Token);

        int Seconds(int ms) => Math.Max(1, (int)(ms / 1000.0 / speed));

        async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                Socket sock;
                try { sock = await listener.AcceptSocketAsync(stop.Token); }
                catch { return; }
                sock.NoDelay = true;
                var s = new Session { Socket = sock };
                lock (gate) sessions.Add(s);
                Log($"conn <- connected {sock.RemoteEndPoint}");
                _ = ReadLoop(s);
            }
        }

        async Task ReadLoop(Session s)
        {
            var stream = new NetworkStream(s.Socket, false);
            var len = new byte[2];
            try
            {
                while (true)
                {
                    await stream.ReadExactlyAsync(len, stop.Token);
                    int n = BitConverter.ToUInt16(len, 0);
                    var frame = new byte[n];
                    await stream.ReadExactlyAsync(frame, stop.Token);
                    if (n < 12) continue;
                    uint code = BitConverter.ToUInt32(frame, 0);
                    var body = new byte[Math.Max(n - 12, 0)];
                    Array.Copy(frame, 12, body, 0, body.Length);
                    lock (gate)
                    {
                        try { Handle(s, (EPROTOCOL)(int)code, body); }
                        catch (Exception e) { Log($"{s.Who} !! {(EPROTOCOL)(int)code}: {e.GetType().Name} {e.Message}"); }
                    }
                }
            }
            catch { }
            lock (gate)
            {
                sessions.Remove(s);
                Log($"{s.Who} <- disconnected");
                if (s.Account != null && s.Account.Session == s)
                {
                    LeaveMatch(s.Account);
                    s.Account.Session = null;
                }
            }
            s.Socket.Close();
        }

        /// <summary>Decodes a request body with the game's message class.</summary>
        static T Read<T>(byte[] body) where T : IProtoObject, new()
        {
            var b = new BufferData { buff = body, uSize = (ushort)body.Length };
            var m = new T();
            m.Load(b);
            return m;
        }

        /// <summary>Sends one message (null body for empty messages) and logs it.</summary>
        void Send(Account a, EPROTOCOL code, IProtoObject msg = null)
        {
            if (a?.Session == null) return;
            Send(a.Session, code, msg, (uint)(a.Room?.Id ?? 0));
        }

        void Send(Session s, EPROTOCOL code, IProtoObject msg = null, uint room = 0)
        {
            var b = new BufferData();
            msg?.Dump(b);
            int bodyLen = b.buff == null ? 0 : b.uSize;
            var frame = new byte[2 + 12 + bodyLen];
            BitConverter.GetBytes((ushort)(12 + bodyLen)).CopyTo(frame, 0);
            BitConverter.GetBytes((uint)code).CopyTo(frame, 2);
            BitConverter.GetBytes((uint)(s.Account?.Id ?? 0)).CopyTo(frame, 6);
            BitConverter.GetBytes(room).CopyTo(frame, 10);
            if (bodyLen > 0) Array.Copy(b.buff, 0, frame, 14, bodyLen);
            Log($"{s.Who} -> {code} {Short(msg)}");
            try { s.Socket.Send(frame); } catch (Exception e) { Log($"{s.Who} !! send failed: {e.Message}"); }
        }

        static string Short(object msg)
        {
            if (msg == null) return "";
            string t = msg.ToString();
            return t.Length > 160 ? t.Substring(0, 160) + "..." : t;
        }

        /// <summary>Keeps the link busy: the client echoes LC_HEARTBEAT_CHECK_P with CL_HEARTBEAT_CHECK_P.</summary>
        async Task HeartbeatLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                try { await Task.Delay(15000, stop.Token); } catch { return; }
                lock (gate)
                    foreach (var s in sessions)
                        if (s.Account != null) Send(s, EPROTOCOL.LC_HEARTBEAT_CHECK_P);
            }
        }

        /// <summary>
        /// Answers app_config.json (at any path ending in that name) with this server's address, and the hot update:
        /// files.txt lists the config tables and each is served by its name; 404 otherwise.
        /// </summary>
        async Task HttpLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient c;
                try { c = await httpListener.AcceptTcpClientAsync(stop.Token); }
                catch { return; }
                _ = Task.Run(() => ServeHttp(c));
            }
        }

        void ServeHttp(TcpClient c)
        {
            using (c)
            {
                try
                {
                    var stream = c.GetStream();
                    var head = new StringBuilder();
                    var buf = new byte[1024];
                    while (!head.ToString().Contains("\r\n\r\n"))
                    {
                        int n = stream.Read(buf, 0, buf.Length);
                        if (n <= 0) break;
                        head.Append(Encoding.ASCII.GetString(buf, 0, n));
                    }
                    string[] first = head.ToString().Split("\r\n")[0].Split(' ');
                    string path = first.Length > 1 ? first[1].Split('?')[0] : "";
                    string name = path.Substring(path.LastIndexOf('/') + 1);
                    string file = Path.Combine(Configs.Dir, name);
                    bool ok = path.EndsWith("app_config.json") || name == "files.txt" || (name.Length > 0 && File.Exists(file));
                    byte[] bytes = path.EndsWith("app_config.json") ? Encoding.UTF8.GetBytes("{\"sL\":[{\"a\":\"127.0.0.1\",\"p\":" + Port + "}]}")
                        : name == "files.txt" ? Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFiles(Configs.Dir).Select(Path.GetFileName).OrderBy(x => x)))
                        : ok ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
                    string status = ok ? "200 OK" : "404 Not Found";
                    string type = path.EndsWith(".json") ? "application/json" : "text/plain";
                    byte[] hdr = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
                    stream.Write(hdr, 0, hdr.Length);
                    stream.Write(bytes, 0, bytes.Length);
                    Log($"http <- GET {path} -> {status}");
                }
                catch (Exception e) { Log("http !! " + e.Message); }
            }
        }

        /// <summary>Decodes a request body with the game's message class and logs it.</summary>
        T Req<T>(Session s, EPROTOCOL code, byte[] body) where T : IProtoObject, new()
        {
            var m = Read<T>(body);
            Log($"{s.Who} <- {code} {Short(m)}");
            return m;
        }

        void Handle(Session s, EPROTOCOL code, byte[] body)
        {
            if (code == EPROTOCOL.CL_LOGIN_REQ_P) { Login(s, Req<USER_LOGIN_DATA>(s, code, body)); return; }
            Account a = s.Account;
            if (a == null) { Log($"{s.Who} <- {code} (not logged in, ignored)"); return; }
            if (body.Length == 0) Log($"{a.Id} <- {code}");
            switch (code)
            {
                case EPROTOCOL.CL_HEARTBEAT_CHECK_P: break;
                case EPROTOCOL.CL_CLIENT_CHECK_REQ_P: Send(a, EPROTOCOL.LC_CLIENT_CHECK_ACK_P); break;
                case EPROTOCOL.CL_USER_GET_SIGNIN_DATA_REQ_P: SendSigninData(a); break;
                case EPROTOCOL.CM_USER_SIGNIN_REQ_P: Signin(a, Req<USER_SIGNIN_REQ>(s, code, body)); break;
                case EPROTOCOL.CL_USER_STATISTICS_DATA_REQ_P: Statistics(a); break;
                case EPROTOCOL.CL_USER_HERO_UNLOCK_DATA_REQ_P: UnlockData(a); break;
                case EPROTOCOL.CM_USER_BUY_HERO_REQ_P: BuyHero(a, Req<User_Buy_Hero_Req>(s, code, body)); break;
                case EPROTOCOL.CM_USER_GAIN_HERO_VIEW_ADS_REQ_P: HeroByAds(a, Req<User_Gain_Hero_View_Ads>(s, code, body)); break;
                case EPROTOCOL.CM_USER_DEFAULT_HERO_SET_P: DefaultHero(a, Req<User_Default_Hero_Set>(s, code, body)); break;
                case EPROTOCOL.CM_USER_NICKNAME_UPDATE_P: Nickname(a, Req<User_NickName_Update>(s, code, body)); break;
                case EPROTOCOL.CM_USER_ICON_UPDATE_P: Icon(a, Req<User_Icon_Update>(s, code, body)); break;
                case EPROTOCOL.CM_USER_OPEN_BOX_REQ_P: OpenBox(a); break;
                case EPROTOCOL.CM_USER_GET_BOX_ADS_AWARD_P: BoxAdsAward(a); break;
                case EPROTOCOL.CL_NEWBIE_TASK_FINISH_P: a.PractiseDone = true; Send(a, EPROTOCOL.MC_NEWBIE_TASK_FINISH_P); break;
                case EPROTOCOL.CG_MATCH_ENROLL_REQ_P: Enroll(a, false); break;
                case EPROTOCOL.CG_USER_ENTER_PRACTISE_REQ_P: Enroll(a, true); break;
                case EPROTOCOL.CG_MATCH_CANCEL_ENROLL_REQ_P: CancelEnroll(a); break;
                case EPROTOCOL.CG_MATCH_LEAVE_ROOM_REQ_P: LeaveRoom(a); break;
                case EPROTOCOL.CG_MOVE_REQ: MoveReq(a, Req<MOVE_REQ>(s, code, body)); break;
                case EPROTOCOL.CG_SKILL_TARGET_POS_REQ: TargetReq(a, Req<SKILL_TARGET_POS>(s, code, body)); break;
                case EPROTOCOL.CG_HERO_ROUND_RANK_DATA_REQ: RoundRank(a); break;
                case EPROTOCOL.CG_HERO_AWARD_DATA_REQ: AwardReq(a); break;
                case EPROTOCOL.CG_USER_VIEWADS_REQ: if (a.Room != null) a.Room.AdsStarted = true; break;
                case EPROTOCOL.CG_USER_VIEWADS_FINISH_REQ: AdsFinished(a); break;
                default: Log($"{a.Id} <- {code} (no handler)"); break;
            }
        }
    }
}
