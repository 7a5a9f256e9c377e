// Stand-in for the clinic's Microsoft SQL Server and SQL Server Browser, written for this project (not
// Microsoft's or the chart vendors' code): builds the SQLite catalogs from sql/ and serves them over TDS
// on 127.0.0.1:1436, with the named instances OneClick and DENTWEB announced on UDP 1434. It also serves
// the OneClick chart's REST server (/REST/...) and the cloud front-desk service (.../easydesk/...) over
// HTTP on 127.0.0.1:8081: see HttpStubs.cs.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace EMRServer;

/// <summary>
/// Gives every named instance the same TCP port and the same catalogs, rebuilt from the SQL scripts
/// on each start, whereas SQL Server gives each instance its own databases and keeps them across
/// restarts.
/// </summary>
static class Program
{
    static readonly string[] Instances = { "OneClick", "DENTWEB" };
    public static bool Quiet;

    static int Main(string[] args)
    {
        const int port = 1436, browserPort = 1434, httpPort = 8081;
        string data = Path.Combine(Path.GetTempPath(), "EMRServer");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--quiet") Quiet = true;
            else if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
            else
            {
                Console.WriteLine("usage: dotnet EMRServer.dll [--data DIR] [--quiet]");
                return 2;
            }
        }

        var catalogs = new Catalogs(data, Path.Combine(AppContext.BaseDirectory, "sql"));
        catalogs.Build();
        var tds = new TcpListener(IPAddress.Loopback, port);
        tds.Start();
        var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, browserPort));
        new Thread(() => Browser(udp, port)) { IsBackground = true }.Start();
        new HttpStubs(httpPort, catalogs.File("OneClick"), Path.Combine(data, "easydesk")).Start();
        Console.WriteLine($"EMRServer: TDS on 127.0.0.1:{port}, browser on 127.0.0.1:{browserPort}, " +
                          $"HTTP (REST, easydesk) on 127.0.0.1:{httpPort}, data in {data}");
        while (true)
        {
            var client = tds.AcceptTcpClient();
            new Thread(() =>
            {
                try { new TdsSession(client, catalogs).Run(); }
                catch (Exception ex) { Log($"session failed: {ex.Message}"); }
            }) { IsBackground = true }.Start();
        }
    }

    public static void Log(string text)
    {
        if (!Quiet) Console.WriteLine($"{DateTime.Now:HH:mm:ss} {text}");
    }

    /// <summary>SQL Server Browser (SSRP): CLNT_UCAST_INST (0x04) asks for one instance, 0x02/0x03 for all.</summary>
    static void Browser(UdpClient udp, int tdsPort)
    {
        // Each instance is described with one fixed version string and the shared TDS port, while
        // the real SQL Server Browser reports each instance's own version and port.
        string Describe(string name) =>
            $"ServerName;{Environment.MachineName};InstanceName;{name};IsClustered;No;Version;11.0.3128.0;tcp;{tdsPort};;";
        while (true)
        {
            IPEndPoint from = null;
            byte[] req;
            try { req = udp.Receive(ref from); } catch (SocketException) { continue; }
            string answer = null;
            if (req.Length > 1 && req[0] == 0x04)
            {
                string asked = Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0');
                string found = Instances.FirstOrDefault(n => n.Equals(asked, StringComparison.OrdinalIgnoreCase));
                if (found != null) answer = Describe(found);
                Log($"browser: instance '{asked}' -> {(found != null ? "port " + tdsPort : "unknown")}");
            }
            else if (req.Length > 0 && (req[0] == 0x02 || req[0] == 0x03))
                answer = string.Concat(Instances.Select(Describe));
            if (answer == null) continue;
            var body = Encoding.ASCII.GetBytes(answer);
            var reply = new byte[3 + body.Length];
            reply[0] = 0x05;
            reply[1] = (byte)body.Length;
            reply[2] = (byte)(body.Length >> 8);
            body.CopyTo(reply, 3);
            try { udp.Send(reply, reply.Length, from); } catch (SocketException) { }
        }
    }
}

/// <summary>The catalogs (one SQLite file each) and their procedures (one .sql file each under sql/CATALOG/procs).</summary>
sealed class Catalogs
{
    public static readonly string[] Names = { "OneClick", "OneClickLog", "DentWeb", "master" };
    readonly string dataDir, sqlDir;

    public Catalogs(string dataDir, string sqlDir)
    {
        this.dataDir = dataDir;
        this.sqlDir = sqlDir;
    }

    public string File(string catalog) => Path.Combine(dataDir, catalog + ".db");

    /// <summary>Deletes and rebuilds every catalog from sql/CATALOG/schema.sql and sample.sql.</summary>
    public void Build()
    {
        Directory.CreateDirectory(dataDir);
        foreach (var name in Names)
        {
            // Old database files are deleted before each build, so rows written in one run are
            // gone after a restart; SQL Server keeps them.
            foreach (var suffix in new[] { "", "-journal", "-wal", "-shm" })
                System.IO.File.Delete(File(name) + suffix);
            using var db = new SqliteConnection($"Data Source={File(name)};Pooling=False");
            db.Open();
            foreach (var part in new[] { "schema.sql", "sample.sql" })
            {
                var path = Path.Combine(sqlDir, name, part);
                if (!System.IO.File.Exists(path)) continue;
                using var cmd = db.CreateCommand();
                cmd.CommandText = System.IO.File.ReadAllText(path);
                cmd.ExecuteNonQuery();
            }
        }
    }

    public string Find(string name) =>
        Names.FirstOrDefault(n => n.Equals((name ?? "").Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>Opens a catalog with the other catalogs attached under their names and the T-SQL functions registered.</summary>
    public SqliteConnection Open(string catalog, string clientHost)
    {
        var db = new SqliteConnection($"Data Source={File(catalog)};Pooling=False");
        db.Open();
        foreach (var other in Names.Where(n => n != catalog))
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = $"ATTACH DATABASE '{File(other).Replace("'", "''")}' AS [{other}]";
            cmd.ExecuteNonQuery();
        }
        SqlFunctions.Register(db, clientHost);
        return db;
    }

    public string Procedure(string catalog, string name)
    {
        var dir = Path.Combine(sqlDir, catalog, "procs");
        if (!Directory.Exists(dir)) return null;
        var path = Directory.GetFiles(dir, "*.sql")
            .FirstOrDefault(p => Path.GetFileNameWithoutExtension(p).Equals(name, StringComparison.OrdinalIgnoreCase));
        return path == null ? null : System.IO.File.ReadAllText(path);
    }
}
