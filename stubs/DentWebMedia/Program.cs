// Stand-in for DentWeb's DentWebMedia.exe, written for this project from how the program calls it
// (PelraLio/DentWeb.cs): it checks a patient in or writes a reservation in the DentWeb database
// (the SQL Server stand-in of stubs/EMRServer) and reports the result as its exit code.
//   DentWebMedia.exe Accept ID|SSN|PHONE <value>
//   DentWebMedia.exe Reserve C|U|D "<json file>"
// Exit codes: 1 done, 2 already checked in today, -1 database not reachable, -10 wrong number of
// arguments, -11 unknown second argument, -12 bad third argument, -13 no such patient/reservation.
// The database is the connection string "DentWeb" of DentWebMedia.exe.config, else 127.0.0.1,1436.
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

static class Program
{
    const string DefaultDb = "Data Source=127.0.0.1,1436;Initial Catalog=DentWeb;User ID=dwpublic;Password=dwpublic";

    static int Main(string[] args)
    {
        if (args.Length != 3) return -10;
        SqlConnection db;
        try
        {
            db = new SqlConnection(ConfigurationManager.ConnectionStrings["DentWeb"]?.ConnectionString ?? DefaultDb);
            db.Open();
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return -1;
        }
        using (db)
        {
            switch (args[0])
            {
                case "Accept": return Accept(db, args[1], args[2]);
                case "Reserve": return Reserve(db, args[1], args[2]);
                default: return -11;
            }
        }
    }

    static int Accept(SqlConnection db, string kind, string value)
    {
        string digits = new string(value.Where(char.IsDigit).ToArray());
        string where;
        switch (kind)
        {
            case "ID": where = "n환자ID = @v"; if (digits != value || digits.Length == 0) return -12; break;
            case "SSN": where = "sz주민번호 = @v"; if (digits.Length != 13) return -12; value = digits; break;
            case "PHONE": where = "REPLACE(sz휴대폰번호, '-', '') = @v"; if (digits.Length < 10 || digits.Length > 11) return -12; value = digits; break;
            default: return -11;
        }

        int patientId; short doctor;
        using (var cmd = Command(db, $"SELECT n환자ID, n담당의사 FROM TB_환자 WHERE {where}", ("@v", value)))
        using (var dr = cmd.ExecuteReader())
        {
            if (!dr.Read()) return -13;
            patientId = Convert.ToInt32(dr[0]);
            doctor = Convert.ToInt16(dr[1]);
        }

        var now = DateTime.Now;
        using (var cmd = Command(db, "SELECT count(*) FROM TB_접수 WHERE n환자ID = @id AND sz접수시각 LIKE @today + '%'",
                                 ("@id", patientId), ("@today", now.ToString("yyyyMMdd"))))
        {
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) return 2;
        }

        using (var cmd = Command(db, @"INSERT INTO TB_접수(n환자ID, sz접수시각, n상태, n담당의사, n담당직원, n체어, sz접수내용, sz예약시각, b신환여부)
                                      VALUES(@id, @time, 0, @doctor, 0, 0, '', '', 0)",
                                 ("@id", patientId), ("@time", now.ToString("yyyyMMddHHmmss")), ("@doctor", doctor)))
        {
            cmd.ExecuteNonQuery();
        }
        return 1;
    }

    static int Reserve(SqlConnection db, string action, string file)
    {
        if (action != "C" && action != "U" && action != "D") return -11;
        JObject rsv;
        try { rsv = JObject.Parse(File.ReadAllText(file)); }
        catch { return -12; }

        var values = new (string, object)[]
        {
            ("@id", (int)rsv["ID"]), ("@pt", (int)rsv["PtID"]), ("@time", ((DateTime)rsv["RsvTime"]).ToString("yyyyMMddHHmm")),
            ("@doctor", (short)rsv["Doctor"]), ("@duration", (int)rsv["Duration"]), ("@type", (byte)rsv["RsvType"]),
            ("@status", (byte)rsv["Status"]), ("@content", (string)rsv["Content"] ?? ""), ("@memo", (string)rsv["Memo"] ?? ""),
            ("@newName", (string)rsv["NewPatientName"] ?? ""), ("@newPhone", (string)rsv["NewPatientPhone"] ?? "")
        };

        if (action != "D" && (int)rsv["PtID"] != 0)
        {
            using (var cmd = Command(db, "SELECT count(*) FROM TB_환자 WHERE n환자ID = @pt", ("@pt", (int)rsv["PtID"])))
            {
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0) return -13;
            }
        }

        string sql;
        switch (action)
        {
            case "C":
                sql = @"INSERT INTO TB_예약(n환자ID, sz예약시각, n담당의사, n소요시간, n예약종류, n이행현황, sz예약내용, sz메모, sz신환이름, sz신환전화)
                        VALUES(@pt, @time, @doctor, @duration, @type, @status, @content, @memo, @newName, @newPhone)";
                break;
            case "U":
                sql = @"UPDATE TB_예약 SET n환자ID = @pt, sz예약시각 = @time, n담당의사 = @doctor, n소요시간 = @duration, n예약종류 = @type,
                        n이행현황 = @status, sz예약내용 = @content, sz메모 = @memo WHERE nID = @id";
                break;
            default:
                sql = "DELETE FROM TB_예약 WHERE nID = @id";
                break;
        }
        using (var cmd = Command(db, sql, values))
        {
            return cmd.ExecuteNonQuery() > 0 ? 1 : -13;
        }
    }

    static SqlCommand Command(SqlConnection db, string sql, params (string Name, object Value)[] parameters)
    {
        var cmd = new SqlCommand(sql, db);
        foreach (var p in parameters.Where(p => sql.Contains(p.Name)))
            cmd.Parameters.AddWithValue(p.Name, p.Value);
        return cmd;
    }
}
