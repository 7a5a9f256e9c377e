// Stand-in for SQL Server's query engine, written for this project (not Microsoft's code): runs the T-SQL
// that EMRAgent sends on SQLite after a small textual rewrite, with a few SQL Server functions registered.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace EMRServer;

enum ColType { TinyInt, SmallInt, Int, BigInt, Bit, DateTime, NVarChar }

/// <summary>One statement's outcome: a result set (Names != null), or a row count (-1 when it has none).</summary>
sealed class StatementResult
{
    public string[] Names;
    public ColType[] Types;
    public List<object[]> Rows;
    public int Count = -1;
    public int CurCmd;
}

static class SqlEngine
{
    const RegexOptions IC = RegexOptions.IgnoreCase;

    /// <summary>Runs a T-SQL text (one or more statements) with named arguments (keys without '@', lower case).
    /// Parameters that the text uses but the caller did not send are bound as NULL.</summary>
    public static List<StatementResult> Run(SqliteConnection db, string catalog, string tsql, IDictionary<string, object> args)
    {
        object Arg(string name) => args.TryGetValue(name.TrimStart('@').ToLowerInvariant(), out var v) ? v : null;
        var results = new List<StatementResult>();
        foreach (var (sql, parameters) in TSql.ToSqlite(tsql, catalog))
        {
            // A SET statement is not executed here. It only adds an empty result with no row
            // count, whereas SQL Server applies the option to the session.
            if (Regex.IsMatch(sql, @"^\s*SET\s", IC)) { results.Add(new StatementResult()); continue; }
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            // Each @name found in the statement is bound, as NULL when the caller sent no such
            // argument. SQL Server instead reports an undeclared variable or a parameter that was
            // not supplied.
            foreach (var name in parameters.Distinct())
                cmd.Parameters.AddWithValue(name, ToSqlite(Arg(name)));
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
                int curCmd = verb switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
                results.Add(new StatementResult { CurCmd = curCmd, Count = curCmd == 0 ? -1 : reader.RecordsAffected });
                continue;
            }
            int n = reader.FieldCount;
            var result = new StatementResult { Names = new string[n], Types = new ColType[n], Rows = new List<object[]>(), CurCmd = 0xC1 };
            var declared = new string[n];
            for (int i = 0; i < n; i++)
            {
                result.Names[i] = reader.GetName(i);
                try { declared[i] = reader.GetDataTypeName(i); } catch (InvalidOperationException) { declared[i] = ""; }
            }
            while (reader.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                result.Rows.Add(row);
            }
            for (int i = 0; i < n; i++) result.Types[i] = TypeOf(declared[i], result.Rows, i);
            result.Count = result.Rows.Count;
            results.Add(result);
        }
        return results;
    }

    /// <summary>The TDS type of a result column: from the SQL Server type name the column was declared with
    /// in sql/*/schema.sql, or, for computed values (SQLite then reports INTEGER/TEXT), from the values themselves.</summary>
    static ColType TypeOf(string declared, List<object[]> rows, int col)
    {
        switch ((declared ?? "").ToUpperInvariant())
        {
            case "TINYINT": return ColType.TinyInt;
            case "SMALLINT": return ColType.SmallInt;
            case "INT": return ColType.Int;
            case "BIGINT": return ColType.BigInt;
            case "BIT": return ColType.Bit;
            case "DATETIME": return ColType.DateTime;
            case "NVARCHAR": return ColType.NVarChar;
        }
        var values = rows.Select(r => r[col]).Where(v => v != null).ToList();
        // A computed column's type comes from its values here, so an empty or all-NULL column is
        // nvarchar and integers are int or bigint by range. SQL Server types the column from the
        // expression.
        if (values.Count == 0 || values.Any(v => v is string)) return ColType.NVarChar;
        return values.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue) ? ColType.Int : ColType.BigInt;
    }

    /// <summary>A parameter value as SQLite stores it; dates as text ('yyyy-MM-dd HH:mm:ss').</summary>
    static object ToSqlite(object v) => v switch
    {
        null => DBNull.Value,
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        _ => v,
    };
}

/// <summary>The textual T-SQL → SQLite rewrite. String literals are masked first so that only code is rewritten.</summary>
static class TSql
{
    const RegexOptions IC = RegexOptions.IgnoreCase;
    const char Open = '\uE000', Close = '\uE001';

    public static List<(string Sql, List<string> Parameters)> ToSqlite(string tsql, string catalog)
    {
        var literals = new List<string>();
        string s = Mask(tsql, literals);

        // [OneClick].[dbo].X -> X in its own catalog, OneClickLog.dbo.X -> OneClickLog.X; [dbo].X / dbo.X -> X
        s = Regex.Replace(s, @"(\[[^\]]+\]|\b[\p{L}_][\p{L}\p{N}_]*)\s*\.\s*(\[dbo\]|\bdbo\b)\s*\.\s*", m =>
        {
            string db = m.Groups[1].Value.Trim('[', ']');
            return db.Equals(catalog, StringComparison.OrdinalIgnoreCase) ? "" : m.Groups[1].Value + ".";
        }, IC);
        s = Regex.Replace(s, @"(\[dbo\]|\bdbo\b)\s*\.\s*", "", IC);
        s = Concatenation(s);
        s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", IC);
        s = Regex.Replace(s, @"\b(DATEADD|DATEDIFF)\s*\(\s*([A-Za-z]+)\s*,", "$1('$2',", IC);
        s = Regex.Replace(s, @"\bCONVERT\s*\(\s*\w+\s*(?:\(\s*(\w+)\s*\))?\s*,",
            m => $"CONVERT({(int.TryParse(m.Groups[1].Value, out int n) ? n : -1)},", IC);
        s = CastToText(s);
        s = Top(s);
        s = Regex.Replace(s, @"\[([\p{L}\p{N}_]+)\]\s*\(", "$1(");

        var statements = new List<(string, List<string>)>();
        foreach (var part in s.Split(';'))
        {
            if (part.Trim().Length == 0) continue;
            var names = Regex.Matches(part, @"(?<![\p{L}\p{N}_@#$])@[\p{L}\p{N}_#$]+").Select(m => m.Value).ToList();
            string sql = Regex.Replace(part, $"{Open}(\\d+){Close}", m => literals[int.Parse(m.Groups[1].Value)]);
            statements.Add((sql.Trim(), names));
        }
        return statements;
    }

    /// <summary>Replaces each string literal ('..' or N'..') by a numbered marker and each comment by a space;
    /// [bracketed] and "quoted" names are copied as they are.</summary>
    static string Mask(string s, List<string> literals)
    {
        var o = new System.Text.StringBuilder();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
            {
                while (i < s.Length && s[i] != '\n') i++;
                o.Append(' ');
            }
            else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? s.Length : end + 2;
                o.Append(' ');
            }
            else if (c == '[' || c == '"')
            {
                int end = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                end = end < 0 ? s.Length : end + 1;
                o.Append(s, i, end - i);
                i = end;
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''
                                   && (i == 0 || !(char.IsLetterOrDigit(s[i - 1]) || s[i - 1] == '_'))))
            {
                int start = c == '\'' ? i : i + 1, j = start + 1;
                while (j < s.Length && !(s[j] == '\'' && (j + 1 >= s.Length || s[j + 1] != '\''))) j += s[j] == '\'' ? 2 : 1;
                j = Math.Min(j + 1, s.Length);
                o.Append(Open).Append(literals.Count).Append(Close);
                literals.Add(s.Substring(start, j - start));
                i = j;
            }
            else { o.Append(c); i++; }
        }
        return o.ToString();
    }

    /// <summary>'+' becomes '||' where it joins strings: next to a string literal.</summary>
    static string Concatenation(string s)
    {
        var o = new System.Text.StringBuilder(s);
        for (int i = s.Length - 1; i >= 0; i--)
        {
            if (s[i] != '+') continue;
            int p = i - 1, q = i + 1;
            while (p >= 0 && char.IsWhiteSpace(s[p])) p--;
            while (q < s.Length && char.IsWhiteSpace(s[q])) q++;
            if ((p >= 0 && s[p] == Close) || (q < s.Length && s[q] == Open)) { o.Remove(i, 1); o.Insert(i, "||"); }
        }
        return o.ToString();
    }

    /// <summary>CAST(x AS TIME) keeps the text form (SQLite would turn it into a number).</summary>
    static string CastToText(string s)
    {
        var casts = Regex.Matches(s, @"\bCAST\s*\(", IC).Reverse();
        foreach (Match m in casts)
        {
            int open = m.Index + m.Length - 1, close = MatchingParen(s, open);
            if (close < 0) continue;
            string inner = s.Substring(open + 1, close - open - 1);
            string fixedInner = Regex.Replace(inner, @"\s+AS\s+TIME\s*$", " AS TEXT", IC);
            s = s.Substring(0, open + 1) + fixedInner + s.Substring(close);
        }
        return s;
    }

    /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT (n) at the end of that SELECT.</summary>
    static string Top(string s)
    {
        var top = new Regex(@"\bSELECT\s+TOP\s*\(", IC);
        for (var m = top.Match(s); m.Success; m = top.Match(s, m.Index + 6))
        {
            int p = m.Index + m.Length - 1, exprEnd = MatchingParen(s, p) + 1;
            string expr = s.Substring(p, exprEnd - p);
            int depth = 0, end = exprEnd;
            for (; end < s.Length; end++)
            {
                if (s[end] == '(') depth++;
                else if (s[end] == ')' && depth-- == 0) break;
                else if (s[end] == ';' && depth == 0) break;
            }
            s = s.Substring(0, m.Index) + "SELECT " + s.Substring(exprEnd, end - exprEnd).TrimEnd()
                + " LIMIT " + expr + " " + s.Substring(end);
        }
        return s;
    }

    static int MatchingParen(string s, int open)
    {
        for (int i = open, depth = 0; i < s.Length; i++)
        {
            if (s[i] == '(') depth++;
            else if (s[i] == ')' && --depth == 0) return i;
        }
        return -1;
    }
}

/// <summary>SQL Server functions the program's statements use, as SQLite functions. Dates are text.</summary>
static class SqlFunctions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyyMMdd", "yyyyMMddHHmmss", "yyyyMMdd HH:mm:ss",
    };
    static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "HH:mm:ss.FFFFFFF", "H:mm", "H:mm:ss" };

    static bool IsNull(object v) => v == null || v is DBNull;
    static string Text(object v) => IsNull(v) ? null : Convert.ToString(v, Inv);
    static long Long(object v) => v is string s ? long.Parse(s.Trim(), Inv) : Convert.ToInt64(v, Inv);
    public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", Inv);

    /// <summary>Reads a date/time kept as text; timeOnly tells 'HH:mm[:ss]' (date 1900-01-01) from a full date.</summary>
    public static bool TryDate(object v, out DateTime date, out bool timeOnly)
    {
        timeOnly = false;
        date = default;
        if (v is DateTime dt) { date = dt; return true; }
        string s = Text(v)?.Trim();
        if (string.IsNullOrEmpty(s)) return false;
        if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out date)) return true;
        if (!DateTime.TryParseExact(s, TimeFormats, Inv, DateTimeStyles.None, out var t)) return false;
        date = new DateTime(1900, 1, 1) + t.TimeOfDay;
        timeOnly = true;
        return true;
    }

    public static void Register(SqliteConnection db, string clientHost)
    {
        db.CreateFunction("LEN", (object s) => IsNull(s) ? null : (object)(long)Text(s).TrimEnd(' ').Length);
        // A negative length gives an empty string here, and RIGHT does the same, where SQL Server
        // raises an invalid length error.
        db.CreateFunction("LEFT", (object s, object n) =>
            IsNull(s) || IsNull(n) ? null : Text(s).Substring(0, (int)Math.Clamp(Long(n), 0, Text(s).Length)));
        db.CreateFunction("RIGHT", (object s, object n) =>
        {
            if (IsNull(s) || IsNull(n)) return null;
            string t = Text(s);
            int k = (int)Math.Clamp(Long(n), 0, t.Length);
            return t.Substring(t.Length - k);
        });
        db.CreateFunction("STUFF", (object s, object start, object length, object insert) =>
        {
            if (IsNull(s) || IsNull(start) || IsNull(length)) return null;
            string t = Text(s);
            long from = Long(start) - 1, count = Long(length);
            if (from < 0 || from >= t.Length || count < 0) return null;
            return t.Substring(0, (int)from) + (Text(insert) ?? "") + t.Substring((int)Math.Min(t.Length, from + count));
        });
        // The date is text to whole seconds, while SQL Server's GETDATE returns a datetime with
        // milliseconds.
        db.CreateFunction("GETDATE", () => FormatDate(DateTime.Now));
        db.CreateFunction("GET_HOST_INFO", () => clientHost);
        // Only the day, minute and second dateparts, spelt out, are accepted. SQL Server also
        // takes year, month, hour and the other dateparts, and their abbreviations.
        db.CreateFunction("DATEADD", (object unit, object number, object value) =>
        {
            if (IsNull(number) || !TryDate(value, out var d, out bool timeOnly)) return null;
            long n = Long(number);
            d = Text(unit).ToLowerInvariant() switch
            {
                "day" => d.AddDays(n),
                "minute" => d.AddMinutes(n),
                "second" => d.AddSeconds(n),
                _ => throw new ArgumentException($"DATEADD: unsupported datepart {unit}"),
            };
            return timeOnly ? d.TimeOfDay.ToString(@"hh\:mm\:ss") : FormatDate(d);
        });
        // Only the day datepart is accepted, unlike SQL Server, which supports all dateparts here.
        db.CreateFunction("DATEDIFF", (object unit, object from, object to) =>
        {
            if (!TryDate(from, out var a, out _) || !TryDate(to, out var b, out _)) return null;
            if (!Text(unit).Equals("day", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException($"DATEDIFF: unsupported datepart {unit}");
            return (object)(long)(b.Date - a.Date).TotalDays;
        });
        // CONVERT(varchar(n), value, style); the rewrite turns CONVERT(varchar(10), x, 120) into CONVERT(10, x, 120).
        // Style 8 / 108 gives the time (HH:mm:ss), any other the date and time (120: yyyy-MM-dd HH:mm:ss).
        db.CreateFunction("CONVERT", (object length, object v, object style) =>
        {
            if (IsNull(v)) return null;
            // Any style other than 8 or 108 gives yyyy-MM-dd HH:mm:ss, where SQL Server formats
            // each style its own way, for example 101 as mm/dd/yyyy.
            string s = TryDate(v, out var d, out _)
                ? d.ToString(Long(style) is 8 or 108 ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss", Inv)
                : Text(v);
            int n = (int)Long(length);
            return n > 0 && s.Length > n ? s.Substring(0, n) : s;
        });
    }
}
