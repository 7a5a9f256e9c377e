// Stand-in for EmbedIO's HTTP context types (IHttpContext, its request and response, the context
// extension methods, HttpVerbs and HttpException), written for this project on
// System.Net.HttpListener with only the members the program calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EmbedIO
{
    /// <summary>HTTP methods a route answers.</summary>
    public enum HttpVerbs
    {
        Get,
        Post,
    }

    /// <summary>One HTTP request and its response.</summary>
    public interface IHttpContext
    {
        IHttpRequest Request { get; }

        IHttpResponse Response { get; }
    }

    public interface IHttpRequest
    {
        /// <summary>The method in upper case, e.g. "GET".</summary>
        string HttpMethod { get; }

        Uri Url { get; }

        /// <summary>The query string, percent-decoded as UTF-8 ('+' is a space).</summary>
        NameValueCollection QueryString { get; }
    }

    public interface IHttpResponse
    {
        /// <summary>Settable until the body is sent; 200 by default.</summary>
        int StatusCode { get; set; }
    }

    /// <summary>An exception that the server turns into a reply with its status code and message.</summary>
    public class HttpException : Exception
    {
        internal HttpException(int statusCode, string message = null)
            : base(message ?? DefaultMessage(statusCode))
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }

        /// <summary>A 500 reply with the message; the data object is not sent.</summary>
        public static HttpException InternalServerError(string message, object data)
        {
            return new HttpException(500, message);
        }

        internal static string DefaultMessage(int statusCode)
        {
            switch (statusCode)
            {
                case 400: return "Bad Request";
                case 404: return "Not Found";
                case 405: return "Method Not Allowed";
                default: return statusCode >= 500 ? "Internal Server Error" : "Error " + statusCode;
            }
        }
    }

    public static class HttpContextExtensions
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        /// <summary>The request body as text (charset from Content-Type, else UTF-8); it can be read more than once.</summary>
        public static Task<string> GetRequestBodyAsStringAsync(this IHttpContext context)
        {
            return HttpContextImpl.Of(context).ReadBodyAsync();
        }

        /// <summary>The request body parsed as JSON; an empty body gives default(T), invalid JSON throws.</summary>
        public static async Task<T> GetRequestDataAsync<T>(this IHttpContext context)
        {
            var body = await HttpContextImpl.Of(context).ReadBodyAsync().ConfigureAwait(false);
            return string.IsNullOrWhiteSpace(body) ? default(T) : JsonConvert.DeserializeObject<T>(body, RequestJson);
        }

        /// <summary>Request bodies fill a new object property by property, also for a type whose
        /// constructors all take arguments (it is then created without running one).</summary>
        private static readonly JsonSerializerSettings RequestJson = new JsonSerializerSettings { ContractResolver = new PropertyFillResolver() };

        private sealed class PropertyFillResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override Newtonsoft.Json.Serialization.JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsValueType && !objectType.IsAbstract)
                {
                    contract.DefaultCreator = () => System.Runtime.Serialization.FormatterServices.GetUninitializedObject(objectType);
                    contract.OverrideCreator = null;
                }
                return contract;
            }
        }

        public static NameValueCollection GetRequestQueryData(this IHttpContext context)
        {
            return HttpContextImpl.Of(context).Query;
        }

        /// <summary>Sends the text as the whole reply, with the status code already set.</summary>
        public static Task SendStringAsync(this IHttpContext context, string content, string contentType, Encoding encoding)
        {
            return HttpContextImpl.Of(context).SendAsync(encoding.GetBytes(content ?? string.Empty), contentType + "; charset=" + encoding.WebName);
        }

        /// <summary>Sends the object as JSON (Newtonsoft.Json), with the status code already set.</summary>
        public static Task SendDataAsync(this IHttpContext context, object data)
        {
            return SendStringAsync(context, JsonConvert.SerializeObject(data), "application/json", Utf8);
        }
    }

    internal sealed class HttpContextImpl : IHttpContext, IHttpRequest, IHttpResponse
    {
        internal readonly HttpListenerContext Listener;
        private NameValueCollection _query;
        private string _body;

        internal HttpContextImpl(HttpListenerContext listenerContext)
        {
            Listener = listenerContext;
        }

        /// <summary>True once the reply has been sent (or the connection was taken over by a WebSocket).</summary>
        internal bool Done { get; set; }

        /// <summary>
        /// The URL path without the query, still percent-encoded. Taken from the raw request line
        /// so that an encoded '/' (%2F) stays inside its segment.
        /// </summary>
        internal string Path
        {
            get
            {
                var raw = Listener.Request.RawUrl ?? string.Empty;
                if (!raw.StartsWith("/", StringComparison.Ordinal))
                {
                    return Listener.Request.Url.AbsolutePath;
                }

                var query = raw.IndexOf('?');
                return query < 0 ? raw : raw.Substring(0, query);
            }
        }

        public IHttpRequest Request => this;

        public IHttpResponse Response => this;

        string IHttpRequest.HttpMethod => Listener.Request.HttpMethod;

        Uri IHttpRequest.Url => Listener.Request.Url;

        NameValueCollection IHttpRequest.QueryString => Query;

        int IHttpResponse.StatusCode
        {
            get { return Listener.Response.StatusCode; }
            set { Listener.Response.StatusCode = value; }
        }

        internal NameValueCollection Query => _query ?? (_query = ParseQuery(Listener.Request.Url.Query));

        internal Dictionary<string, string> QueryDictionary()
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in Query.AllKeys)
            {
                if (key != null)
                {
                    result[key] = Query[key];
                }
            }

            return result;
        }

        internal static HttpContextImpl Of(IHttpContext context)
        {
            if (context is HttpContextImpl impl)
            {
                return impl;
            }

            throw new ArgumentException("Not a context created by this WebServer.", nameof(context));
        }

        internal async Task<string> ReadBodyAsync()
        {
            if (_body == null)
            {
                var request = Listener.Request;
                if (!request.HasEntityBody)
                {
                    _body = string.Empty;
                }
                else
                {
                    using (var reader = new StreamReader(request.InputStream, BodyEncoding(request.ContentType)))
                    {
                        _body = await reader.ReadToEndAsync().ConfigureAwait(false);
                    }
                }
            }

            return _body;
        }

        internal async Task SendAsync(byte[] data, string contentType)
        {
            if (Done)
            {
                throw new InvalidOperationException("The response has already been sent.");
            }

            Done = true;
            var response = Listener.Response;
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            if (data.Length > 0)
            {
                await response.OutputStream.WriteAsync(data, 0, data.Length).ConfigureAwait(false);
            }

            response.Close();
        }

        /// <summary>Replies with a status code and a short text, unless a reply already went out.</summary>
        internal async Task SendErrorAsync(int statusCode, string message)
        {
            if (Done)
            {
                return;
            }

            try
            {
                Listener.Response.StatusCode = statusCode;
                var text = message ?? HttpException.DefaultMessage(statusCode);
                var trimmed = text.TrimStart();
                var type = trimmed.StartsWith("{") || trimmed.StartsWith("[") ? "application/json" : "text/plain";
                await SendAsync(Encoding.UTF8.GetBytes(text), type + "; charset=utf-8").ConfigureAwait(false);
            }
            catch (Exception)
            {
                Abort();
            }
        }

        /// <summary>Ends a reply nobody sent: the status code as set, with an empty body.</summary>
        internal void Finish()
        {
            if (Done)
            {
                return;
            }

            Done = true;
            try
            {
                Listener.Response.ContentLength64 = 0;
                Listener.Response.Close();
            }
            catch (Exception)
            {
                Abort();
            }
        }

        private void Abort()
        {
            Done = true;
            try
            {
                Listener.Response.Abort();
            }
            catch (Exception)
            {
                // The connection is already gone.
            }
        }

        private static Encoding BodyEncoding(string contentType)
        {
            var at = contentType?.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) ?? -1;
            if (at >= 0)
            {
                var name = contentType.Substring(at + 8).Split(';')[0].Trim().Trim('"');
                try
                {
                    return Encoding.GetEncoding(name);
                }
                catch (ArgumentException)
                {
                    // Unknown charset: fall back to UTF-8.
                }
            }

            return Encoding.UTF8;
        }

        private static NameValueCollection ParseQuery(string query)
        {
            var result = new NameValueCollection();
            foreach (var part in (query ?? string.Empty).TrimStart('?').Split('&'))
            {
                if (part.Length == 0)
                {
                    continue;
                }

                var eq = part.IndexOf('=');
                result.Add(Decode(eq < 0 ? part : part.Substring(0, eq)), eq < 0 ? string.Empty : Decode(part.Substring(eq + 1)));
            }

            return result;
        }

        internal static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }
}
