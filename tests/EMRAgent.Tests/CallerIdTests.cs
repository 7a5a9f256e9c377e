/*
 * Drives the caller-ID WebSocket end to end. The agent's web server is started with the CRM
 * service on, and a client connects to /cid-socket. Each message the client sends is parsed into
 * CallData and raised through Program.cidWebSocket.CallReceived. The blocking collection hands
 * those events, raised by whatever code handles the socket, over to the test.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EMRAgentCIDLibs.Models;
using Xunit;

namespace EMRAgent.Tests
{
    public class CallerIdTests
    {
        private static Task SendText(ClientWebSocket socket, string text) =>
            socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);

        [Fact]
        public async Task CallsSentToTheSocketReachItsSubscribers()
        {
            TestIni.Load("Hosptal:CRMService=Torvevo", "EMRAgent:Port=" + AgentApi.Port);
            using (new AgentApi())
            using (var socket = new ClientWebSocket())
            {
                var calls = new BlockingCollection<CallData>();
                // The handler is subscribed before the socket connects, so no call can arrive
                // unseen.
                Program.cidWebSocket.CallReceived += (sender, received) => calls.Add(received);

                await socket.ConnectAsync(new Uri($"ws://127.0.0.1:{AgentApi.Port}/cid-socket"), CancellationToken.None);
                // A malformed message is dropped; the socket stays open for the next call.
                await SendText(socket, "not json");
                await SendText(socket, "{\"DBID\":\"7\",\"Caller\":\"01011112222\",\"Callee\":\"0212345678\",\"Kind\":3,\"Date\":\"20261214093000\",\"KTCallMemo\":{}}");

                // Waits up to 10 seconds. Only the valid message produces a call, so the first one
                // taken is the one with DBID 7.
                Assert.True(calls.TryTake(out var call, 10000));
                Assert.Equal("7", call.CallId);
                Assert.Equal(1, call.CallKind);
                Assert.Equal("01011112222", call.YourPhone);
                // The socket is still open after the malformed message, because WebSocketModule
                // swallows exceptions from its message handler.
                Assert.Equal(WebSocketState.Open, socket.State);
            }
        }
    }
}
