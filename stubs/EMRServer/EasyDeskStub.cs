// Stand-in for the cloud front-desk service (EasyDesk / Torvevo), written for this project from how
// EMRAgent's EasyDesk/Torvevo.cs calls it; not the service's code. The program posts to
// {[CRMServer] IP}/easydesk/<name>; any path ending in /easydesk/<name> is served:
//   POST .../easydesk/updateHospital | updateWaitingPati | updateCallPati
//        keeps the JSON body (one line per call, with the time received, in <data>/easydesk/<name>.jsonl)
//        and answers an ApiResponse: {"RESULT":"OK","TITLE":"알림","MESSAGE":"...","TIME_STAMP":"...","DATA":""};
//        a body that is not JSON gets RESULT "ERROR" and HTTP 400.
//   GET  .../easydesk/received/<name>
//        the kept calls, oldest first: [{"received":"yyyy-MM-dd HH:mm:ss","body":{...}}, ...]
// The folder is emptied at start, as the SQLite catalogs are rebuilt then.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace EMRServer;

sealed class EasyDeskStub
{
    static readonly (string Name, string Message)[] Names =
    {
        ("updateHospital", "병원정보 수신 완료"),
        ("updateWaitingPati", "대기환자 목록 수신 완료"),
        ("updateCallPati", "호출환자 정보 수신 완료"),
    };

    readonly string dir;
    readonly object gate = new();

    public EasyDeskStub(string dir)
    {
        this.dir = dir;
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
    }

    /// <summary>Answers a .../easydesk/... request, or null when the path is not one of its endpoints.</summary>
    public Reply Handle(string method, string path, string body)
    {
        var m = Regex.Match(path, "/easydesk/(received/)?([^/]+)/?$", RegexOptions.IgnoreCase);
        if (!m.Success) return null;
        var known = Names.FirstOrDefault(n => n.Name.Equals(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
        if (known.Name == null) return null;
        string file = Path.Combine(dir, known.Name + ".jsonl");

        if (m.Groups[1].Success)
        {
            if (method != "GET") return null;
            var all = new JsonArray();
            lock (gate)
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                        if (line.Trim() != "") all.Add(JsonNode.Parse(line));
            return new Reply(200, all);
        }

        if (method != "POST") return null;
        JsonNode json;
        try { json = HttpStubs.Parse(body); }
        catch (JsonException ex)
        {
            return new Reply(400, Response("ERROR", "JSON 형식의 요청이 아닙니다.", ex.Message));
        }
        var entry = new JsonObject { ["received"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["body"] = json };
        lock (gate)
            File.AppendAllText(file, entry.ToJsonString(HttpStubs.Out) + "\n");
        return new Reply(200, Response("OK", known.Message, null));
    }

    /// <summary>The program's ApiResponse shape.</summary>
    static JsonObject Response(string result, string message, string debug)
    {
        var reply = new JsonObject
        {
            ["RESULT"] = result,
            ["TITLE"] = "알림",
            ["MESSAGE"] = message,
            ["TIME_STAMP"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff"),
            ["DATA"] = ""
        };
        if (debug != null) reply["MESSAGE_DEBUG"] = debug;
        return reply;
    }
}
