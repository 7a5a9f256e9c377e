// Stand-in for EmbedIO's WebServer and IWebModule, written for this project on
// System.Net.HttpListener with only the members the program calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EmbedIO.WebApi;
using EmbedIO.WebSockets;

namespace EmbedIO
{
    /// <summary>A part of the server that answers the requests under its base route.</summary>
    public interface IWebModule
    {
        string BaseRoute { get; }

        Task HandleRequestAsync(IHttpContext context);
    }

    /// <summary>
    /// An HTTP server on HttpListener. Requests go to the first module whose base route holds the
    /// path (404 when none does); each is served on its own task.
    /// </summary>
    public class WebServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<IWebModule> _modules = new List<IWebModule>();
        private string[] _corsOrigins;
        private string _corsHeaders;
        private string _corsMethods;
        private volatile bool _disposed;

        public WebServer(params string[] urlPrefixes)
        {
            foreach (var prefix in urlPrefixes)
            {
                _listener.Prefixes.Add(prefix);
            }

            _listener.IgnoreWriteExceptions = true;
        }

        /// <summary>
        /// Adds CORS headers to requests whose Origin is one of the comma-separated origins and answers
        /// their OPTIONS preflights. "*" as headers or methods echoes what the preflight asks for.
        /// </summary>
        public WebServer WithCors(string origins, string headers, string methods)
        {
            _corsOrigins = origins.Split(',').Select(o => o.Trim()).Where(o => o.Length > 0).ToArray();
            _corsHeaders = headers;
            _corsMethods = methods;
            return this;
        }

        public WebServer WithWebApi(string baseRoute, Action<WebApiModule> configure)
        {
            var module = new WebApiModule(baseRoute);
            configure?.Invoke(module);
            return WithModule(module);
        }

        public WebServer WithModule(IWebModule module)
        {
            _modules.Add(module ?? throw new ArgumentNullException(nameof(module)));
            return this;
        }

        /// <summary>
        /// Starts listening before returning (a busy port faults the task, as in EmbedIO), then
        /// serves requests until the server is disposed; the task then completes.
        /// </summary>
        public async Task RunAsync()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(WebServer));
            }

            _listener.Start();
            await AcceptLoopAsync().ConfigureAwait(false);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            try
            {
                _listener.Close();
            }
            catch (Exception)
            {
                // Closing a listener that never started.
            }

            foreach (var module in _modules.OfType<WebSocketModule>())
            {
                module.CloseAll();
            }
        }

        private async Task AcceptLoopAsync()
        {
            while (!_disposed)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    if (_disposed || !_listener.IsListening)
                    {
                        break;
                    }

                    continue;
                }

                _ = Task.Run(() => HandleAsync(listenerContext));
            }
        }

        private async Task HandleAsync(HttpListenerContext listenerContext)
        {
            var context = new HttpContextImpl(listenerContext);
            try
            {
                if (AnswerCors(context))
                {
                    return;
                }

                var path = context.Path;
                var module = _modules.FirstOrDefault(m => RoutePath.IsUnder(path, RoutePath.Normalize(m.BaseRoute)));
                if (module == null)
                {
                    throw new HttpException(404);
                }

                await module.HandleRequestAsync(context).ConfigureAwait(false);
            }
            catch (HttpException ex)
            {
                await context.SendErrorAsync(ex.StatusCode, ex.Message).ConfigureAwait(false);
            }
            catch (Exception)
            {
                await context.SendErrorAsync(500, null).ConfigureAwait(false);
            }
            finally
            {
                context.Finish();
            }
        }

        /// <summary>Adds the CORS headers for an allowed origin; true when it answered a preflight.</summary>
        private bool AnswerCors(HttpContextImpl context)
        {
            var request = context.Listener.Request;
            var origin = request.Headers["Origin"];
            if (_corsOrigins == null || string.IsNullOrEmpty(origin))
            {
                return false;
            }

            if (!_corsOrigins.Contains(origin, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }

            var headers = context.Listener.Response.Headers;
            headers["Access-Control-Allow-Origin"] = origin;
            headers["Vary"] = "Origin";

            var askedHeaders = request.Headers["Access-Control-Request-Headers"];
            var askedMethod = request.Headers["Access-Control-Request-Method"];
            headers["Access-Control-Allow-Headers"] = _corsHeaders == "*" && !string.IsNullOrEmpty(askedHeaders) ? askedHeaders : _corsHeaders;
            headers["Access-Control-Allow-Methods"] = _corsMethods == "*" && !string.IsNullOrEmpty(askedMethod) ? askedMethod : _corsMethods;
            if (request.HttpMethod != "OPTIONS")
            {
                return false;
            }

            context.Listener.Response.StatusCode = 200;
            context.Finish();
            return true;
        }
    }

    /// <summary>Path helpers shared by the modules; paths are compared still percent-encoded.</summary>
    internal static class RoutePath
    {
        /// <summary>"/api/" → "/api"; "/" or "" → "" (everything).</summary>
        internal static string Normalize(string route)
        {
            var trimmed = (route ?? string.Empty).Trim().TrimEnd('/');
            return trimmed.Length == 0 || trimmed.StartsWith("/") ? trimmed : "/" + trimmed;
        }

        internal static bool IsUnder(string path, string normalizedBase)
        {
            return normalizedBase.Length == 0
                || path == normalizedBase
                || path.StartsWith(normalizedBase + "/", StringComparison.Ordinal);
        }
    }
}
