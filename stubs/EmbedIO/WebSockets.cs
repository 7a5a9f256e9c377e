// Stand-in for EmbedIO's WebSocket module (WebSocketModule, IWebSocketContext,
// IWebSocketReceiveResult), written for this project with only the members the program calls.
// On .NET Framework the socket comes from HttpListenerContext.AcceptWebSocketAsync. Mono's
// HttpListener does not implement that, so there the module writes the RFC 6455 handshake itself on
// the connection's stream and wraps the stream in Mono's own managed WebSocket; both are reached by
// reflection because Mono keeps them non-public.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EmbedIO.WebSockets
{
    /// <summary>One connected WebSocket client.</summary>
    public interface IWebSocketContext
    {
    }

    /// <summary>What arrived: always a whole message.</summary>
    public interface IWebSocketReceiveResult
    {
        int Count { get; }
    }

    /// <summary>
    /// Accepts WebSocket connections on one path and hands each whole message to
    /// OnMessageReceivedAsync. Exceptions from it are swallowed, leaving the socket open.
    /// </summary>
    public abstract class WebSocketModule : IWebModule
    {
        private const string HandshakeGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private readonly ConcurrentDictionary<Connection, bool> _clients = new ConcurrentDictionary<Connection, bool>();
        private readonly string _path;

        /// <param name="urlPath">The path clients connect to, e.g. "/cid-socket".</param>
        /// <param name="enableConnectionWatchdog">When true, keep-alive frames are sent every 30 seconds.</param>
        protected WebSocketModule(string urlPath, bool enableConnectionWatchdog)
        {
            BaseRoute = urlPath;
            _path = RoutePath.Normalize(urlPath);
            KeepAlive = enableConnectionWatchdog ? TimeSpan.FromSeconds(30) : TimeSpan.Zero;
        }

        public string BaseRoute { get; }

        /// <summary>The encoding of text messages: UTF-8.</summary>
        protected Encoding Encoding { get; } = new UTF8Encoding(false);

        private TimeSpan KeepAlive { get; }

        /// <summary>Called with each whole message; result.Count is buffer.Length.</summary>
        protected abstract Task OnMessageReceivedAsync(IWebSocketContext context, byte[] buffer, IWebSocketReceiveResult result);

        async Task IWebModule.HandleRequestAsync(IHttpContext context)
        {
            var http = HttpContextImpl.Of(context);
            var request = http.Listener.Request;
            if (http.Path.TrimEnd('/') != _path)
            {
                throw new HttpException(404);
            }

            if ((request.Headers["Upgrade"] ?? string.Empty).IndexOf("websocket", StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new HttpException(400, "Not a WebSocket request.");
            }

            var connection = await AcceptAsync(http).ConfigureAwait(false);
            _clients[connection] = true;
            try
            {
                await ReceiveAsync(connection).ConfigureAwait(false);
            }
            finally
            {
                _clients.TryRemove(connection, out _);
                connection.Abort();
            }
        }

        /// <summary>Drops every connection; called when the server is disposed.</summary>
        internal void CloseAll()
        {
            foreach (var connection in _clients.Keys)
            {
                connection.Abort();
            }
        }

        private async Task ReceiveAsync(Connection connection)
        {
            var socket = connection.Socket;
            var buffer = new byte[8192];
            var message = new MemoryStream();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    var received = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        await connection.CloseAsync().ConfigureAwait(false);
                        break;
                    }

                    message.Write(buffer, 0, received.Count);
                    if (!received.EndOfMessage)
                    {
                        continue;
                    }

                    var data = message.ToArray();
                    message.SetLength(0);
                    try
                    {
                        await OnMessageReceivedAsync(connection, data, new ReceiveResult(data.Length)).ConfigureAwait(false);
                    }
                    catch (Exception)
                    {
                        // An error in the module's own code leaves the server and the socket running.
                    }
                }
            }
            catch (Exception)
            {
                // The client went away or the server closed.
            }
        }

        private async Task<Connection> AcceptAsync(HttpContextImpl http)
        {
            var listenerContext = http.Listener;
            try
            {
                var accepted = await listenerContext.AcceptWebSocketAsync(null).ConfigureAwait(false);
                http.Done = true;
                return new Connection(accepted.WebSocket, null);
            }
            catch (NotImplementedException)
            {
                // Mono: take the connection over below.
            }

            var key = listenerContext.Request.Headers["Sec-WebSocket-Key"];
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            var connection = typeof(HttpListenerContext).GetField("cnc", Private)?.GetValue(listenerContext);
            var stream = connection?.GetType().GetField("stream", Private)?.GetValue(connection) as Stream;
            var tcp = connection?.GetType().GetField("sock", Private)?.GetValue(connection) as Socket;
            var create = typeof(WebSocket).GetMethod(
                "CreateFromStream",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new[] { typeof(Stream), typeof(bool), typeof(string), typeof(TimeSpan) },
                null);
            if (stream == null || create == null)
            {
                throw new HttpException(501, "WebSockets are not supported on this runtime.");
            }

            if (string.IsNullOrWhiteSpace(key))
            {
                throw new HttpException(400, "Missing Sec-WebSocket-Key.");
            }

            // Stop Mono's idle timer for the request, which would otherwise close the socket.
            (connection.GetType().GetField("timer", Private)?.GetValue(connection) as Timer)?.Change(Timeout.Infinite, Timeout.Infinite);
            string accept;
            using (var sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key.Trim() + HandshakeGuid)));
            }

            var head = Encoding.ASCII.GetBytes(
                "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            http.Done = true;
            await stream.WriteAsync(head, 0, head.Length).ConfigureAwait(false);
            await stream.FlushAsync().ConfigureAwait(false);
            var socket = (WebSocket)create.Invoke(null, new object[] { stream, true, null, KeepAlive });
            return new Connection(socket, tcp);
        }

        private sealed class ReceiveResult : IWebSocketReceiveResult
        {
            internal ReceiveResult(int count)
            {
                Count = count;
            }

            public int Count { get; }
        }

        private sealed class Connection : IWebSocketContext
        {
            private readonly Socket _tcp;

            internal Connection(WebSocket socket, Socket tcp)
            {
                Socket = socket;
                _tcp = tcp;
            }

            internal WebSocket Socket { get; }

            /// <summary>Answers the client's close frame.</summary>
            internal async Task CloseAsync()
            {
                try
                {
                    await Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Already closed.
                }
            }

            internal void Abort()
            {
                try
                {
                    Socket.Abort();
                    Socket.Dispose();
                    _tcp?.Close();
                }
                catch (Exception)
                {
                    // Already gone.
                }
            }
        }
    }
}
