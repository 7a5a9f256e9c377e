// Stand-in for SQL Server's query engine, written for this project (not Microsoft's code): runs the T-SQL
// that EMRAgent sends on SQLite after a small textual rewrite, with a few SQL Server functions registered.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace EMRServer;

enum ColType { TinyInt, SmallInt, Int, BigInt, Bit, Float, DateTime, NVarChar, NVarCharMax, VarBinary }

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
        foreach (var (sql, parameters) in TSql.ToSqlite(tsql, catalog, n => Arg(n) is string))
        {
            if (Regex.IsMatch(sql, @"^\s*SET\s", IC)) { results.Add(new StatementResult()); continue; }
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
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

    /// <summary>The TDS type of a result column: from the SQL Server type name the column was declared with,
    /// or, for computed values (SQLite then reports INTEGER/REAL/TEXT/BLOB), from the values themselves.</summary>
    static ColType TypeOf(string declared, List<object[]> rows, int col)
    {
        bool longText = rows.Any(r => r[col] is string s && s.Length > 4000);
        switch ((declared ?? "").ToUpperInvariant())
        {
            case "TINYINT": return ColType.TinyInt;
            case "SMALLINT": return ColType.SmallInt;
            case "INT": return ColType.Int;
            case "BIGINT": return ColType.BigInt;
            case "BIT": return ColType.Bit;
            case "FLOAT": case "DOUBLE": case "DECIMAL": case "NUMERIC": case "MONEY": return ColType.Float;
            case "DATETIME": case "DATETIME2": case "SMALLDATETIME": case "DATE": return ColType.DateTime;
            case "NVARCHAR": case "VARCHAR": case "NCHAR": case "CHAR": case "NTEXT":
                return longText ? ColType.NVarCharMax : ColType.NVarChar;
            case "VARBINARY": case "BINARY": case "IMAGE": return ColType.VarBinary;
        }
        var values = rows.Select(r => r[col]).Where(v => v != null).ToList();
        if (values.Count == 0 || values.Any(v => v is string)) return longText ? ColType.NVarCharMax : ColType.NVarChar;
        if (values.Any(v => v is byte[])) return ColType.VarBinary;
        if (values.Any(v => v is double)) return ColType.Float;
        return values.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue) ? ColType.Int : ColType.BigInt;
    }

    /// <summary>A parameter value as SQLite stores it; dates and times as text ('yyyy-MM-dd HH:mm:ss', 'HH:mm:ss').</summary>
    static object ToSqlite(object v) => v switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        byte or short or int or long => Convert.ToInt64(v),
        float or double or decimal => Convert.ToDouble(v, CultureInfo.InvariantCulture),
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        DateTimeOffset o => o.DateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        TimeSpan t => t.ToString(@"hh\:mm\:ss"),
        Guid g => g.ToString(),
        _ => v,
    };
}

/// <summary>The textual T-SQL → SQLite rewrite. String literals are masked first so that only code is rewritten.</summary>
static class TSql
{
    const RegexOptions IC = RegexOptions.IgnoreCase;
    const char Open = '\uE000', Close = '\uE001';

    public static List<(string Sql, List<string> Parameters)> ToSqlite(string tsql, string catalog, Func<string, bool> isStringParam)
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
        s = Concatenation(s, isStringParam);
        s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", IC);
        s = Regex.Replace(s, @"\b(DATEADD|DATEDIFF|DATEPART)\s*\(\s*([A-Za-z]+)\s*,", "$1('$2',", IC);
        s = Regex.Replace(s, @"\bCONVERT\s*\(\s*(\w+)\s*(?:\(\s*(\w+)\s*\))?\s*,",
            m => $"CONVERT('{m.Groups[1].Value}', {(int.TryParse(m.Groups[2].Value, out int n) ? n : -1)},", IC);
        s = CastToText(s);
        s = Top(s);
        s = Regex.Replace(s, @"\[([\p{L}\p{N}_]+)\]\s*\(", "$1(");
        s = Regex.Replace(s, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", IC);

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

    /// <summary>'+' becomes '||' where it joins strings: next to a string literal, or between two string parameters.</summary>
    static string Concatenation(string s, Func<string, bool> isStringParam)
    {
        var o = new System.Text.StringBuilder(s);
        for (int i = s.Length - 1; i >= 0; i--)
        {
            if (s[i] != '+') continue;
            int p = i - 1, q = i + 1;
            while (p >= 0 && char.IsWhiteSpace(s[p])) p--;
            while (q < s.Length && char.IsWhiteSpace(s[q])) q++;
            bool literal = (p >= 0 && s[p] == Close) || (q < s.Length && s[q] == Open);
            var before = Regex.Match(s.Substring(0, p + 1), @"@[\p{L}\p{N}_#$]+$");
            var after = Regex.Match(s.Substring(q), @"^@[\p{L}\p{N}_#$]+");
            bool parameters = before.Success && after.Success && isStringParam(before.Value) && isStringParam(after.Value);
            if (literal || parameters) { o.Remove(i, 1); o.Insert(i, "||"); }
        }
        return o.ToString();
    }

    /// <summary>CAST(x AS TIME/DATE/DATETIME) keeps the text form (SQLite would turn it into a number).</summary>
    static string CastToText(string s)
    {
        var casts = Regex.Matches(s, @"\bCAST\s*\(", IC).Reverse();
        foreach (Match m in casts)
        {
            int open = m.Index + m.Length - 1, close = MatchingParen(s, open);
            if (close < 0) continue;
            string inner = s.Substring(open + 1, close - open - 1);
            string fixedInner = Regex.Replace(inner, @"\s+AS\s+(TIME|DATE|DATETIME2?|SMALLDATETIME)\s*(\(\s*\d+\s*\))?\s*$", " AS TEXT", IC);
            s = s.Substring(0, open + 1) + fixedInner + s.Substring(close);
        }
        return s;
    }

    /// <summary>SELECT TOP (n) ... / TOP n ... becomes SELECT ... LIMIT (n) at the end of that SELECT.</summary>
    static string Top(string s)
    {
        var top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\b\s*", IC);
        for (var m = top.Match(s); m.Success; m = top.Match(s, m.Index + 6))
        {
            int p = m.Index + m.Length, exprEnd;
            string expr;
            if (p < s.Length && s[p] == '(')
            {
                exprEnd = MatchingParen(s, p) + 1;
                expr = s.Substring(p, exprEnd - p);
            }
            else
            {
                expr = Regex.Match(s.Substring(p), @"^\d+").Value;
                exprEnd = p + expr.Length;
            }
            int depth = 0, end = exprEnd;
            for (; end < s.Length; end++)
            {
                if (s[end] == '(') depth++;
                else if (s[end] == ')' && depth-- == 0) break;
                else if (s[end] == ';' && depth == 0) break;
            }
            s = s.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + s.Substring(exprEnd, end - exprEnd).TrimEnd()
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
        db.CreateFunction("CHARINDEX", (object[] a) =>
        {
            if (a.Length < 2 || IsNull(a[0]) || IsNull(a[1])) return null;
            int from = a.Length > 2 && !IsNull(a[2]) ? (int)Math.Max(0, Long(a[2]) - 1) : 0;
            string t = Text(a[1]);
            return (object)(long)(from > t.Length ? 0 : t.IndexOf(Text(a[0]), from, StringComparison.OrdinalIgnoreCase) + 1);
        });
        db.CreateFunction("GETDATE", () => FormatDate(DateTime.Now));
        db.CreateFunction("SYSDATETIME", () => FormatDate(DateTime.Now));
        db.CreateFunction("GET_HOST_INFO", () => clientHost);
        db.CreateFunction("DATEADD", (object unit, object number, object value) =>
        {
            if (IsNull(number) || !TryDate(value, out var d, out bool timeOnly)) return null;
            long n = Long(number);
            d = Unit(unit) switch
            {
                "year" => d.AddYears((int)n),
                "month" => d.AddMonths((int)n),
                "week" => d.AddDays(7 * n),
                "day" => d.AddDays(n),
                "hour" => d.AddHours(n),
                "minute" => d.AddMinutes(n),
                "second" => d.AddSeconds(n),
                "millisecond" => d.AddMilliseconds(n),
                _ => throw new ArgumentException($"DATEADD: unsupported datepart {unit}"),
            };
            return timeOnly ? d.TimeOfDay.ToString(@"hh\:mm\:ss") : FormatDate(d);
        });
        db.CreateFunction("DATEDIFF", (object unit, object from, object to) =>
        {
            if (!TryDate(from, out var a, out _) || !TryDate(to, out var b, out _)) return null;
            return (object)(Unit(unit) switch
            {
                "year" => (long)(b.Year - a.Year),
                "month" => (long)(b.Year * 12 + b.Month - a.Year * 12 - a.Month),
                "week" => (long)Math.Floor((b.Date - a.Date).TotalDays / 7),
                "day" => (long)(b.Date - a.Date).TotalDays,
                "hour" => (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour,
                "minute" => (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute,
                "second" => (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond,
                _ => throw new ArgumentException($"DATEDIFF: unsupported datepart {unit}"),
            });
        });
        db.CreateFunction("DATEPART", (object unit, object value) =>
        {
            if (!TryDate(value, out var d, out _)) return null;
            return (object)(long)(Unit(unit) switch
            {
                "year" => d.Year, "month" => d.Month, "day" => d.Day, "hour" => d.Hour, "minute" => d.Minute,
                "second" => d.Second, "weekday" => (int)d.DayOfWeek + 1,
                _ => throw new ArgumentException($"DATEPART: unsupported datepart {unit}"),
            });
        });
        // CONVERT(type, length, value [, style]); the rewrite turns CONVERT(varchar(10), x, 120) into CONVERT('varchar', 10, x, 120)
        db.CreateFunction("CONVERT", (object[] a) =>
        {
            string type = Text(a[0]).ToLowerInvariant();
            int length = (int)Long(a[1]);
            object v = a[2];
            object style = a.Length > 3 ? a[3] : null;
            if (IsNull(v)) return null;
            if (type.Contains("char") || type.Contains("text"))
            {
                string s = !IsNull(style) && TryDate(v, out var d, out _)
                    ? d.ToString(Long(style) switch
                    {
                        8 or 108 or 24 => "HH:mm:ss",
                        23 => "yyyy-MM-dd",
                        112 => "yyyyMMdd",
                        111 => "yyyy/MM/dd",
                        102 => "yyyy.MM.dd",
                        121 or 21 or 126 => "yyyy-MM-dd HH:mm:ss.fff",
                        _ => "yyyy-MM-dd HH:mm:ss",
                    }, Inv)
                    : v is double x ? x.ToString("R", Inv) : Text(v);
                return length > 0 && s.Length > length ? s.Substring(0, length) : s;
            }
            if (type is "int" or "bigint" or "smallint" or "tinyint") return Long(v);
            if (type is "bit") return Long(v) != 0 ? 1L : 0L;
            if (type is "float" or "real" or "decimal" or "numeric" or "money") return Convert.ToDouble(v, Inv);
            if (type is "time") return TryDate(v, out var t, out _) ? t.TimeOfDay.ToString(@"hh\:mm\:ss") : null;
            if (type is "date") return TryDate(v, out var dd, out _) ? dd.ToString("yyyy-MM-dd", Inv) : null;
            if (type.Contains("date")) return TryDate(v, out var dt, out _) ? FormatDate(dt) : null;
            return v;
        });
    }

    static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;

    static string Unit(object unit) => Text(unit).ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year",
        "m" or "mm" or "month" => "month",
        "wk" or "ww" or "week" => "week",
        "d" or "dd" or "day" or "dy" or "y" or "dayofyear" => "day",
        "hh" or "hour" => "hour",
        "mi" or "n" or "minute" => "minute",
        "s" or "ss" or "second" => "second",
        "ms" or "millisecond" => "millisecond",
        "dw" or "weekday" => "weekday",
        var other => other,
    };
}
