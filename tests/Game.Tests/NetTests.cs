/*
 * Runs NET directly against a TcpListener the test owns, ticking NETManager by hand. One
 * connection is walked through a refused connect, a second connect, two received frames and a
 * close by the peer. The callbacks write into local lists and flags, which the test polls between
 * ticks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CyveNex;
using StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The connection's own rules, ticked as MLFrameworkComponent ticks NETManager, against a socket of the test.</summary>
    public class NetTests
    {
        /// <summary>
        /// Up to 300 ticks 10 ms apart, about three seconds, then one final check so that a
        /// condition met on the last tick still counts.
        /// </summary>
        static bool TickUntil(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++) { NETManager.instance.Tick(); System.Threading.Thread.Sleep(10); }
            return condition();
        }

        /// <summary>
        /// Builds an 8-byte frame: a 2-byte length of 6 in the host's byte order, followed by six
        /// copies of fill, which the receive handler records as body[0].
        /// </summary>
        static byte[] Frame(byte fill) { var f = new byte[8]; BitConverter.GetBytes((ushort)6).CopyTo(f, 0); for (int i = 2; i < 8; i++) f[i] = fill; return f; }

        [Fact]
        public void ARefusedConnectLetsTheNextOneInAndTheRingWrapsAndCloseAreReadRight()
        {
            // OnRecvData is static, so the player is stopped and static state restored before the
            // handler is replaced.
            Player.Stop();
            StaticState.Restore();
            var bodies = new List<byte>();
            NET.OnRecvData = (n, body, len) => bodies.Add(body[0]);
            var net = new NET(64, 16);
            var stages = new List<NET.ConnectStage>();
            net.OnConnectCallBack = s => stages.Add(s);
            bool interrupted = false;
            net.OnConnectInterrupted = n => interrupted = true;

            // Nothing listens on loopback port 1; ConnectServer still returns true, and the
            // failure arrives later as a single stage with succeeded false.
            Assert.True(net.ConnectServer("127.0.0.1", 1));
            Assert.True(TickUntil(() => stages.Count == 1));
            Assert.False(stages[0].succeeded);

            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Assert.True(net.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port), "a refused connect blocks the next one");
                Assert.True(TickUntil(() => net.m_bConnect));
                using var server = listener.AcceptSocket();

                // Two 8-byte frames: the second ends exactly at the end of the 16-byte ring.
                server.Send(Frame(1));
                Assert.True(TickUntil(() => bodies.Count == 1));
                server.Send(Frame(2));
                Assert.True(TickUntil(() => bodies.Count == 2));
                Assert.True(net.m_bConnect, "a read that filled the ring to its end dropped the connection");

                // The server closes while a send is still queued.
                Assert.True(net.Send(new byte[] { 2, 0, 9, 9 }));
                server.Shutdown(SocketShutdown.Both);
                // The pause lets the peer's shutdown reach the local socket before ticking
                // resumes.
                System.Threading.Thread.Sleep(100);
                Assert.True(TickUntil(() => interrupted), "the closed connection went unnoticed");
                Assert.False(net.m_bConnect);
            }
            finally { listener.Stop(); }
        }
    }
}
