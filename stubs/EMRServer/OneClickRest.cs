// Stand-in for the OneClick chart's REST server (the kiosk API), written for this project from how
// EMRAgent's OneClick.cs calls it; not the vendor's code. It works on the OneClick SQLite file that the
// SQL Server stand-in serves, so check-ins and patients made here show in SP_MOBILE_ACCEPT_OE and
// SP_MOBILE_PATIENT.
//   GET  /REST/echo/{msg}                 {"Result": msg}
//   POST /REST/kiosk/patlist              {kioskno, patid (patient id or 13-digit resident number), isResvMemo}
//   POST /REST/kiosk/accept               {kioskno, patid, isResvMemo, isIdentify}: check in for today
//   POST /REST/kiosk/newpatientaccept     {kioskno, patnm, jumin1, jumin2, telno, isSmsRecv, address1, address2,
//                                          zipcode, signatureData, signWidth, signHeight, isIdentify, isResvMemo}
// Replies: msgcode "0000" done, "0001" refused (msgnm says why), "0002" already there (checked in today /
// registered before); keys msgcode, msgnm, kioskno, list[{patid, patnm, jumin1, jumin2, telno, IsIdentify}],
// acceptid, patid, patnm, jumin1, jumin2.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace EMRServer;

sealed class OneClickRest
{
    const string NoPatient = "환자정보가 존재하지 않습니다.";
    const string BadJumin = "주민등록번호가 유효하지 않습니다.";

    readonly string dbFile;
    readonly object gate = new();

    public OneClickRest(string dbFile) => this.dbFile = dbFile;

    sealed record Patient(long Id, string Name, string ResiNo, string Mobile);

    /// <summary>Answers a /REST/ request, or null when the path is not one of its endpoints.</summary>
    public Reply Handle(string method, string path, string body)
    {
        if (!path.StartsWith("/REST/", StringComparison.OrdinalIgnoreCase)) return null;
        string route = path.Substring("/REST/".Length).TrimEnd('/');
        if (method == "GET" && route.StartsWith("echo/", StringComparison.OrdinalIgnoreCase))
            return new Reply(200, new JsonObject { ["Result"] = Uri.UnescapeDataString(route.Substring(5)) });
        if (method != "POST") return null;
        route = route.ToLowerInvariant();
        if (route is not ("kiosk/patlist" or "kiosk/accept" or "kiosk/newpatientaccept")) return null;

        JsonObject req;
        try { req = HttpStubs.Parse(body) as JsonObject; }
        catch (JsonException) { req = null; }
        if (req == null)
            return new Reply(400, new JsonObject { ["msgcode"] = "9001", ["msgnm"] = "요청 형식이 올바르지 않습니다." });

        lock (gate)
        {
            using var db = new SqliteConnection($"Data Source={dbFile};Pooling=False");
            db.Open();
            using var tx = db.BeginTransaction();
            var reply = route switch
            {
                "kiosk/patlist" => PatList(db, req),
                "kiosk/accept" => Accept(db, req),
                _ => NewPatientAccept(db, req)
            };
            tx.Commit();
            return new Reply(200, reply);
        }
    }

    static JsonObject PatList(SqliteConnection db, JsonObject req)
    {
        var found = Find(db, HttpStubs.Text(req, "patid"));
        var reply = Answer(found.Count > 0 ? "0000" : "0001", found.Count > 0 ? "정상" : NoPatient, req);
        reply["list"] = List(found, req);
        return reply;
    }

    static JsonObject Accept(SqliteConnection db, JsonObject req)
    {
        var found = Find(db, HttpStubs.Text(req, "patid"));
        if (found.Count == 0)
        {
            var none = Answer("0001", NoPatient, req);
            none["list"] = new JsonArray();
            return none;
        }
        var (acceptId, already) = CheckIn(db, found[0], HttpStubs.Text(req, "isResvMemo") == "Y", "O");
        var reply = already ? Answer("0002", "오늘 이미 접수되어 있습니다.", req) : Answer("0000", "접수되었습니다.", req);
        reply["acceptid"] = acceptId.ToString();
        reply["list"] = List(found, req);
        return reply;
    }

    static JsonObject NewPatientAccept(SqliteConnection db, JsonObject req)
    {
        string name = (HttpStubs.Text(req, "patnm") ?? "").Trim();
        string jumin1 = (HttpStubs.Text(req, "jumin1") ?? "").Trim();
        string jumin2 = (HttpStubs.Text(req, "jumin2") ?? "").Trim();
        if (!Regex.IsMatch(jumin1 + jumin2, "^[0-9]{13}$") || jumin1.Length != 6 || BirthDate(jumin1, jumin2) is not DateTime birth)
            return Answer("0001", BadJumin, req);
        if (name == "")
            return Answer("0001", "환자 이름이 없습니다.", req);
        bool resvMemo = HttpStubs.Text(req, "isResvMemo") == "Y";

        var existing = Find(db, jumin1 + jumin2);
        if (existing.Count > 0)
        {
            var (oldAccept, _) = CheckIn(db, existing[0], resvMemo, "O");
            var again = Answer("0002", "이미 등록된 환자입니다.", req);
            Fill(again, existing[0], oldAccept);
            return again;
        }

        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = @"INSERT INTO TB_PATIENT_INFO (chart_no, pnt_name, resi_no, sex, birth_date, mobile, zip_code, addr, detail_addr, sms_yn, reg_date)
                VALUES ((SELECT printf('%05d', COALESCE(MAX(CAST(chart_no AS INTEGER)), 0) + 1) FROM TB_PATIENT_INFO),
                        $name, $resi, $sex, $birth, $mobile, $zip, $addr1, $addr2, $sms, $now)";
            cmd.Parameters.AddWithValue("$name", name);
            cmd.Parameters.AddWithValue("$resi", jumin1 + jumin2);
            cmd.Parameters.AddWithValue("$sex", (jumin2[0] - '0') % 2 == 1 ? "M" : "F");
            cmd.Parameters.AddWithValue("$birth", birth.ToString("yyyy-MM-dd 00:00:00"));
            cmd.Parameters.AddWithValue("$mobile", Digits(HttpStubs.Text(req, "telno")));
            cmd.Parameters.AddWithValue("$zip", (object)HttpStubs.Text(req, "zipcode") ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$addr1", (object)HttpStubs.Text(req, "address1") ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$addr2", (object)HttpStubs.Text(req, "address2") ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$sms", HttpStubs.Text(req, "isSmsRecv") == "N" ? "N" : "Y");
            cmd.Parameters.AddWithValue("$now", Now());
            cmd.ExecuteNonQuery();
        }
        var patient = new Patient(Scalar(db, "SELECT last_insert_rowid()"), name, jumin1 + jumin2,
                                  Digits(HttpStubs.Text(req, "telno")));
        var (acceptId, _) = CheckIn(db, patient, resvMemo, "N");
        var reply = Answer("0000", "신환 등록 및 접수되었습니다.", req);
        Fill(reply, patient, acceptId);
        return reply;
    }

    /// <summary>The birth date a resident number gives (7th digit: 1 2 5 6 = 1900s, 3 4 7 8 = 2000s,
    /// 9 0 = 1800s), or null when its date part is not a date.</summary>
    static DateTime? BirthDate(string jumin1, string jumin2)
    {
        string century = jumin2[0] switch { '1' or '2' or '5' or '6' => "19", '3' or '4' or '7' or '8' => "20", _ => "18" };
        return DateTime.TryParseExact(century + jumin1, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
            ? d : null;
    }

    /// <summary>Patients (not deleted) by resident number (13 digits, dashes ignored) or by patient id.</summary>
    static List<Patient> Find(SqliteConnection db, string patid)
    {
        string key = (patid ?? "").Trim().Replace("-", "");
        var list = new List<Patient>();
        bool byResi = Regex.IsMatch(key, "^[0-9]{13}$");
        if (!byResi && !long.TryParse(key, out _)) return list;
        using var cmd = db.CreateCommand();
        cmd.CommandText = "SELECT pnt_uid, pnt_name, resi_no, mobile FROM TB_PATIENT_INFO WHERE delete_yn = 'N' AND " +
                          (byResi ? "resi_no = $key" : "pnt_uid = $key") + " ORDER BY pnt_uid";
        cmd.Parameters.AddWithValue("$key", byResi ? key : long.Parse(key));
        using var r = cmd.ExecuteReader();
        while (r.Read())
            list.Add(new Patient(r.GetInt64(0), r.GetString(1), r.IsDBNull(2) ? "" : r.GetString(2), r.IsDBNull(3) ? "" : r.GetString(3)));
        return list;
    }

    /// <summary>Checks a patient in for today, unless they already are: returns today's check-in id and
    /// whether it was there before. The doctor is today's reservation's, else the last visit's, else the
    /// first bookable doctor (each only while bookable).</summary>
    static (long AcceptId, bool Already) CheckIn(SqliteConnection db, Patient p, bool resvMemo, string newOld)
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = "SELECT accept_id FROM TB_ACCEPT WHERE pnt_uid = $p AND substr(accept_date, 1, 10) = $today ORDER BY accept_date DESC LIMIT 1";
            cmd.Parameters.AddWithValue("$p", p.Id);
            cmd.Parameters.AddWithValue("$today", today);
            if (cmd.ExecuteScalar() is long id) return (id, true);
        }

        long? rsvId = null, rsvDoctor = null;
        string rsvContents = null;
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = "SELECT rsv_identify_uid, doctor_uid, rsv_contents FROM TB_RESERVATION WHERE pnt_uid = $p AND substr(rsv_date, 1, 10) = $today ORDER BY rsv_date LIMIT 1";
            cmd.Parameters.AddWithValue("$p", p.Id);
            cmd.Parameters.AddWithValue("$today", today);
            using var r = cmd.ExecuteReader();
            if (r.Read())
            {
                rsvId = r.GetInt64(0);
                rsvDoctor = r.IsDBNull(1) ? null : r.GetInt64(1);
                rsvContents = r.IsDBNull(2) ? null : r.GetString(2);
            }
        }

        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = @"INSERT INTO TB_ACCEPT (accept_date, pnt_uid, accept_status, accept_seq, doctor_uid, remark, register_date,
                                                       rsv_identify_uid, rsv_contents, new_old, status_seq)
                SELECT $now, $p, 0, seq, (SELECT staff_uid FROM TB_STAFF_INFO
                                          WHERE delete_yn = 'N' AND resv_staff_yn = 'Y' AND position_cd IN (1, 2)
                                          ORDER BY staff_uid = $rsvDoctor DESC,
                                                   staff_uid = (SELECT doctor_uid FROM TB_ACCEPT WHERE pnt_uid = $p ORDER BY accept_date DESC LIMIT 1) DESC,
                                                   staff_uid
                                          LIMIT 1),
                       '키오스크 접수', $now, $rsvId, $rsvContents, $newOld, seq
                FROM (SELECT COALESCE(MAX(accept_seq), 0) + 1 AS seq FROM TB_ACCEPT WHERE substr(accept_date, 1, 10) = $today)";
            cmd.Parameters.AddWithValue("$now", Now());
            cmd.Parameters.AddWithValue("$p", p.Id);
            cmd.Parameters.AddWithValue("$today", today);
            cmd.Parameters.AddWithValue("$rsvDoctor", (object)rsvDoctor ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$rsvId", (object)rsvId ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$rsvContents", resvMemo && rsvContents != null ? rsvContents : DBNull.Value);
            cmd.Parameters.AddWithValue("$newOld", newOld);
            cmd.ExecuteNonQuery();
        }
        return (Scalar(db, "SELECT last_insert_rowid()"), false);
    }

    static long Scalar(SqliteConnection db, string sql)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        return (long)cmd.ExecuteScalar();
    }

    static string Digits(string text) => Regex.Replace(text ?? "", "[^0-9]", "");

    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    static JsonObject Answer(string code, string message, JsonObject req) =>
        new() { ["msgcode"] = code, ["msgnm"] = message, ["kioskno"] = HttpStubs.Text(req, "kioskno") };

    static JsonArray List(List<Patient> patients, JsonObject req)
    {
        var list = new JsonArray();
        foreach (var p in patients)
            list.Add(new JsonObject
            {
                ["patid"] = p.Id.ToString(),
                ["patnm"] = p.Name,
                ["jumin1"] = p.ResiNo.Length >= 6 ? p.ResiNo.Substring(0, 6) : p.ResiNo,
                ["jumin2"] = p.ResiNo.Length > 6 ? p.ResiNo.Substring(6) : "",
                ["telno"] = p.Mobile,
                ["IsIdentify"] = HttpStubs.Text(req, "isIdentify") ?? "N"
            });
        return list;
    }

    static void Fill(JsonObject reply, Patient p, long acceptId)
    {
        reply["acceptid"] = acceptId.ToString();
        reply["patid"] = p.Id.ToString();
        reply["patnm"] = p.Name;
        reply["jumin1"] = p.ResiNo.Length >= 6 ? p.ResiNo.Substring(0, 6) : p.ResiNo;
        reply["jumin2"] = p.ResiNo.Length > 6 ? p.ResiNo.Substring(6) : "";
    }
}
