// Stand-in for SQL Server's network side, written for this project from the public MS-TDS description (not
// Microsoft's code): one TDS 7.4 session per TCP connection — PRELOGIN, LOGIN7, SQL batch, RPC (sp_executesql
// and procedures by name), attention — answering the way EMRAgent's System.Data.SqlClient needs.
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace EMRServer;

sealed class TdsSession
{
    const byte Batch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, Prelogin = 0x12, Reply = 0x04;
    const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    const int Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    static int lastSpid = 50;

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Catalogs catalogs;
    readonly int spid = Interlocked.Increment(ref lastSpid);
    int packetSize = 4096;
    byte packetNo;
    SqliteConnection db;
    string catalog;

    public TdsSession(TcpClient client, Catalogs catalogs)
    {
        this.client = client;
        this.catalogs = catalogs;
        net = client.GetStream();
    }

    /// <summary>Reads requests one after another. A batch or RPC runs on a worker so that an attention
    /// (cancel) arriving meanwhile can interrupt SQLite; the reply to an attention is DONE with DONE_ATTN.</summary>
    public void Run()
    {
        Task work = Task.CompletedTask;
        var sending = new object();
        bool cancelled = false;
        try
        {
            while (true)
            {
                var (type, message) = ReadMessage();
                if (message == null) return;
                if (type == Attention)
                {
                    lock (sending) cancelled = true;
                    if (!work.IsCompleted) SQLitePCL.raw.sqlite3_interrupt(db.Handle);
                    work.Wait();
                    var t = new Tokens();
                    t.Done(Done, DoneAttn, 0, 0);
                    lock (sending) Send(t);
                    continue;
                }
                work.Wait();
                cancelled = false;
                switch (type)
                {
                    case Prelogin: SendPrelogin(); break;
                    case Login7: if (!Login(message)) return; break;
                    case Batch or Rpc when db != null:
                        work = Task.Run(() =>
                        {
                            try
                            {
                                var reply = type == Batch ? RunBatch(message) : RunRpc(message);
                                lock (sending) if (!cancelled) Send(reply);
                            }
                            catch (Exception ex)
                            {
                                if (ex is not (IOException or SocketException or ObjectDisposedException))
                                    Program.Log($"spid {spid}: request failed, closing: {ex}");
                                client.Close();
                            }
                        });
                        break;
                    // Any other request, including bulk load or transaction manager requests that
                    // SQL Server handles, gets error 40000 here.
                    default:
                        Program.Log($"spid {spid}: request type 0x{type:X2} refused");
                        var e = new Tokens();
                        e.Error(40000, 16, $"EMRServer does not support TDS request type 0x{type:X2}.");
                        e.Done(Done, DoneError, 0, 0);
                        Send(e);
                        break;
                }
            }
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception ex) { Program.Log($"spid {spid}: session ended: {ex}"); }
        finally
        {
            if (!work.IsCompleted) SQLitePCL.raw.sqlite3_interrupt(db.Handle);
            work.Wait();
            db?.Dispose();
            client.Close();
        }
    }

    // ---- packets: 8-byte header (type, status, length big-endian, spid, packet id, window); status bit 0 = end of message

    (byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream();
        byte type = 0;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return (0, null);
            type = header[0];
            var part = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExactly(part)) return (0, null);
            body.Write(part);
            if ((header[1] & 0x01) != 0) return (type, body.ToArray());
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int got = 0; got < buffer.Length;)
        {
            int n = net.Read(buffer, got, buffer.Length - got);
            if (n == 0) return false;
            got += n;
        }
        return true;
    }

    void Send(Tokens tokens)
    {
        var data = tokens.ToArray();
        int room = packetSize - 8, offset = 0;
        do
        {
            int n = Math.Min(room, data.Length - offset);
            bool last = offset + n >= data.Length;
            var packet = new byte[n + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[4] = (byte)(spid >> 8);
            packet[5] = (byte)spid;
            packet[6] = ++packetNo;
            Array.Copy(data, offset, packet, 8, n);
            net.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    // ---- PRELOGIN: VERSION 11.0, ENCRYPTION = not supported (2), INSTOPT = matches (0), MARS = off (0)

    void SendPrelogin()
    {
        // Encryption is always answered as not supported and no TLS handshake follows, unlike SQL
        // Server, which encrypts at least the login when the client can.
        var options = new (byte Token, byte[] Data)[]
        {
            (0x00, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }),
            (0x01, new byte[] { 2 }),
            (0x02, new byte[] { 0 }),
            (0x04, new byte[] { 0 }),
        };
        var t = new Tokens();
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            t.U8(token);
            t.U8(offset >> 8); t.U8(offset);
            t.U8(data.Length >> 8); t.U8(data.Length);
            offset += data.Length;
        }
        t.U8(0xFF);
        foreach (var (_, data) in options) t.Raw(data);
        Send(t);
    }

    // ---- LOGIN7: any user and password; the database names the catalog

    bool Login(byte[] m)
    {
        string Field(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        // No user or password is checked, unlike SQL Server's authentication. An empty database
        // name means master rather than the login's default database.
        int requested = BitConverter.ToInt32(m, 8);
        string host = Field(36), user = Field(40), database = Field(68);
        catalog = catalogs.Find(database.Length == 0 ? "master" : database);
        var t = new Tokens();
        if (catalog == null)
        {
            Program.Log($"spid {spid}: login by '{user}' refused: no database '{database}'");
            t.Error(4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
            t.Done(Done, DoneError, 0, 0);
            Send(t);
            return false;
        }
        db = catalogs.Open(catalog, host);
        int size = requested < 512 || requested > 32767 ? 4096 : requested;
        t.EnvChange(1, catalog, "master");
        t.EnvChange(7, Tokens.Collation, Array.Empty<byte>());
        t.EnvChange(2, "us_english", "");
        t.LoginAck("Microsoft SQL Server");
        t.EnvChange(4, size.ToString(), "4096");
        t.Done(Done, 0, 0, 0);
        Send(t);
        packetSize = size;
        Program.Log($"spid {spid}: login '{user}' from '{host}' to {catalog}");
        return true;
    }

    // ---- SQL batch: ALL_HEADERS, then the text

    Tokens RunBatch(byte[] m)
    {
        int start = (int)BitConverter.ToUInt32(m, 0);
        string sql = Encoding.Unicode.GetString(m, start, m.Length - start);
        Program.Log($"spid {spid}: batch {OneLine(sql)}");
        var t = new Tokens();
        try
        {
            var results = SqlEngine.Run(db, catalog, sql, new Dictionary<string, object>());
            Results(t, results, Done);
            if (results.Count == 0) t.Done(Done, 0, 0, 0);
        }
        catch (Exception ex)
        {
            // A failing statement discards the results of the batch's earlier statements and stops
            // the rest. SQL Server sends what ran before the error and, for most severity 16
            // errors, goes on with the later statements.
            t = Failure(ex);
            t.Done(Done, DoneError, 0, 0);
        }
        return t;
    }

    // ---- RPC: ALL_HEADERS, then per call the name (or 0xFFFF + id, 10 = sp_executesql), flags and parameters

    Tokens RunRpc(byte[] m)
    {
        var r = new Cursor(m) { Pos = (int)BitConverter.ToUInt32(m, 0) };
        var t = new Tokens();
        while (r.More)
        {
            int nameLength = r.U16();
            // Of the numbered procedure ids, only 10 (sp_executesql) is recognised. The others
            // that SQL Server serves, such as sp_prepare and sp_execute, are looked up under the
            // name #unsupported instead.
            string name = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#unsupported") : r.UStr(nameLength);
            r.U16();
            var values = new List<(string Name, object Value)>();
            Exception bad = null;
            try
            {
                while (r.More && r.Peek != 0x80 && r.Peek != 0xFE && r.Peek != 0xFF)
                {
                    string pname = r.UStr(r.U8());
                    // The parameter status flags are skipped, so output parameters get no
                    // RETURNVALUE token back, unlike SQL Server.
                    r.U8();
                    values.Add((pname, ReadValue(r)));
                }
            }
            catch (Exception ex) { bad = ex; r.Pos = m.Length; }
            if (r.More) r.U8();
            int more = r.More ? DoneMore : 0;
            var call = new Tokens();
            try
            {
                if (bad != null) throw bad;
                var (sql, args, label) = Call(name, values);
                Program.Log($"spid {spid}: {label} {OneLine(sql)} {string.Join(", ", args.Select(a => $"@{a.Key}={Show(a.Value)}"))}");
                Results(call, SqlEngine.Run(db, catalog, sql, args), DoneInProc);
                // The return status is always 0, whereas SQL Server sends the value the procedure
                // returns.
                call.ReturnStatus(0);
                call.Done(DoneProc, more, 0xE0, 0);
            }
            catch (Exception ex)
            {
                call = Failure(ex);
                call.Done(DoneProc, DoneError | more, 0xE0, 0);
            }
            t.Raw(call.ToArray());
        }
        return t;
    }

    /// <summary>The SQL text and arguments of one call: sp_executesql (statement, declarations, values) or a
    /// procedure's .sql file.</summary>
    (string Sql, Dictionary<string, object> Args, string Label) Call(string name, List<(string Name, object Value)> values)
    {
        var args = new Dictionary<string, object>();
        string proc = name.Split('.').Last().Trim().Trim('[', ']');
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            if (values.Count == 0 || values[0].Value is not string statement)
                throw new SqlError(8144, "sp_executesql needs a statement.");
            // The declaration string (values[1]) is ignored, so arguments are bound by name
            // without type checks. SQL Server parses the declarations and rejects values that do
            // not match them.
            foreach (var (n, v) in values.Skip(2)) args[n.TrimStart('@').ToLowerInvariant()] = v;
            return (statement, args, "sp_executesql");
        }
        string script = catalogs.Procedure(catalog, proc)
            ?? throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
        foreach (var (n, v) in values) args[n.TrimStart('@').ToLowerInvariant()] = v;
        return (script, args, "exec " + proc);
    }

    static void Results(Tokens t, List<StatementResult> results, int doneToken)
    {
        for (int i = 0; i < results.Count; i++)
        {
            var r = results[i];
            int more = doneToken == DoneInProc || i < results.Count - 1 ? DoneMore : 0;
            if (r.Names != null) t.Result(r);
            t.Done(doneToken, more | (r.Count >= 0 ? DoneCount : 0), r.CurCmd, Math.Max(r.Count, 0));
        }
    }

    Tokens Failure(Exception ex)
    {
        var t = new Tokens();
        int number = ex is SqlError se ? se.Number : 50000;
        string text = ex.Message;
        Program.Log($"spid {spid}: error {number}: {text}");
        t.Error(number, 16, text);
        return t;
    }

    static string OneLine(string s)
    {
        s = string.Join(" ", s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        return s.Length > 160 ? s.Substring(0, 160) + "…" : s;
    }

    static string Show(object v) => v switch
    {
        null => "NULL",
        string s => "'" + (s.Length > 60 ? s.Substring(0, 60) + "…" : s) + "'",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss"),
        _ => v.ToString(),
    };

    // ---- parameter values: TYPE_INFO then the value, for the types the callers send (int, smallint and
    // tinyint as INTN, DateTime as DATETIMN, strings and NULL as nvarchar)

    static object ReadValue(Cursor r)
    {
        byte type = r.U8();
        switch (type)
        {
            case 0x26:                                                   // INTN
            {
                r.U8();
                int n = r.U8();
                return n switch { 0 => null, 1 => r.U8(), 2 => (short)r.U16(), 4 => r.I32(), _ => r.I64() };
            }
            case 0x6F:                                                   // DATETIMN
            {
                r.U8();
                if (r.U8() == 0) return null;
                return new DateTime(1900, 1, 1).AddDays(r.I32()).AddMilliseconds(Math.Round(r.U32() * 10 / 3.0));
            }
            case 0xE7:                                                   // nvarchar
            {
                int max = r.U16();
                r.Bytes(5);
                var bytes = max == 0xFFFF ? Plp(r) : Short(r);
                return bytes == null ? null : Encoding.Unicode.GetString(bytes);
            }
            default: throw new SqlError(8009, $"EMRServer does not read parameters of TDS type 0x{type:X2}.");
        }
    }

    static byte[] Short(Cursor r)
    {
        int n = r.U16();
        return n == 0xFFFF ? null : r.Bytes(n);
    }

    static byte[] Plp(Cursor r)
    {
        if (r.U64() == ulong.MaxValue) return null;
        var all = new MemoryStream();
        for (uint chunk = r.U32(); chunk != 0; chunk = r.U32()) all.Write(r.Bytes((int)chunk));
        return all.ToArray();
    }
}

/// <summary>A T-SQL error to send back as an ERROR token.</summary>
sealed class SqlError(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

/// <summary>Reads little-endian values from a request.</summary>
sealed class Cursor(byte[] b)
{
    public int Pos;
    public bool More => Pos < b.Length;
    public byte Peek => b[Pos];
    public byte U8() => b[Pos++];
    public ushort U16() => (ushort)UInt(2);
    public int I32() => (int)UInt(4);
    public uint U32() => (uint)UInt(4);
    public long I64() => (long)U64();
    public ulong U64() => (ulong)UInt(4) | ((ulong)UInt(4) << 32);
    public long UInt(int n)
    {
        long v = 0;
        for (int i = 0; i < n; i++) v |= (long)b[Pos + i] << (8 * i);
        Pos += n;
        return v;
    }
    public byte[] Bytes(int n)
    {
        var r = b.AsSpan(Pos, n).ToArray();
        Pos += n;
        return r;
    }
    public string UStr(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
}

/// <summary>Writes the tokens of one reply (little-endian).</summary>
sealed class Tokens
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream s = new();

    public byte[] ToArray() => s.ToArray();
    public void U8(int v) => s.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void Raw(byte[] b) => s.Write(b, 0, b.Length);

    static byte[] BVarChar(string v) => [(byte)v.Length, .. Encoding.Unicode.GetBytes(v)];

    public void EnvChange(int type, string newValue, string oldValue) => EnvChange(type, BVarChar(newValue), BVarChar(oldValue));

    public void EnvChange(int type, byte[] newValue, byte[] oldValue)
    {
        // string values go as B_VARCHAR, the collation (type 7) as B_VARBYTE
        if (type == 7) { newValue = [(byte)newValue.Length, .. newValue]; oldValue = [(byte)oldValue.Length, .. oldValue]; }
        U8(0xE3);
        U16(1 + newValue.Length + oldValue.Length);
        U8(type);
        Raw(newValue);
        Raw(oldValue);
    }

    public void LoginAck(string program)
    {
        var name = BVarChar(program);
        U8(0xAD);
        U16(1 + 4 + name.Length + 4);
        U8(1);                                  // T-SQL
        Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
        Raw(name);
        Raw(new byte[] { 11, 0, 0x0C, 0x38 });  // 11.0.3128
    }

    public void Done(int token, int status, int curCmd, long count)
    {
        U8(token);
        U16(status);
        U16(curCmd);
        I64(count);
    }

    public void ReturnStatus(int value)
    {
        U8(0x79);
        I32(value);
    }

    public void Error(int number, int severity, string message)
    {
        if (message.Length > 4000) message = message.Substring(0, 4000);
        var text = Encoding.Unicode.GetBytes(message);
        var server = BVarChar("EMRServer");
        U8(0xAA);
        U16(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4);
        // State, line and procedure name are fixed at 1, 1 and empty, where SQL Server reports
        // where the error arose.
        I32(number);
        U8(1);
        U8(severity);
        U16(message.Length);
        Raw(text);
        Raw(server);
        U8(0);                                  // procedure name
        I32(1);                                 // line
    }

    /// <summary>COLMETADATA and one ROW per row.</summary>
    public void Result(StatementResult r)
    {
        U8(0x81);
        U16(r.Names.Length);
        for (int i = 0; i < r.Names.Length; i++)
        {
            I32(0);                             // user type
            U16(0x0009);                        // nullable, updatability unknown
            switch (r.Types[i])
            {
                case ColType.TinyInt: U8(0x26); U8(1); break;
                case ColType.SmallInt: U8(0x26); U8(2); break;
                case ColType.Int: U8(0x26); U8(4); break;
                case ColType.BigInt: U8(0x26); U8(8); break;
                case ColType.Bit: U8(0x68); U8(1); break;
                case ColType.DateTime: U8(0x6F); U8(8); break;
                // Every text column is described as nvarchar of 8000 bytes and every column as
                // nullable, where SQL Server sends each column's declared length and nullability.
                case ColType.NVarChar: U8(0xE7); U16(8000); Raw(Collation); break;
            }
            string name = r.Names[i].Length > 128 ? r.Names[i].Substring(0, 128) : r.Names[i];
            Raw(BVarChar(name));
        }
        foreach (var row in r.Rows)
        {
            U8(0xD1);
            for (int i = 0; i < row.Length; i++) Value(r.Types[i], r.Names[i], row[i]);
        }
    }

    void Value(ColType type, string column, object v)
    {
        // An empty string in a number, bit or date column is sent as NULL here. SQL Server
        // converts '' to 0 or to 1900-01-01 instead.
        if (v is string blank && blank.Length == 0 && type < ColType.NVarChar) v = null;
        switch (type)
        {
            case ColType.TinyInt: case ColType.SmallInt: case ColType.Int: case ColType.BigInt:
            {
                if (v == null) { U8(0); break; }
                int size = type switch { ColType.TinyInt => 1, ColType.SmallInt => 2, ColType.Int => 4, _ => 8 };
                long x = ToLong(v, column);
                U8(size);
                for (int k = 0; k < size; k++) U8((int)(x >> (8 * k)));
                break;
            }
            case ColType.Bit:
                if (v == null) U8(0); else { U8(1); U8(ToLong(v, column) != 0 ? 1 : 0); }
                break;
            case ColType.DateTime:
            {
                if (v == null) { U8(0); break; }
                if (!SqlFunctions.TryDate(v, out var d, out _))
                    throw new SqlError(241, $"Column {column}: '{v}' is not a date and time.");
                int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                int ticks = (int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                U8(8); I32(days); I32(ticks);
                break;
            }
            default:                            // nvarchar
            {
                if (v == null) { U16(0xFFFF); break; }
                var bytes = Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                U16(bytes.Length);
                Raw(bytes);
                break;
            }
        }
    }

    static long ToLong(object v, string column)
    {
        try
        {
            return v switch
            {
                long l => l,
                double d => (long)d,
                _ => long.Parse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture).Trim()),
            };
        }
        catch (FormatException)
        {
            throw new SqlError(245, $"Column {column}: conversion of '{v}' to a number failed.");
        }
    }
}
