// Stand-in HTTP listener written for this project (not the chart vendor's or the cloud service's code):
// one HttpListener on 127.0.0.1 that serves two stand-ins, written from how EMRAgent calls them:
//   /REST/...          the OneClick chart's REST server (OneClickRest.cs), on the OneClick SQLite file
//   .../easydesk/...   the cloud front-desk service (EasyDeskStub.cs), which keeps what it receives
// Requests are JSON (keys read case-insensitively), replies are JSON in UTF-8 with Korean left unescaped.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace EMRServer;

/// <summary>An HTTP answer: status code and JSON body.</summary>
sealed record Reply(int Status, JsonNode Body);

sealed class HttpStubs
{
    public static readonly JsonSerializerOptions Out = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly JsonNodeOptions In = new() { PropertyNameCaseInsensitive = true };

    readonly HttpListener listener = new();
    readonly OneClickRest rest;
    readonly EasyDeskStub easyDesk;

    public HttpStubs(int port, string oneClickDb, string easyDeskDir)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        rest = new OneClickRest(oneClickDb);
        easyDesk = new EasyDeskStub(easyDeskDir);
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }) { IsBackground = true }.Start();
    }

    void Handle(HttpListenerContext ctx)
    {
        string method = ctx.Request.HttpMethod.ToUpperInvariant();
        string path = ctx.Request.Url.AbsolutePath;
        Reply reply;
        try
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            reply = rest.Handle(method, path, body)
                    ?? easyDesk.Handle(method, path, body)
                    ?? new Reply(404, new JsonObject { ["error"] = $"no such endpoint: {method} {path}" });
        }
        catch (Exception ex)
        {
            reply = new Reply(500, new JsonObject { ["error"] = ex.Message });
        }
        Program.Log($"http: {method} {Uri.UnescapeDataString(path)} -> {reply.Status}");
        try
        {
            var bytes = Encoding.UTF8.GetBytes(reply.Body?.ToJsonString(Out) ?? "null");
            ctx.Response.StatusCode = reply.Status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes);
            ctx.Response.Close();
        }
        catch (Exception ex) { Program.Log($"http: reply failed: {ex.Message}"); }
    }

    /// <summary>Parses a request body; object keys are then looked up case-insensitively.
    /// Throws JsonException when the text is not JSON.</summary>
    public static JsonNode Parse(string body) => JsonNode.Parse(body, In);

    /// <summary>A request value as text: strings as they are, numbers as written, a missing key or null as null.</summary>
    public static string Text(JsonObject obj, string key)
    {
        var node = obj?[key];
        if (node == null) return null;
        return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
    }
}
