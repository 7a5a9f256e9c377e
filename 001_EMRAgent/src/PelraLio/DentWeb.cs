/*
 * Implements IPelraLio against the EMR database and a companion executable. Read paths query
 * tables, views and stored procedures through Program.emrSQL. Check-ins and reservation create,
 * change and delete calls launch the executable and act on its exit code. GetHospitalTimeTable is
 * the shared gate: it merges weekly hours, listed holidays and regular closing days for one date,
 * and the check-in, reservation and slot methods consult it before anything else. Reservation
 * writes must first pass window, meal, doctor-absence, past-time and overlap checks built from
 * GetDoctorHolidays, GetReservations and IsReservationDuplicate.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using static EMRAgent.Common.Configs;
using EMRAgent.Controllers;
using EMRAgent.DataAccess.DentWeb.Models;
using EMRAgent.Helpers;
using EMRAgent.Interfaces;
using EMRAgent.Models;

namespace EMRAgent.PelraLio
{
    [System.Reflection.Obfuscation(Feature = "encrypt strings;rename", ApplyToMembers = true)]
    class DentWeb : IPelraLio
    {
        /// <summary>
        /// Connection string built once in the constructor from EMRServer.IP and EMRServer.Port,
        /// naming the instance and catalog written in the string, with MultipleActiveResultSets
        /// enabled.
        /// </summary>
        internal readonly string connStr;
        /// <summary>
        /// Full path of the executable that performs check-ins and reservation writes. Both
        /// launchers return 0 without starting anything when this file does not exist.
        /// </summary>
        private readonly string 덴트웹EXE경로;
        public DentWeb()
        {
            connStr = @"Data Source=" + EMRServer.IP + "\\DENTWEB," + EMRServer.Port+ @";Initial Catalog=DentWeb;User ID=dwpublic;Password=YOUR_DB_PASSWORD;MultipleActiveResultSets=True;";
            // Only the OS bitness is tested, not the process bitness, so a 32-bit agent on a
            // 64-bit OS still looks under the Program Files (x86) folder.
            if (Environment.Is64BitOperatingSystem)
                덴트웹EXE경로 = "C:\\Program Files (x86)\\DentWeb\\DentWebMedia.exe";
            else
                덴트웹EXE경로 = "C:\\Program Files\\DentWeb\\DentWebMedia.exe";
        }

        /// <summary>
        /// Check-in entry that first requires the request's HOSP_CRN to match MyHospital's,
        /// ignoring hyphens. It then reads today's time table, converts a QR request, and launches
        /// the executable. Every outcome carries the same fixed data object rather than a visit
        /// list, so the caller learns the result only from the response kind and message.
        /// </summary>
        public async Task<ApiResponse> AddRetreatmentFromToss(ReqPatient reqBody)
        {
            ApiResponse rtn;
            // Fixed payload returned with every response from this method; its code stays "N"
            // whatever the outcome.
            var data = new { code = "N" };
            try
            {
                // Hyphens are removed on both sides, so "123-45-67890" and "1234567890" count as
                // equal. A null HOSP_CRN on either side throws NullReferenceException, which the
                // general catch logs and rethrows.
                if (reqBody.HOSP_CRN.Replace("-","") != MyHospital.HOSP_CRN.Replace("-", ""))
                    return ApiResponse.Exception("사업자번호가 일치하지 않습니다.", "접수불가");

                // Check-in is always for today, so the time table is read for the current local
                // date whatever the request contains.
                DateTime rsvDate = DateTime.Now.Date;

                // The returned table decides whether today accepts check-ins at all; a listed
                // holiday or regular closing day overrides the weekday hours inside
                // GetHospitalTimeTable.
                var timeTable = await GetHospitalTimeTable(rsvDate);

                //문자열을 정수로 변경
                int rsvTerm = InputHelper.GetNum(timeTable.RSV_TERM, 1, 1000);
                // An empty HOSP_OPEN_TM means the settings row was missing or the weekday parse
                // failed and reset the table, so check-in stops before the executable is touched.
                if (string.IsNullOrEmpty(timeTable.HOSP_OPEN_TM))
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림");

                // Listed holidays, regular closing days and a weekday reported closed all arrive
                // with HOLIDAY_YN "Y" and a reason in HOLIDAY_NM, shown in brackets before the
                // formatted date.
                if (timeTable.HOLIDAY_YN == "Y")
                    return ApiResponse.Exception($"[{timeTable.HOLIDAY_NM}] " + rsvDate.ToString("yyyy년 MM월 dd일") + "은 진료 접수를 할 수 없습니다.", "접수불가");

                // A QR request carries a token in PAT_ID. It is verified through NHISLinkageHp
                // and, on success, rewritten into a JUMIN request so the launcher never sees the
                // QR form. A null ID_GB throws here and reaches the general catch.
                if (reqBody.ID_GB.Equals("QR"))
                {
                    var QRToken = reqBody.PAT_ID.Trim();
                    var NLHP = new NHISLinkageHp(MyHospital.HOSP_ID);
                    var nhisMessage = NLHP.QRCodeVerification(QRToken);
                    // A null verification result ends the request; the null message object is
                    // still passed as the response payload.
                    if (nhisMessage == null)
                    {
                        return ApiResponse.Exception<NHISMessage>("QR코드 본인확인 인증 요청작업 실패!!", "접수실패", nhisMessage);
                    }
                    else
                    {
                        // reqBody is changed in place, so the caller's object also leaves this
                        // method as a JUMIN request carrying the verified number in PAT_ID.
                        reqBody.ID_GB = "JUMIN";
                        reqBody.PAT_ID = nhisMessage.sujinjaJuminNo;
                    }
                }

                // Runs the executable synchronously and blocks until it exits; the exit code, not
                // an exception, reports what happened.
                var AcceptResult = AcceptDentwebEXE(reqBody);
                
                // Exit codes map to messages: 1 is success, 2 and -2 both mean a check-in already
                // exists today, and -1, -10, -11, -12 and -13 each get their own text. -12 is also
                // produced locally for a PAT_ID containing whitespace, control characters or
                // quotes. 0, returned when the executable is missing or fails to start, falls to
                // default.
                switch (AcceptResult)
                {
                    case 1:
                        return ApiResponse.Success(data);
                    case 2:
                        return ApiResponse.Except("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", data);
                    case -1:
                        return ApiResponse.Except("덴트웹 서버 IP 찾을 수 없습니다.<br>서버상태를 확인해 주세요.", "접수실패", data);
                    case -2:
                        return ApiResponse.Except("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", data);
                    case -10:
                        return ApiResponse.Except("인수 개수 올바르지 않습니다.<br>관리업체에 문의하세요.", "접수실패", data);
                    case -11:
                        return ApiResponse.Except("2번째 인수가 SSN, PHONE, CHART, ID 중 하나가 아닙니다.<br>관리업체에 문의하세요.", "접수실패", data);
                    case -12:
                        return ApiResponse.Except("3번째 인수 자릿수, ID 오류.<br>관리업체에 문의하세요.", "접수실패", data);
                    case -13:
                        // A missing patient is reported as an empty result rather than an
                        // exception response, so callers can tell it apart from executable
                        // failures.
                        return ApiResponse.Empty(data,"환자정보가 존재하지 않습니다.<br>데스크에 문의해 주세요.","접수실패");
                    default:
                        return ApiResponse.Except("진료접수 작업이 실패하였습니다.", "접수실패",data);
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException becomes an ordinary response carrying its message;
                // every other exception is logged with its stack trace and rethrown to the caller.
                rtn = ApiResponse.Except(ex.Message, "접수오류", data);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
            return rtn;
        }

        /// <summary>
        /// Same check-in flow as the method above, without the HOSP_CRN comparison. On success, and
        /// on either duplicate code, the response carries the visit list from GetVisitList with
        /// service code "002". That list is re-read from the database after the executable has
        /// exited.
        /// </summary>
        public async Task<ApiResponse> AddRetreatment(ReqPatient reqBody)
        {
            ApiResponse rtn;
            try
            {
                DateTime rsvDate = DateTime.Now.Date;

                var timeTable = await GetHospitalTimeTable(rsvDate);

                //문자열을 정수로 변경
                int rsvTerm = InputHelper.GetNum(timeTable.RSV_TERM, 1, 1000);
                if (string.IsNullOrEmpty(timeTable.HOSP_OPEN_TM))
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림");

                if (timeTable.HOLIDAY_YN == "Y")
                    return ApiResponse.Exception($"[{timeTable.HOLIDAY_NM}] " + rsvDate.ToString("yyyy년 MM월 dd일") + "은 진료 접수를 할 수 없습니다.", "접수불가");


                if (reqBody.ID_GB.Equals("QR"))
                {
                    var QRToken = reqBody.PAT_ID.Trim();
                    var NLHP = new NHISLinkageHp(MyHospital.HOSP_ID);
                    var nhisMessage = NLHP.QRCodeVerification(QRToken);
                    if (nhisMessage == null)
                    {
                        return ApiResponse.Exception<NHISMessage>("QR코드 본인확인 인증 요청작업 실패!!", "접수실패", nhisMessage);
                    }
                    else
                    {
                        reqBody.ID_GB = "JUMIN";
                        reqBody.PAT_ID = nhisMessage.sujinjaJuminNo;
                    }
                }

                var AcceptResult = AcceptDentwebEXE(reqBody);

                switch (AcceptResult)
                {
                    case 1:
                        // "002" selects today's entries whose n상태 is 0, read after the executable
                        // has finished, so the list reflects whatever it stored.
                        return ApiResponse.Succ(await GetVisitList(new ReqListOfVisitDate("002")));
                    case 2:
                        return ApiResponse.Exception("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", await GetVisitList(new ReqListOfVisitDate("002")));
                    case -1:
                        // Error codes that say nothing about the patient return no payload; only
                        // success and the duplicate cases include the visit list.
                        return ApiResponse.Exception("덴트웹 서버 IP 찾을 수 없습니다.<br>서버상태를 확인해 주세요.", "접수실패");
                    case -2:
                        return ApiResponse.Exception("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", await GetVisitList(new ReqListOfVisitDate("002")));
                    case -10:
                        return ApiResponse.Exception("인수 개수 올바르지 않습니다.<br>관리업체에 문의하세요.", "접수실패");
                    case -11:
                        return ApiResponse.Exception("2번째 인수가 SSN, PHONE, CHART, ID 중 하나가 아닙니다.<br>관리업체에 문의하세요.", "접수실패");
                    case -12:
                        return ApiResponse.Exception("3번째 인수 자릿수, ID 오류.<br>관리업체에 문의하세요.", "접수실패");
                    case -13:
                        return ApiResponse.Exception("환자정보가 존재하지 않습니다.<br>환자정보를 확인해 주세요.", "접수실패");
                    default:
                        return ApiResponse.Exception("진료접수 작업이 실패하였습니다.", "접수실패");
                }
            }
            catch (InvalidOperationException e1)
            {
                // Only InvalidOperationException is turned into a response here; other failures
                // are logged and rethrown.
                rtn = ApiResponse.Exception(e1.Message, "알림");
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
            return rtn;
        }

        /// <summary>
        /// Launches the executable as "Accept &lt;type&gt; &lt;id&gt;" and returns its exit code,
        /// or 0 when the executable is missing or cannot be started. Example: ID_GB "PID" with
        /// PAT_ID "1234" gives the arguments Accept ID 1234.
        /// </summary>
        private int AcceptDentwebEXE(ReqPatient reqBody)
        {
            // Returning 0 sends callers to their default failure message, so a missing install
            // reads as a generic failed check-in.
            if (string.IsNullOrWhiteSpace(덴트웹EXE경로) || !System.IO.File.Exists(덴트웹EXE경로)) return 0;

            string idType;
            // ID_GB values other than PID, JUMIN and HP, including an unconverted QR, fall back to
            // PHONE. This matches the default branch in GetPatients.
            switch (reqBody.ID_GB)
            {
                case "PID":
                    idType = "ID";
                    break;
                case "JUMIN":
                    idType = "SSN";
                    break;
                case "HP":
                    idType = "PHONE";
                    break;
                default:
                    idType = "PHONE";
                    break;
            }

            // A null PAT_ID is not rejected here; it interpolates as an empty string, so the
            // argument list ends after the type.
            string patId = reqBody.PAT_ID?.Trim();
            // PAT_ID goes onto the command line unquoted, so a space or quote would split or merge
            // arguments. Such input is refused with -12, the same code the switch reports for a
            // bad third argument, before any process starts.
            if (patId != null && patId.Any(c => char.IsWhiteSpace(c) || char.IsControl(c) || c == '"'))
                return -12;

            try
            {
                // The exit code is read inside the using block because the Process handle is
                // disposed when the block ends.
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = 덴트웹EXE경로;
                    p.StartInfo.Arguments = $"Accept {idType} {patId}";

                    p.Start();
                    // WaitForExit is called without a timeout, so the request waits as long as the
                    // executable runs.
                    p.WaitForExit();

                    // Outside Windows an exit code is one byte, so -13 arrives as 243.
                    return (sbyte)p.ExitCode;
                }
            }
            catch
            {
                // Any failure to start or wait, such as a Win32Exception from Process.Start,
                // returns 0 rather than throwing, so callers treat it as an ordinary failed
                // check-in.
                return 0;
            }
        }

        private int 덴트웹EXE실행(string action, 덴트웹예약 rsv)
        {
            // A null reservation, a blank action or a missing executable all return 0 before any
            // temp file exists, so nothing needs cleaning up on those paths.
            if (rsv == null) return 0;

            if (string.IsNullOrWhiteSpace(action)) return 0;

            if (string.IsNullOrWhiteSpace(덴트웹EXE경로) || !System.IO.File.Exists(덴트웹EXE경로)) return 0;

            // GetTempFileName creates an empty, uniquely named file immediately; it is overwritten
            // below and removed in finally on every path.
            string tempFile = System.IO.Path.GetTempFileName();
            try
            {
                // Newtonsoft serializes the public properties with default settings, so the
                // property names of 덴트웹예약 become the JSON keys in the file.
                System.IO.File.WriteAllText(tempFile, Newtonsoft.Json.JsonConvert.SerializeObject(rsv));

                if (System.IO.File.Exists(tempFile))
                {
                    using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                    {
                        p.StartInfo.FileName = 덴트웹EXE경로;
                        // The temp path is quoted because it may contain spaces; no part of this
                        // argument string comes from the request.
                        p.StartInfo.Arguments = $"Reserve {action} \"{tempFile}\"";

                        p.Start();
                        // The file must still exist while the executable runs, which is why
                        // deletion is left to finally, after WaitForExit returns.
                        p.WaitForExit();

                        // Returned without the signed-byte conversion used in AcceptDentwebEXE;
                        // every caller here tests only for 1.
                        return p.ExitCode;
                    }
                }
            }
            finally
            {
                // Exceptions from Process.Start are not caught in this method and reach the
                // caller's catch, but this cleanup still runs first. Delete failures are
                // swallowed, so a locked temp file cannot replace the outcome with an exception.
                try
                {
                    if (System.IO.File.Exists(tempFile))
                        System.IO.File.Delete(tempFile);
                }
                catch { }
            }

            return 0;
        }

        /// <summary>
        /// Connectivity probe: calling the hospital procedure shows the database answers. A null or
        /// empty list reports failure, while a thrown exception escapes to the caller because
        /// nothing here catches it.
        /// </summary>
        public async Task<string> Echo()
        {
            var hosps = await GetHospitals();
            if (hosps == null || !hosps.Any())
                return new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("Result", "연결실패")).ToString();

            return new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("Result", "연결성공")).ToString();
        }

        /// <summary>
        /// Wraps GetDepartment. An empty list becomes an empty response, and any exception is
        /// logged and returned as an error response instead of propagating.
        /// </summary>
        public async Task<ApiResponse> GetDepartmentAsync(string dept_CD = null)
        {
            try
            {
                var depts = await GetDepartment(dept_CD);
                if (depts == null || !depts.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(depts);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("진료과 조회오류", e);
            }
        }

        /// <summary>
        /// Lists departments that have at least one employee passing the same filter as GetDoctors
        /// (sz퇴사일 shorter than seven characters, n직종 1 or 2), optionally narrowed to one nID. A
        /// NULL sz퇴사일 fails LEN(...) &lt; 7, because the comparison with NULL is unknown, so such
        /// employees never qualify a department.
        /// </summary>
        public async Task<List<Department>> GetDepartment(string dept_cd = null)
        {
            try
            {
                var sqlQuery = @"SELECT [nID]
                                  ,[sz부서]
                                  ,[n순서]
                              FROM [DentWeb].[dbo].[TB_직원소속부서분류] 
                              WHERE [nID] in (SELECT [n소속부서] from [DentWeb].[dbo].[PUB_V직원정보] where LEN(sz퇴사일) < 7 and(n직종 = 1 or n직종 = 2))";

                List<SqlParameter> parameters = new List<SqlParameter>();
                if (!string.IsNullOrEmpty(dept_cd))
                {
                    // The AND extends the WHERE already in the base query. The code passes through
                    // InputHelper.GetNum and travels as a parameter, so only a number reaches SQL.
                    sqlQuery += " AND [nID] = @dept_cd";
                    parameters.Add(new SqlParameter("@dept_cd", InputHelper.GetNum(dept_cd, 1, 1000)));
                }
                sqlQuery += " order by [n순서]";

                var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                    dr => new Department()
                    {
                        DEPT_CD = dr["nID"].ToString(),
                        DEPT_NM = dr["sz부서"].ToString()
                    }, parameters.ToArray());

                // With no code and no match, this falls back to every department. The call binds
                // to the parameterless overload, since C# prefers a candidate that needs no
                // default arguments, so it is not recursion. When a code was given, an empty list
                // is returned unchanged.
                if (rtn.Count() == 0 && string.IsNullOrEmpty(dept_cd))
                {
                    //현재 치료중인 의사가 한명도 존재하지 않을 경우 그냥 모든 치과를 조회함.
                    rtn = await GetDepartment();
                }

                return rtn;
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Unfiltered list of all departments ordered by n순서; it serves as the fallback above.
        /// </summary>
        public async Task<List<Department>> GetDepartment()
        {
            try
            {
                var sqlQuery = @"SELECT [nID]
                                  ,[sz부서]
                                  ,[n순서]
                              FROM [DentWeb].[dbo].[TB_직원소속부서분류]
                              order by [n순서]";

                var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                    dr => new Department()
                    {
                        DEPT_CD = dr["nID"].ToString(),
                        DEPT_NM = dr["sz부서"].ToString()
                    });

                return rtn;
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Same query as GetDepartment(), but keeps the numeric nID that the accept-list joins
        /// match against an employee's n소속부서. The (int) cast requires the column to arrive as int;
        /// any other numeric type throws InvalidCastException.
        /// </summary>
        public async Task<List<Departmententweb>> GetDepartments()
        {
            try
            {
                var sqlQuery = @"SELECT [nID]
                                  ,[sz부서]
                                  ,[n순서]
                              FROM [DentWeb].[dbo].[TB_직원소속부서분류]
                              order by [n순서]";

                var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                    dr => new Departmententweb()
                    {
                        nID = dr["nID"] != DBNull.Value ? (int)dr["nID"] : 0,
                        sz부서 = dr["sz부서"].ToString(),
                    });

                return rtn;
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Response wrapper over GetDoctorsByDept. An empty list gives an empty response, and
        /// exceptions are logged and returned as an error response.
        /// </summary>
        public async Task<ApiResponse> GetDoctorbyDeptAsync(string dept_CD = null)
        {
            try
            {
                var doctors = await GetDoctorsByDept(dept_CD);
                if (doctors == null || !doctors.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(doctors);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("진료과별 의사조회오류", e);
            }
        }

        /// <summary>
        /// Response wrapper over GetDoctors for one code; a code that matches no qualifying
        /// employee yields an empty response.
        /// </summary>
        public async Task<ApiResponse> GetDoctorsAsync(string dr_CD)
        {
            try
            {
                var doctors = await GetDoctors(dr_CD);
                if (doctors == null || !doctors.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(doctors);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("의사조회오류", e);
            }
        }

        /// <summary>
        /// Loads every qualifying doctor and filters in memory by department. The code is
        /// normalized by int parsing, so "007" matches DEPT_CD "7". A non-numeric code returns the
        /// unfiltered list instead of an empty one.
        /// </summary>
        private async Task<List<Doctor>> GetDoctorsByDept(string dept_CD = null)
        {
            var AllDoctors = await GetDoctors();
            if (!string.IsNullOrEmpty(dept_CD))
            {
                if (int.TryParse(dept_CD, out int depcd))
                    return AllDoctors.Where(x => x.DEPT_CD == $"{depcd}").ToList();
                else
                    return AllDoctors;
            }
            return AllDoctors;
        }

        /// <summary>
        /// Returns employees with sz퇴사일 shorter than seven characters and n직종 1 or 2, ordered by
        /// n직종 and then sz입사일. UpdateReservation treats a non-empty result as proof that a doctor
        /// code is valid.
        /// </summary>
        public async Task<List<Doctor>> GetDoctors(string dr_cd = null)
        {
            var sqlQuery = @"SELECT [nID]
                                  ,[sz이름]
                                  ,[n소속부서]
                            FROM [DentWeb].[dbo].[PUB_V직원정보]
                            WHERE LEN(sz퇴사일) < 7 and (n직종 = 1 or n직종 = 2)";

            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(dr_cd))
            {
                sqlQuery += " AND [nID] = @dr_cd";
                parameters.Add(new SqlParameter("@dr_cd", InputHelper.GetNum(dr_cd, 1, 1000)));
            }
            sqlQuery += " order by [n직종] asc, [sz입사일] asc";

            var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new Doctor()
                {
                    DR_CD = dr["nID"].ToString(),
                    DR_NM = dr["sz이름"].ToString(),
                    DEPT_CD = dr["n소속부서"].ToString()
                }, parameters.ToArray());

            return rtn;
        }

        /// <summary>
        /// All staff from the employee view with no status filter, used to resolve names and
        /// departments in the accept-list joins. The (short) cast requires nID to arrive as
        /// smallint, while n소속부서 goes through Convert so any numeric type works and NULL becomes 0.
        /// </summary>
        public async Task<List<EmployeeDentweb>> GetEmployees(string dr_cd = null)
        {
            var sqlQuery = @"SELECT [nID]
                                  ,[sz이름]
                                  ,[n소속부서]
                            FROM [DentWeb].[dbo].[PUB_V직원정보]";

            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(dr_cd))
            {
                // Here the filter starts the WHERE clause, because this base query has none,
                // unlike GetDoctors where it extends an existing one.
                sqlQuery += " WHERE [nID] = @dr_cd";
                parameters.Add(new SqlParameter("@dr_cd", InputHelper.GetNum(dr_cd, 1, 1000)));
            }
            sqlQuery += " order by [n직종] asc, [sz입사일] asc";

            var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new EmployeeDentweb()
                {
                    nID = (short)dr["nID"],
                    sz이름 = dr["sz이름"].ToString(),
                    n소속부서 = dr["n소속부서"] != DBNull.Value ? Convert.ToInt32(dr["n소속부서"]) : 0
                }, parameters.ToArray());

            return rtn;
        }

        /// <summary>
        /// Returns the hospital rows whose HOSP_ID equals hosp_ID, each enriched with the agent's
        /// reachable IP and port and today's time table. The Select is deferred, so the Any() check
        /// is what first runs the projection.
        /// </summary>
        public async Task<ApiResponse> GetHospitalAsync(string hosp_ID)
        {
            IEnumerable<Hospital> rtn;
            HospitalTimeTable timeTable;
            try
            {
                // A fixed IP from configuration wins; otherwise IPHelper.GetExternalIPAddress is
                // called on every request.
                string hospIP = global::EMRAgent.Common.Configs.EMRAgent.IsFixedIP ? global::EMRAgent.Common.Configs.EMRAgent.IP : IPHelper.GetExternalIPAddress();
                // No date means today. HOSP_MEMO copies HOLIDAY_NM, which is "정상진료" on a weekday
                // with its own hours and the closure reason on a closed day.
                timeTable = await GetHospitalTimeTable();

                rtn = (await GetHospitals())
                    .Where(x => x.HOSP_ID == hosp_ID)
                    .Select(hosp => new Hospital()
                    {
                        HOSP_ID = hosp.HOSP_ID,
                        HOSP_CRN = hosp.HOSP_CRN,
                        HOSP_GB = hosp.HOSP_GB,
                        HOSP_NM = hosp.HOSP_NM,
                        CEO_NM = hosp.CEO_NM,
                        HOSP_ADDR = hosp.HOSP_ADDR,
                        HOSP_TEL = hosp.HOSP_TEL,
                        COMP_ID = hosp.COMP_ID,
                        HOSP_IP = hospIP,
                        HOSP_PORT = global::EMRAgent.Common.Configs.EMRAgent.Port,
                        HOSP_MEMO = timeTable.HOLIDAY_NM,
                        HOSP_TIME_INFO = timeTable
                    });
                if (rtn == null || !rtn.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                else
                    return ApiResponse.Succ(rtn);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Same enrichment without a filter. Returns the first row from the hospital procedure, or
        /// null when the procedure returns none.
        /// </summary>
        public async Task<Hospital> GetHospitalAsync()
        {
            try
            {
                string hospIP = global::EMRAgent.Common.Configs.EMRAgent.IsFixedIP ? global::EMRAgent.Common.Configs.EMRAgent.IP : IPHelper.GetExternalIPAddress();
                var timeTable = await GetHospitalTimeTable();

                return (await GetHospitals())
                    .Select(hosp => new Hospital()
                    {
                        HOSP_ID = hosp.HOSP_ID,
                        HOSP_CRN = hosp.HOSP_CRN,
                        HOSP_GB = hosp.HOSP_GB,
                        HOSP_NM = hosp.HOSP_NM,
                        CEO_NM = hosp.CEO_NM,
                        HOSP_ADDR = hosp.HOSP_ADDR,
                        HOSP_TEL = hosp.HOSP_TEL,
                        COMP_ID = hosp.COMP_ID,
                        HOSP_IP = hospIP,
                        HOSP_PORT = global::EMRAgent.Common.Configs.EMRAgent.Port,
                        HOSP_MEMO = timeTable.HOLIDAY_NM,
                        HOSP_TIME_INFO = timeTable
                    }).FirstOrDefault();
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Reads the hospital record through USP_병원기본정보읽기. HOSP_CRN is stored without hyphens, and
        /// HOSP_GB becomes "05" when n병원구분 is above 1 and "03" otherwise. COMP_ID comes from
        /// configuration rather than the database, and the (byte) cast requires n병원구분 to arrive as
        /// tinyint.
        /// </summary>
        public async Task<List<Hospital>> GetHospitals()
        {
            var sqlQuery = "[USP_병원기본정보읽기]";

            var rtn = await Program.emrSQL.ExecProc(sqlQuery,
                dr => new Hospital()
                {
                    HOSP_ID = dr["sz요양기관번호"].ToString(),
                    HOSP_CRN = dr["sz사업자등록번호"].ToString().Replace("-", ""),
                    HOSP_GB = (((byte)dr["n병원구분"]) > 1) ? "05" : "03",
                    HOSP_NM = dr["sz치과이름"].ToString(),
                    CEO_NM = dr["sz대표자이름"].ToString(),
                    HOSP_ADDR = dr["sz주소"].ToString(),
                    HOSP_TEL = dr["sz전화번호"].ToString(),
                    COMP_ID = global::EMRAgent.Common.Configs.EMRProgram.ToString()
                });

            return rtn;
        }

        /// <summary>
        /// 휴진시에는 정규 휴일, 휴무일, 공휴일이 추가됨.
        /// </summary>
        /// <param name="date">휴일조회 할 날짜</param>
        /// <returns></returns>
        private async Task<HospitalTimeTable> GetHospitalTimeTable(DateTime? date = null)
        {
            // Builds the effective time table for one date: the weekly settings give the weekday
            // table, then a listed holiday from TB_공휴일 or a regular closing day can replace it.
            // Without a settings row a blank table comes back, which callers detect through an
            // empty HOSP_OPEN_TM.
            var day = date.HasValue ? date.Value.Date : DateTime.Now.Date; // 휴일 조회 기준일

            // Read on every call with no caching, so changes to the settings row apply to the next
            // request.
            TB_진료시간설정 timeTable = await GetWeeklyTimeTable();

            if (timeTable == null)
                return new HospitalTimeTable();

            // Both bounds are the same day formatted as yyyyMMdd, matching how sz날짜 is compared in
            // GetHospitalHolidays.
            List<HospitalHoliday> hospitalHolidays = await GetHospitalHolidays(day.ToString("yyyyMMdd"), day.ToString("yyyyMMdd"));
            // Computed before the holiday checks because both holiday tables copy its RSV_TERM and
            // reservation hours.
            var weekdayTimeTable = GetWeekdayTimeTable(timeTable, day);

            // Order matters: a listed holiday wins over a regular closing day, which wins over the
            // weekday hours. Holiday tables keep the day's reservation hours, so their slots can
            // still be listed, all closed.
            if (hospitalHolidays.Any())
                return new HospitalTimeTable()
                {
                    HOLIDAY_YN = "Y",
                    HOLIDAY_NM = hospitalHolidays[0].HolidayName,
                    RSV_TERM = weekdayTimeTable.RSV_TERM,
                    RSV_OPEN_TM = weekdayTimeTable.RSV_OPEN_TM,
                    RSV_CLOSE_TM = weekdayTimeTable.RSV_CLOSE_TM
                };
            // Neither holiday table sets HOSP_OPEN_TM or the meal fields; only HOLIDAY_YN,
            // HOLIDAY_NM and the three reservation fields are filled.
            if (IsRegularHoliday(day, timeTable.sz정기휴무일))
                return new HospitalTimeTable()
                {
                    HOLIDAY_YN = "Y",
                    HOLIDAY_NM = "정기휴진",
                    RSV_TERM = weekdayTimeTable.RSV_TERM,
                    RSV_OPEN_TM = weekdayTimeTable.RSV_OPEN_TM,
                    RSV_CLOSE_TM = weekdayTimeTable.RSV_CLOSE_TM
                };

            return weekdayTimeTable;
        }

        /// <summary>
        /// Reads the weekly settings through USP_진료시간읽어오기 and keeps the first row, or null when the
        /// procedure returns none. DBNull.ToString() yields an empty string, so a NULL column
        /// becomes "" and the IsNullOrEmpty checks downstream treat it as unset. The (byte) cast
        /// requires n시간간격 to arrive as tinyint.
        /// </summary>
        private async Task<TB_진료시간설정> GetWeeklyTimeTable()
        {
            var sqlQuery = "[USP_진료시간읽어오기]";

            return (await Program.emrSQL.ExecProc(sqlQuery,
                dr => new TB_진료시간설정()
                {
                    n시간간격 = (byte)dr["n시간간격"],
                    sz진료시간 = dr["sz진료시간"]?.ToString(),
                    sz점심시간 = dr["sz점심시간"]?.ToString(),
                    sz저녁시간 = dr["sz저녁시간"]?.ToString(),

                    sz일요일진료시간 = dr["sz일요일진료시간"]?.ToString(),
                    sz월요일진료시간 = dr["sz월요일진료시간"]?.ToString(),
                    sz화요일진료시간 = dr["sz화요일진료시간"]?.ToString(),
                    sz수요일진료시간 = dr["sz수요일진료시간"]?.ToString(),
                    sz목요일진료시간 = dr["sz목요일진료시간"]?.ToString(),
                    sz금요일진료시간 = dr["sz금요일진료시간"]?.ToString(),
                    sz토요일진료시간 = dr["sz토요일진료시간"]?.ToString(),

                    sz일요일점심시간 = dr["sz일요일점심시간"]?.ToString(),
                    sz월요일점심시간 = dr["sz월요일점심시간"]?.ToString(),
                    sz화요일점심시간 = dr["sz화요일점심시간"]?.ToString(),
                    sz수요일점심시간 = dr["sz수요일점심시간"]?.ToString(),
                    sz목요일점심시간 = dr["sz목요일점심시간"]?.ToString(),
                    sz금요일점심시간 = dr["sz금요일점심시간"]?.ToString(),
                    sz토요일점심시간 = dr["sz토요일점심시간"]?.ToString(),

                    sz일요일저녁시간 = dr["sz일요일저녁시간"]?.ToString(),
                    sz월요일저녁시간 = dr["sz월요일저녁시간"]?.ToString(),
                    sz화요일저녁시간 = dr["sz화요일저녁시간"]?.ToString(),
                    sz수요일저녁시간 = dr["sz수요일저녁시간"]?.ToString(),
                    sz목요일저녁시간 = dr["sz목요일저녁시간"]?.ToString(),
                    sz금요일저녁시간 = dr["sz금요일저녁시간"]?.ToString(),
                    sz토요일저녁시간 = dr["sz토요일저녁시간"]?.ToString(),

                    sz정기휴무일 = dr["sz정기휴무일"]?.ToString(),
                    sz예약표표시시간 = dr["sz예약표표시시간"]?.ToString()
                }))?.FirstOrDefault();
        }

        /// <summary>
        /// Turns the settings row into hours for one date. Each hour field is read as an
        /// eight-character HHmmHHmm pair: for "09001830", Substring(0, 4) gives "0900", Insert(2,
        /// ":") turns it into "09:00", and Substring(4) gives "18:30". The general sz진료시간 is
        /// applied first and replaced by the weekday's own value when that is set.
        /// </summary>
        private HospitalTimeTable GetWeekdayTimeTable(TB_진료시간설정 timeTable, DateTime date)
        {
            var rtn = new HospitalTimeTable();
            // Maps DayOfWeek (Sunday 0 through Saturday 6) to Monday 1 through Sunday 7: Monday
            // (1+6)%7+1 = 1, Saturday (6+6)%7+1 = 6, Sunday (0+6)%7+1 = 7.
            var weekday = ((int)date.DayOfWeek + 6) % 7 + 1;

            // These lines sit outside the try, so an empty or short sz진료시간 makes Substring throw
            // straight to the caller instead of being logged.
            rtn.HOSP_OPEN_TM = timeTable.sz진료시간.Substring(0, 4).Insert(2, ":");
            rtn.HOSP_CLOSE_TM = timeTable.sz진료시간.Substring(4).Insert(2, ":");

            try
            {
                // Only a weekday whose own hours are set gets HOLIDAY_YN "N" and "정상진료". A day
                // without its own hours keeps the general hours and leaves HOLIDAY_YN, HOLIDAY_NM
                // and the meal fields as the HospitalTimeTable constructor set them.
                switch (weekday)
                {
                    case 1:
                        if ((!string.IsNullOrEmpty(timeTable.sz월요일진료시간))) //당일 월요일 진료시간이 존재하면 월요일
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz월요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz월요일진료시간.Substring(4).Insert(2, ":");

                            // Meal windows use the same HHmmHHmm layout. An empty value clears the
                            // flag and both times, so later TimeSpan parsing is skipped.
                            if (!string.IsNullOrEmpty(timeTable.sz월요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz월요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz월요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz월요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz월요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz월요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }

                        break;
                    // Tuesday through Sunday repeat the Monday branch with their own columns; a
                    // change to one branch has to be made in all seven.
                    case 2:
                        if ((!string.IsNullOrEmpty(timeTable.sz화요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz화요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz화요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz화요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz화요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz화요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz화요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz화요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz화요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                    case 3:
                        if ((!string.IsNullOrEmpty(timeTable.sz수요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz수요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz수요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz수요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz수요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz수요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz수요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz수요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz수요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                    case 4:
                        if ((!string.IsNullOrEmpty(timeTable.sz목요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz목요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz목요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz목요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz목요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz목요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz목요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz목요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz목요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                    case 5:
                        if ((!string.IsNullOrEmpty(timeTable.sz금요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz금요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz금요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz금요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz금요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz금요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz금요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz금요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz금요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                    case 6:
                        if ((!string.IsNullOrEmpty(timeTable.sz토요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz토요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz토요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz토요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz토요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz토요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz토요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz토요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz토요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                    // Sunday is 7 here, not 0, because of the remapping above.
                    case 7:
                        if ((!string.IsNullOrEmpty(timeTable.sz일요일진료시간)))
                        {
                            rtn.HOLIDAY_YN = "N";
                            rtn.HOLIDAY_NM = "정상진료";
                            rtn.HOSP_OPEN_TM = timeTable.sz일요일진료시간.Substring(0, 4).Insert(2, ":");
                            rtn.HOSP_CLOSE_TM = timeTable.sz일요일진료시간.Substring(4).Insert(2, ":");

                            if (!string.IsNullOrEmpty(timeTable.sz일요일점심시간))
                            {
                                rtn.LUNCH_YN = "Y";
                                rtn.LUNCH_STM = timeTable.sz일요일점심시간.Substring(0, 4).Insert(2, ":");
                                rtn.LUNCH_ETM = timeTable.sz일요일점심시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.LUNCH_YN = "N";
                                rtn.LUNCH_STM = string.Empty;
                                rtn.LUNCH_ETM = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(timeTable.sz일요일저녁시간))
                            {
                                rtn.DINNER_YN = "Y";
                                rtn.DINNER_STM = timeTable.sz일요일저녁시간.Substring(0, 4).Insert(2, ":");
                                rtn.DINNER_ETM = timeTable.sz일요일저녁시간.Substring(4).Insert(2, ":");
                            }
                            else
                            {
                                rtn.DINNER_YN = "N";
                                rtn.DINNER_STM = string.Empty;
                                rtn.DINNER_ETM = string.Empty;
                            }
                        }
                        break;
                }

            }
            catch (Exception e)
            {
                // Any parse failure inside the switch, such as a short weekday value, discards the
                // partial result for a fresh table. That also drops the general hours set before
                // the try.
                Serilog.Log.Error(e.ToString());
                rtn = new HospitalTimeTable();
            }

            // Applies only when HOLIDAY_YN is already "Y", which the switch never sets. The reason
            // uses the ko-KR day name, so a Wednesday becomes "매주 수요일 휴진".
            if (rtn.HOLIDAY_YN == "Y")
            {
                string dayOfWeek = date.ToString("dddd", new CultureInfo("ko-KR"));
                rtn.HOLIDAY_NM = $"매주 {dayOfWeek} 휴진";
            }

            // The slot length in minutes is carried as text from n시간간격; callers convert it back
            // with InputHelper.GetNum.
            rtn.RSV_TERM = timeTable.n시간간격.ToString();
            // Without a separate reservation window, reservations follow the hospital hours
            // exactly.
            if (string.IsNullOrEmpty(timeTable.sz예약표표시시간))
            {
                rtn.RSV_OPEN_TM = rtn.HOSP_OPEN_TM;
                rtn.RSV_CLOSE_TM = rtn.HOSP_CLOSE_TM;
            }
            else
            {
                // Only the close time is clamped, never the start. Example: a window "08302000"
                // with hospital close 18:00 yields reservations from 08:30 to 18:00.
                rtn.RSV_OPEN_TM = timeTable.sz예약표표시시간.Substring(0, 4).Insert(2, ":");
                rtn.RSV_CLOSE_TM = timeTable.sz예약표표시시간.Substring(4).Insert(2, ":");

                // 예약종료시간이 진료종료시간보다 늦으면 진료종료시간으로 맞춤.
                if (DateTime.ParseExact(rtn.RSV_CLOSE_TM, "HH:mm", null) > DateTime.ParseExact(rtn.HOSP_CLOSE_TM, "HH:mm", null))
                    rtn.RSV_CLOSE_TM = rtn.HOSP_CLOSE_TM;
            }

            return rtn;
        }

        /// <summary>
        /// Tests a date against a semicolon-separated list of week+weekday pairs. Each item is
        /// split at '+', read through InputHelper.GetNum with bounds 0..10 for the week and 0..6
        /// for the weekday, then resolved by DateTimeHelper.GetDate against date. A match on the
        /// calendar day returns true.
        /// </summary>
        private bool IsRegularHoliday(DateTime date, string regularHoliday)
        {
            try
            {
                if (string.IsNullOrEmpty(regularHoliday)) return false;

                var dateDatas = regularHoliday.Split(';');
                if (!dateDatas.Any()) return false;

                foreach (var item in dateDatas)
                {
                    // An item without '+' throws IndexOutOfRangeException at weekAndDay[1]. The
                    // empty catch then returns false, so a malformed item hides every item after
                    // it.
                    var weekAndDay = item.Split('+');
                    int week = InputHelper.GetNum(weekAndDay[0], 0, 10);

                    int dayOfWeek = InputHelper.GetNum(weekAndDay[1], 0, 6);

                    var rDate = DateTimeHelper.GetDate(date, week, dayOfWeek);

                    // Comparing yyyy-MM-dd strings ignores any time of day on either value.
                    if (date.ToString("yyyy-MM-dd") == rDate.ToString("yyyy-MM-dd"))
                        return true;

                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Response wrapper over GetVisitList. An unknown service code or a missing patient arrives
        /// as InvalidOperationException and is returned as a plain message; other failures become a
        /// logged error response.
        /// </summary>
        public async Task<ApiResponse> GetListOfVisitDate(ReqListOfVisitDate reqBody)
        {
            try
            {
                var rtn = await GetVisitList(reqBody);
                if (rtn == null || !rtn.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(rtn);
            }
            catch (InvalidOperationException e) { return ApiResponse.Exception(e.Message, "알림"); }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("내원일목록 조회오류", e);
            }
        }

        /// <summary>
        /// Translates a service code into a patient filter, a date range and an optional status,
        /// then delegates to GetAcceptList. The call is logged through APILog before any
        /// validation, so rejected requests are logged too.
        /// </summary>
        public async Task<List<VisitList>> GetVisitList(ReqListOfVisitDate reqBody)
        {
            string patID = null;
            int? acceptStatus = null;

            await APILog.EMRLog(reqBody, System.Reflection.MethodBase.GetCurrentMethod().Name, true);

            string startDateString;
            string endDateString;

            switch (reqBody.SVC_CD)
            {
                // 001 and 004 behave identically: a patient is required, the start defaults to the
                // earliest date the code allows, and the end defaults to yesterday. Any end on or
                // after today is pulled back to yesterday, so a DATE_E of tomorrow becomes
                // yesterday.
                case "001":
                    patID = reqBody.PAT_ID;
                    if (string.IsNullOrEmpty(patID))
                        throw new InvalidOperationException("환자번호가 유효하지 않습니다.");

                    startDateString = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDateString = !string.IsNullOrEmpty(reqBody.DATE_E) ? reqBody.DATE_E : DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

                    if (DateTimeHelper.GetDate(endDateString) >= DateTime.Today)
                        endDateString = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

                    break;
                // 002 and 003 both mean today's entries with n상태 0; they ignore PAT_ID and the
                // dates in the request.
                case "002":
                    startDateString = DateTime.Today.ToString("yyyy-MM-dd");
                    endDateString = DateTime.Today.ToString("yyyy-MM-dd");
                    acceptStatus = 0;
                    break;
                case "003":
                    startDateString = DateTime.Today.ToString("yyyy-MM-dd");
                    endDateString = DateTime.Today.ToString("yyyy-MM-dd");
                    acceptStatus = 0;
                    break;
                case "004":
                    patID = reqBody.PAT_ID;
                    if (string.IsNullOrEmpty(patID))
                        throw new InvalidOperationException("환자번호가 유효하지 않습니다.");
                    startDateString = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDateString = !string.IsNullOrEmpty(reqBody.DATE_E) ? reqBody.DATE_E : DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

                    if (DateTimeHelper.GetDate(endDateString) >= DateTime.Today)
                        endDateString = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

                    break;
                // 005 and 010 take no patient filter. The end defaults to today, but the clamp
                // below moves any end on or after today to yesterday, so today is never included.
                case "005":
                    startDateString = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDateString = !string.IsNullOrEmpty(reqBody.DATE_E) ? reqBody.DATE_E : DateTime.Today.ToString("yyyy-MM-dd");

                    if (DateTimeHelper.GetDate(endDateString) >= DateTime.Today)
                        endDateString = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case "010":
                    //내원 방문한 환자 목록으로 반환
                    startDateString = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDateString = !string.IsNullOrEmpty(reqBody.DATE_E) ? reqBody.DATE_E : DateTime.Today.ToString("yyyy-MM-dd");

                    if (DateTimeHelper.GetDate(endDateString) >= DateTime.Today)
                        endDateString = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                // 100 is rejected with the same message as any unknown code.
                case "100":
                    throw new InvalidOperationException("EMR에서 정의되지 않은 업무코드 입니다.");

                default:
                    throw new InvalidOperationException("EMR에서 정의되지 않은 업무코드 입니다.");
            }


            // An empty result is normalized to an empty list, so callers never have to handle
            // null.
            var rtn = await GetAcceptList(patID, DateTimeHelper.CastDate(startDateString, true), DateTimeHelper.CastDate(endDateString, false), acceptStatus);
            if (rtn == null || !rtn.Any())
                return new List<VisitList>();
            return rtn;
        }

        /// <summary>
        /// Loads accept rows through PUB_P접수목록 and applies every filter in memory. Each row is
        /// left-joined to its doctor in GetEmployees and to that doctor's department in
        /// GetDepartments, then filtered by patient, date range, status, doctor and staff id. A row
        /// whose doctor or department is missing stays in the list with null names.
        /// </summary>
        private async Task<List<VisitList>> GetAcceptList(string patID = null, DateTime? startDate = null, DateTime? endDate = null, int? acceptStatus = null, string doctorId = null, string hygienistId = null)
        {
            var acl = new List<VisitList>();

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@sz날짜", "20"));

            var accepts = await Program.emrSQL.ExecProc("[PUB_P접수목록]",
                dr => new AcceptDentweb
                {
                    n상태 = dr["n상태"] == DBNull.Value ? 0 : (byte)dr["n상태"],
                    sz차트번호 = dr["sz차트번호"]?.ToString() ?? string.Empty,
                    sz이름 = dr["sz이름"]?.ToString() ?? string.Empty,
                    b신환여부 = dr["b신환여부"] != DBNull.Value && (bool)dr["b신환여부"],
                    sz접수시각 = dr["sz접수시각"]?.ToString() ?? string.Empty,
                    sz예약시각 = dr["sz예약시각"]?.ToString() ?? string.Empty,
                    n담당의사 = dr["n담당의사"] == DBNull.Value ? 0 : (short)dr["n담당의사"],
                    sz전화번호 = dr["sz전화번호"]?.ToString() ?? string.Empty,
                    sz휴대폰번호 = dr["sz휴대폰번호"]?.ToString() ?? string.Empty,
                    sz예약내용 = dr["접수내용"]?.ToString() ?? string.Empty,
                    n환자ID = dr["n환자ID"] != DBNull.Value ? (int)dr["n환자ID"] : 0,
                    n담당직원 = dr["담당직원"] == DBNull.Value ? 0 : (short)dr["담당직원"],
                    n체어ID = dr["체어"] == DBNull.Value ? 0 : (short)dr["체어"],
                    b성별 = dr["b성별"] != DBNull.Value && (bool)dr["b성별"],
                    sz생년월일 = dr["sz생년월일"]?.ToString() ?? string.Empty,
                }, parameters.ToArray());

            // Both lookup lists are fetched in full on each call and joined in memory; nothing is
            // cached between requests.
            var employees = await GetEmployees();
            var depts = await GetDepartments();

            // sz접수시각 is parsed as yyyyMMddHHmmss for the range test, so a value in another shape
            // throws FormatException and fails the whole list. Patient, doctor and staff ids are
            // compared as strings of the numeric ids, so "0042" never matches 42.
            var rtn = from accept in accepts
                      join emp in employees
                      on accept.n담당의사 equals emp.nID into empGroup
                      from emp in empGroup.DefaultIfEmpty()
                      join dept in depts
                      on emp?.n소속부서 equals dept.nID into deptGroup
                      from dept in deptGroup.DefaultIfEmpty()
                      where (
                      string.IsNullOrEmpty(patID) || accept.n환자ID.ToString() == patID)
                      && (!startDate.HasValue || DateTime.ParseExact(accept.sz접수시각, "yyyyMMddHHmmss", null) >= startDate.Value)
                      && (!endDate.HasValue || DateTime.ParseExact(accept.sz접수시각, "yyyyMMddHHmmss", null) <= endDate.Value)
                      && (!acceptStatus.HasValue || accept.n상태 == acceptStatus.Value)
                      && (string.IsNullOrEmpty(doctorId) || accept.n담당의사.ToString() == doctorId)
                      && (string.IsNullOrEmpty(hygienistId) || accept.n담당직원.ToString() == hygienistId)
                      select new VisitList
                      {
                          // IO_GB is always "O". The first eight characters of sz접수시각 give
                          // VISIT_YMD as yyyy-MM-dd, and the remaining six give VISIT_TIME as
                          // HH:mm, dropping seconds. Sorting these zero-padded strings descending
                          // puts the newest first.
                          PAT_ID = accept.n환자ID.ToString(),
                          IO_GB = "O",
                          VISIT_YMD = DateTime.ParseExact(accept.sz접수시각.Substring(0, 8), "yyyyMMdd", null).ToString("yyyy-MM-dd"),
                          VISIT_TIME = DateTime.ParseExact(accept.sz접수시각.Substring(8), "HHmmss", null).ToString("HH:mm"),
                          DEPT_CD = dept?.nID.ToString() ?? string.Empty,
                          DEPT_NM = dept?.sz부서,
                          DR_CD = accept.n담당의사.ToString() ?? string.Empty,
                          DR_NM = emp?.sz이름,
                          TRT_MEMO = accept.sz예약내용
                      } into v
                      orderby v.VISIT_YMD descending, v.VISIT_TIME descending
                      select v;

            return rtn.ToList();
        }

        /// <summary>
        /// Builds today's waiting list: accept rows for today's yyyyMMdd with n상태 below 2, joined
        /// to doctor and department as in GetAcceptList, sorted by accept time and numbered from 1.
        /// </summary>
        private async Task<WaitingPatients> GetAcceptWaitList(string hosp_ID)
        {
            var wpl = new List<WaitingPati>();

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@sz날짜", DateTime.Today.ToString("yyyyMMdd")));

            var accepts = await Program.emrSQL.ExecProc("[PUB_P접수목록]",
                dr => new AcceptDentweb
                {
                    n상태 = dr["n상태"] == DBNull.Value ? 0 : (byte)dr["n상태"],
                    sz차트번호 = dr["sz차트번호"]?.ToString() ?? string.Empty,
                    sz이름 = dr["sz이름"]?.ToString() ?? string.Empty,
                    b신환여부 = dr["b신환여부"] != DBNull.Value && (bool)dr["b신환여부"],
                    sz접수시각 = dr["sz접수시각"]?.ToString() ?? string.Empty,
                    sz예약시각 = dr["sz예약시각"]?.ToString() ?? string.Empty,
                    n담당의사 = dr["n담당의사"] == DBNull.Value ? 0 : (short)dr["n담당의사"],
                    sz전화번호 = dr["sz전화번호"]?.ToString() ?? string.Empty,
                    sz휴대폰번호 = dr["sz휴대폰번호"]?.ToString() ?? string.Empty,
                    sz예약내용 = dr["접수내용"]?.ToString() ?? string.Empty,

                    n환자ID = dr["n환자ID"] != DBNull.Value ? (int)dr["n환자ID"] : 0,
                    n담당직원 = dr["담당직원"] == DBNull.Value ? 0 : (short)dr["담당직원"],
                    n체어ID = dr["체어"] == DBNull.Value ? 0 : (short)dr["체어"],
                    b성별 = dr["b성별"] != DBNull.Value && (bool)dr["b성별"],
                    sz생년월일 = dr["sz생년월일"]?.ToString() ?? string.Empty,
                }, parameters.ToArray());

            var employees = await GetEmployees();
            var depts = await GetDepartments();

            // Seq is incremented inside the projection, which runs during ToList after the
            // orderby, so the numbers follow the sorted order and the earliest accept time gets 1.
            int Seq = 0;
            // An empty or malformed sz생년월일 makes ParseExact throw and fails the whole list. b성별
            // true is shown as "여" and false as "남".
            var rtn = (from accept in accepts
                       join emp in employees
                       on accept.n담당의사 equals emp.nID into empGroup
                       from emp in empGroup.DefaultIfEmpty()
                       join dept in depts
                       on emp?.n소속부서 equals dept.nID into deptGroup
                       from dept in deptGroup.DefaultIfEmpty()
                       where accept.n상태 < 2
                       orderby DateTime.ParseExact(accept.sz접수시각.Substring(8), "HHmmss", null)
                       select new WaitingPati(
                           ++Seq,
                           dept?.nID.ToString() ?? string.Empty,
                           dept?.sz부서,
                           accept.n상태.ToString(),
                           emp?.sz이름,
                           DateTime.ParseExact(accept.sz접수시각.Substring(8), "HHmmss", null).ToString("HH:mm:ss"),
                           accept.n환자ID.ToString(),
                           accept.sz이름,
                           accept.b성별 ? "여" : "남",
                           DateTime.ParseExact(accept.sz생년월일, "yyyyMMdd", null).ToString("yyyy-MM-dd"),
                           DateTimeHelper.CalculateAge(accept.sz생년월일),
                           accept.sz예약내용
                           )).ToList();

            return new WaitingPatients()
            {
                hospId = hosp_ID,
                WaitingPatiList = rtn
            };
        }

        /// <summary>
        /// Database-side variant of the accept query: filters become parameterized clauses appended
        /// to the SQL, and the view is joined to staff and department in the database. isFilter
        /// decides whether the next clause starts with Where or AND.
        /// </summary>
        private async Task<List<VisitList>> GetAccepts(string patID = null, DateTime? startDate = null, DateTime? endDate = null, int? acceptStatus = null, string doctorId = null, string hygienistId = null)
        {
            var sqlQuery = @"SELECT	A.n환자ID as PAT_ID
	                        , LEFT(A.sz접수시각,8) as VISIT_YMD
	                        , SUBSTRING(A.sz접수시각,9,4) as VISIT_TIME
	                        , B.n소속부서 as DEPT_CD
	                        , C.sz부서 as DEPT_NM
	                        , A.n담당의사 as DR_CD
	                        , B.sz이름 as DR_NM
                        FROM dbo.VW_접수목록 A
                        LEFT OUTER JOIN dbo.PUB_V직원정보 B ON A.n담당의사 = B.nID
                        LEFT OUTER JOIN dbo.TB_직원소속부서분류 C ON B.n소속부서 = C.nID";

            bool isFilter = false;
            List<SqlParameter> parameters = new List<SqlParameter>();

            // Ids that fail InputHelper.IsNumeric are dropped rather than rejected, so a
            // non-numeric patient id leaves the query unfiltered by patient.
            if (!string.IsNullOrEmpty(patID) && InputHelper.IsNumeric(patID))
            {
                sqlQuery += $" {(isFilter ? "AND" : "Where")} A.n환자ID = @patID";
                isFilter = true;
                parameters.Add(new SqlParameter("@patID", InputHelper.GetNum(patID, 1, int.MaxValue)));
            }

            if (startDate.HasValue)
            {
                // Dates are compared as yyyyMMdd strings against the first eight characters of
                // sz접수시각; zero padding keeps string order equal to date order.
                sqlQuery += $" {(isFilter ? "AND" : "Where")} LEFT(A.sz접수시각,8) >= @startDate";
                isFilter = true;
                parameters.Add(new SqlParameter("@startDate", startDate.Value.ToString("yyyyMMdd")));
            }

            if (endDate.HasValue)
            {
                sqlQuery += $" {(isFilter ? "AND" : "Where")} LEFT(A.sz접수시각,8) <= @endDate";
                isFilter = true;
                parameters.Add(new SqlParameter("@endDate", endDate.Value.ToString("yyyyMMdd")));
            }

            if (acceptStatus.HasValue)
            {
                sqlQuery += $" {(isFilter ? "AND" : "Where")} A.n상태 = @acceptStatus";
                isFilter = true;
                parameters.Add(new SqlParameter("@acceptStatus", acceptStatus));
            }

            if (!string.IsNullOrEmpty(doctorId) && InputHelper.IsNumeric(doctorId))
            {
                sqlQuery += $" {(isFilter ? "AND" : "Where")} A.n담당의사 = @doctorId";
                isFilter = true;
                parameters.Add(new SqlParameter("@doctorId", InputHelper.GetNum(doctorId, 1, int.MaxValue)));
            }

            if (!string.IsNullOrEmpty(hygienistId) && InputHelper.IsNumeric(hygienistId))
            {
                sqlQuery += $" {(isFilter ? "AND" : "Where")} A.n담당직원 = @hygienistId";
                isFilter = true;
                parameters.Add(new SqlParameter("@hygienistId", InputHelper.GetNum(hygienistId, 1, int.MaxValue)));
            }

            sqlQuery += @" ORDER BY A.sz접수시각 DESC";

            // VISIT_TIME is the four characters after the date, parsed as HHmm. A NULL DEPT_NM or
            // DR_NM becomes an empty string through DBNull.ToString().
            var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new VisitList()
                {
                    PAT_ID = dr["PAT_ID"].ToString(),
                    IO_GB = "O",
                    VISIT_YMD = DateTime.ParseExact(dr["VISIT_YMD"].ToString(), "yyyyMMdd", null).ToString("yyyy-MM-dd"),
                    VISIT_TIME = DateTime.ParseExact(dr["VISIT_TIME"].ToString(), "HHmm", null).ToString("HH:mm"),
                    DEPT_CD = dr["DEPT_CD"].ToString(),
                    DEPT_NM = dr["DEPT_NM"].ToString(),
                    DR_CD = dr["DR_CD"].ToString(),
                    DR_NM = dr["DR_NM"].ToString()
                }, parameters.ToArray());

            return rtn;
        }

        /// <summary>
        /// Looks up patients by ID_GB: JUMIN and PID both match n환자ID, while HP and any other type
        /// match the mobile number. The outer joins add doctor and department names, so a patient
        /// without a doctor still appears.
        /// </summary>
        private async Task<List<Patient>> GetPatients(ReqPatient reqBody)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string sqlQuery = @"SELECT 
                               A.[n환자ID]
                              ,A.[sz차트번호]
                              ,A.[sz이름]
                              ,A.[b성별]
                              ,A.[sz생년월일]
                              ,A.[n담당의사] as DR_CD
                              ,A.[sz휴대폰번호]
                              ,A.[sz보호자휴대폰]
                              ,A.[sz전화번호]
                              ,A.[sz우편번호]
                              ,A.[sz주소]
                              ,A.[b개인정보동의]
                              ,A.[sz최종내원일]
                              ,A.[sz등록시각]
	                          ,B.[sz이름] as DR_NM
	                          ,B.[n소속부서] as DEPT_CD
	                          ,C.[sz부서] as DEPT_NM
                          FROM [DentWeb].[dbo].[PUB_V환자정보] A
                          LEFT OUTER JOIN [DentWeb].[dbo].[PUB_V직원정보] B ON A.n담당의사 = B.nID
                          LEFT OUTER JOIN [DentWeb].[dbo].[TB_직원소속부서분류] C ON B.n소속부서 = C.nID";

            switch (reqBody.ID_GB)
            {
                case "JUMIN":
                    sqlQuery += @" WHERE [n환자ID] = @pid";
                    // JUMIN reads PAT_ID as a numeric n환자ID with a lower bound of -9999, where PID
                    // uses 1; neither branch compares any other column.
                    parameters.Add(new SqlParameter("@pid", InputHelper.GetNum(reqBody.PAT_ID, -9999, int.MaxValue)));
                    break;
                case "PID":
                    sqlQuery += @" WHERE [n환자ID] = @pid";
                    parameters.Add(new SqlParameter("@pid", InputHelper.GetNum(reqBody.PAT_ID, 1, int.MaxValue)));
                    break;
                case "HP":
                default:
                    // Phone numbers are compared with hyphens removed on both sides. Any other ID
                    // type is a phone lookup too, as in AcceptDentwebEXE.
                    sqlQuery += @" WHERE REPLACE([sz휴대폰번호],'-','') = @pid";
                    // A null PAT_ID throws NullReferenceException here, which GetPatient turns
                    // into an error response.
                    parameters.Add(new SqlParameter("@pid", reqBody.PAT_ID.Replace("-", "")));
                    break;
            }

            // JUMIN_NO is derived from the stored birth date and gender through
            // InputHelper.BirthdayToJumin, with Convert.ToByte mapping b성별 true to 1. PAT_HP is
            // returned without hyphens, and NULL doctor or department columns become empty
            // strings.
            var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new Patient()
                {
                    PAT_ID = dr["n환자ID"].ToString(),
                    PAT_NM = dr["sz이름"].ToString(),
                    JUMIN_NO = (dr["sz생년월일"] != DBNull.Value ? InputHelper.BirthdayToJumin(dr["sz생년월일"].ToString(), Convert.ToByte(dr["b성별"]) == 1) : string.Empty),
                    BIRTH_YMD = (dr["sz생년월일"] != DBNull.Value ? DateTimeHelper.ApproveParse(dr["sz생년월일"].ToString())?.ToString("yyyy-MM-dd") : string.Empty),
                    PAT_HP = dr["sz휴대폰번호"] != DBNull.Value ? dr["sz휴대폰번호"].ToString().Replace("-", "") : string.Empty,
                    DR_CD = dr["DR_CD"] != DBNull.Value ? dr["DR_CD"].ToString() : string.Empty,
                    DR_NM = dr["DR_NM"] != DBNull.Value ? dr["DR_NM"].ToString() : string.Empty,
                    DEPT_CD = dr["DEPT_CD"] != DBNull.Value ? dr["DEPT_CD"].ToString() : string.Empty,
                    DEPT_NM = dr["DEPT_NM"] != DBNull.Value ? dr["DEPT_NM"].ToString() : string.Empty
                }, parameters.ToArray());

            return rtn;
        }

        /// <summary>
        /// Response wrapper over GetPatients: no rows give an empty response, and any exception
        /// gives a logged error response.
        /// </summary>
        public async Task<ApiResponse> GetPatient(ReqPatient reqBody)
        {
            try
            {

                var rtn = await GetPatients(reqBody);

                if (rtn == null || !rtn.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(rtn);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("환자정보조회 오류", e);
            }
        }

        public async Task<ApiResponse> GetPatient(ReqPatient reqBody, bool encrypt)
        {
            try
            {
                var rtn = await GetPatients(reqBody);

                if (rtn == null || !rtn.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(rtn);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("환자정보조회 오류", e);
            }
        }

        /// <summary>
        /// Builds one entry per day of a month for one doctor. Every day starts as treatable, and
        /// then the doctor's first absence by n구분, a listed hospital holiday, and a regular closing
        /// day or closed weekday are applied in that order. The last matching rule decides
        /// TREATMENT_YN and SCH_MEMO.
        /// </summary>
        public async Task<ApiResponse> GetDoctorSchedule(ReqDoctorSchedule reqBody)
        {
            try
            {
                //미리 진료시간과 휴진일 정보를 불러옴.

                int year = InputHelper.GetNum(reqBody.YEAR, 1990, 3000);
                // The month runs from the first to the last day of YEAR/MONTH; startDay and endDay
                // bound the hospital holiday query.
                int month = InputHelper.GetNum((reqBody.MONTH), 1, 12);
                string startDay = new DateTime(year, month, 1).ToString("yyyyMMdd");
                string endDay = DateTimeHelper.GetLastDay(startDay).ToString("yyyyMMdd");

                // GetDays with no weekday mask returns every day of the month in order.
                List<Daily> calendar = GetDays(year, month);

                //선택기간에 해당하는 휴진시간 가져옴
                var docHolidays = await GetDoctorHolidays(calendar[0].StrDay, calendar.Last().StrDay, InputHelper.GetNum(reqBody.DR_CD, 0, 255));

                // The absences above read DR_CD with bounds 0..255; hospital holidays cover the
                // same month.
                var hospitalHolidays = await GetHospitalHolidays(startDay, endDay);

                TB_진료시간설정 weeklyTimeTable = await GetWeeklyTimeTable();

                var rtn = new List<DoctorSchedule>();

                foreach (var day in calendar)
                {
                    //기본적으로 검색된 모든 날짜는 '진료'라고 간주한다.
                    DoctorSchedule docSchedule = new DoctorSchedule()
                    {
                        DR_CD = reqBody.DR_CD,
                        DAY = day.DateDay,
                        TREATMENT_YN = "Y",
                        SCH_MEMO = string.Empty
                    };

                    //휴진일이 존재하면 적용하고
                    if (docHolidays.Any())
                    {
                        //구분 순서로 첫번째 휴무를 사용

                        var curFirstHoliday = docHolidays.Where(x => x.sz시작날짜 == day.StrDay)
                            .OrderBy(x => x.n구분)
                            .FirstOrDefault();
                        // n구분 1 or less blocks treatment. Higher values keep TREATMENT_YN "Y" but
                        // still put the absence's ToString() text in SCH_MEMO, so a partial-day
                        // absence shows as a memo on a treatable day.
                        if (curFirstHoliday != null)
                        {
                            //1:휴일, 2 : 휴무, '3~8' : 개인
                            if (curFirstHoliday.n구분 > 1)
                                docSchedule.TREATMENT_YN = "Y";
                            else
                                docSchedule.TREATMENT_YN = "N";

                            docSchedule.SCH_MEMO = curFirstHoliday.ToString();
                        }
                    }
                    //병원 휴가가 존재하면 적용
                    if (hospitalHolidays.Any())
                    {
                        // A listed hospital holiday always blocks the day and replaces any doctor
                        // memo.
                        var curFirstHoliday = hospitalHolidays.Where(x => x.HolidayDate == DateTimeHelper.GetDate(day.DateDay)).FirstOrDefault();
                        if (curFirstHoliday != null)
                        {
                            docSchedule.TREATMENT_YN = "N";

                            docSchedule.SCH_MEMO = curFirstHoliday.HolidayName;
                        }
                    }

                    //주간시간표를 검색해서 정규휴일로 판단되는 경우 진료불가로..
                    if (weeklyTimeTable != null)
                    {
                        // A regular closing day blocks the day with "정기휴일". Otherwise the weekday
                        // table is computed for this one day, and a closed weekday blocks it with
                        // the weekday reason.
                        if (IsRegularHoliday(DateTimeHelper.GetDate(day.DateDay), weeklyTimeTable.sz정기휴무일))
                        {
                            docSchedule.TREATMENT_YN = "N";

                            docSchedule.SCH_MEMO = "정기휴일";
                        }
                        else
                        {
                            //정기휴일은 아닌 것으로 판단되면 요일별로 휴일이 존재하는지 검사
                            HospitalTimeTable curWeekDayTable;
                            // GetWeekdayTimeTable is called directly, without the listed-holiday
                            // and regular-day steps of GetHospitalTimeTable, because both are
                            // applied above.
                            curWeekDayTable = GetWeekdayTimeTable(weeklyTimeTable, DateTimeHelper.GetDate(day.DateDay));

                            if (curWeekDayTable.HOLIDAY_YN == "Y")
                            {
                                docSchedule.TREATMENT_YN = "N";

                                docSchedule.SCH_MEMO = curWeekDayTable.HOLIDAY_NM;
                            }

                        }
                    }
                    rtn.Add(docSchedule);
                }

                // Every day of the month is returned, even when all of them are blocked.
                return ApiResponse.Succ(rtn);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("의사별 진료가능일자 조회 오류", e);
            }
        }

        /// <summary>
        /// Listed holidays in TB_공휴일 whose yyyyMMdd sz날짜 lies between the bounds, inclusive at both
        /// ends. Each date is converted to DateTime through DateTimeHelper.GetDate.
        /// </summary>
        private async Task<List<HospitalHoliday>> GetHospitalHolidays(string startDate, string endDate)
        {
            var sqlQuery = @"SELECT  [sz날짜]
                                ,[sz내용]
                            FROM [DentWeb].[dbo].[TB_공휴일]
                            WHERE [sz날짜] BETWEEN @startDate AND @endDate";


            var parameters = new SqlParameter[]{
                new SqlParameter("@startDate",startDate),
                new SqlParameter("@endDate",endDate)
            };

            var rtn = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new HospitalHoliday()
                {
                    HolidayDate = DateTimeHelper.GetDate(dr["sz날짜"].ToString()),
                    HolidayName = dr["sz내용"].ToString()
                }, parameters);

            return rtn;
        }

        /// <summary>
        /// Returns one entry per absent day for a doctor within [startDate, endDate]. Records
        /// overlapping the range are expanded day by day with GetDays, honoring their n요일 weekday
        /// mask. The result is trimmed to the range because a record may start before it or end
        /// after it. Example: a ten-day record with mask 1, queried for one day, yields an entry
        /// only if that day is one of its Mondays.
        /// </summary>
        private async Task<List<TB_개인별휴무일>> GetDoctorHolidays(string startDate, string endDate, int dr_cd)
        {
            List<TB_개인별휴무일> rtn = new List<TB_개인별휴무일>();

            var sqlQuery = @"SELECT 
                      [n담당의사]
                      ,[n구분] 
                      ,[sz시작날짜]
                      ,[sz종료날짜]
                      ,[sz시작시각]
                      ,[sz종료시각]
                      ,[n요일]
                      ,[sz내용]
                FROM [DentWeb].[dbo].[TB_개인별휴무일]
                WHERE [sz시작날짜] <= @endDate AND [sz종료날짜] >= @startDate
                AND   [n담당의사] = @dr_cd";

            var parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@endDate", endDate));
            parameters.Add(new SqlParameter("@startDate", startDate));
            parameters.Add(new SqlParameter("@dr_cd", dr_cd));

            var absences = await Program.emrSQL.ExecSQL(sqlQuery,
                dr => new TB_개인별휴무일()
                {
                    n담당의사 = (short)dr["n담당의사"],
                    n구분 = (byte)dr["n구분"],
                    sz시작날짜 = dr["sz시작날짜"].ToString(),
                    sz종료날짜 = dr["sz종료날짜"].ToString(),
                    sz시작시각 = dr["sz시작시각"].ToString(),
                    sz종료시각 = dr["sz종료시각"].ToString(),
                    n요일 = (byte)dr["n요일"],
                    sz내용 = dr["sz내용"].ToString()
                }, parameters.ToArray());

            if (!absences.Any())
                return rtn;
            else
            {
                //값은 존재하나, 요일이 지정이 되어 있지 않을 수 있다,, 

                foreach (var item in absences)
                {
                    // A one-day record comes back as that day whatever its mask, because GetDays
                    // short-circuits when start equals end.
                    var calendar = GetDays(item.sz시작날짜, item.sz종료날짜, item.n요일);
                    if (calendar.Any())
                    {
                        foreach (var day in calendar)
                        {
                            // Each expanded entry is a single-day copy with n요일 0, so callers can
                            // match it by sz시작날짜 alone.
                            TB_개인별휴무일 dh = new TB_개인별휴무일()
                            {
                                n담당의사 = item.n담당의사,
                                n구분 = item.n구분,
                                sz시작날짜 = day.StrDay,
                                sz종료날짜 = day.StrDay,
                                sz시작시각 = item.sz시작시각,
                                sz종료시각 = item.sz종료시각,
                                n요일 = 0,
                                sz내용 = item.sz내용
                            };

                            rtn.Add(dh);
                        }
                    }
                }

                //유효한 날짜만 RETURN
                return rtn.Where(x => DateTime.ParseExact(x.sz시작날짜, "yyyyMMdd", null) >= DateTime.ParseExact(startDate, "yyyyMMdd", null) &&
                    DateTime.ParseExact(x.sz시작날짜, "yyyyMMdd", null) <= DateTime.ParseExact(endDate, "yyyyMMdd", null)
                    ).ToList();

            }

        }

        /// <summary>
        /// Every day of the given month, from the first to DateTimeHelper.GetLastDay, with no
        /// weekday restriction.
        /// </summary>
        private List<Daily> GetDays(int year, int month)
        {
            DateTime fromDate = new DateTime(year, month, 1);
            DateTime endDate = DateTimeHelper.GetLastDay(fromDate);
            return GetDays(fromDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"), 0);
        }

        /// <summary>
        /// Lists days from startDate to endDate inclusive, both in yyyyMMdd, optionally keeping
        /// only the weekdays chosen by weekdayMask. A start after the end yields an empty list,
        /// because the loop never runs.
        /// </summary>
        private List<Daily> GetDays(string startDate, string endDate, int weekdayMask)
        {
            var rtn = new List<Daily>();

            var fd = DateTime.ParseExact(startDate, "yyyyMMdd", null);
            var ed = DateTime.ParseExact(endDate, "yyyyMMdd", null);
            // A single-day range always returns that one day, whatever weekdayMask says.
            if (fd.Equals(ed))
            {
                var day = new Daily()
                {
                    DateDay = fd.ToString("yyyy-MM-dd"),
                    StrDay = fd.ToString("yyyyMMdd"),
                    DayOfWeek = (int)fd.DayOfWeek //요일정보
                };
                rtn.Add(day);

                return rtn;
            }

            // 각 일자들에 대한 데이터 생성
            while (fd <= ed)
            {
                var day = new Daily()
                {
                    DateDay = fd.ToString("yyyy-MM-dd"),
                    StrDay = fd.ToString("yyyyMMdd"),
                    DayOfWeek = (int)fd.DayOfWeek //요일정보
                };
                rtn.Add(day);
                fd = fd.AddDays(1);
            }

            //요일별 제한하지 않을 경우
            if (weekdayMask == 0 || weekdayMask == 127)
                return rtn;


            // Masks 0 and 127 (all seven bits) have already returned the full list; any other mask
            // is decoded into DayOfWeek numbers. Example: mask 5 keeps Mondays and Wednesdays.
            List<int> selectedDays = GetSelectDayofWeeks(weekdayMask);

            //요일에 해당하지 않는 경우 날짜 평가를 하지 않음.
            if (!selectedDays.Any())
                return rtn;

            return rtn.Where(x => selectedDays.Contains(x.DayOfWeek)).ToList();

        }

        /// <summary>
        /// Decodes a 7-bit weekday mask: bit 0 is Monday, bit 1 Tuesday, on up to bit 5 Saturday
        /// and bit 6 Sunday. The binary string is padded to seven digits and read left to right
        /// against an array ordered Sunday to Monday. Example: 5 is "0000101", so index 4 gives
        /// Wednesday and index 6 Monday. A mask above 127 has more than seven digits, and a '1' at
        /// index 7 or beyond throws.
        /// </summary>
        private List<int> GetSelectDayofWeeks(int weekdayMask)
        {
            string binaryMask = Convert.ToString(weekdayMask, 2).PadLeft(7, '0');
            int[] weekdays = { (int)DayOfWeek.Sunday, (int)DayOfWeek.Saturday, (int)DayOfWeek.Friday, (int)DayOfWeek.Thursday, (int)DayOfWeek.Wednesday, (int)DayOfWeek.Tuesday, (int)DayOfWeek.Monday };
            List<int> selectedDays = new List<int>();

            for (int i = 0; i < binaryMask.Length; i++)
            {
                if (binaryMask[i] == '1')
                    selectedDays.Add(weekdays[i]);
            }

            return selectedDays;
        }

        /// <summary>
        /// Returns one slot per reservation interval for a doctor on one date, with ISRESERVE_YN
        /// saying whether it can be booked. Slots come from GetTimeScheduleMaster. On an open day
        /// they are then closed by the doctor's absences and by existing bookings that overlap
        /// them.
        /// </summary>
        public async Task<ApiResponse> GetDoctorTimeSchedule(ReqDoctorSchedule reqBody)
        {
            try
            {
                //선택한 의사의 일자별 예약현황을 반환함.
                //일자별 예약이 불가능이라도 예약시간대는 필요. 
                DateTime rsvDate = new DateTime(InputHelper.GetNum(reqBody.YEAR, 2000, 2999), InputHelper.GetNum(reqBody.MONTH, 1, 12), InputHelper.GetNum(reqBody.DAY, 1, 31));
                // The date is built with YEAR bounds 2000..2999 here, against 1990..3000 in
                // GetDoctorSchedule. A day that does not exist in the month, such as 31 in a
                // thirty-day month, makes the DateTime constructor throw, which becomes an error
                // response.
                var hospTimeTable = await GetHospitalTimeTable(rsvDate);

                if (string.IsNullOrEmpty(hospTimeTable.HOSP_OPEN_TM))
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림");

                //의사코드
                int dr_cd = InputHelper.GetNum(reqBody.DR_CD, 0, 9999);

                //1. 예약시간표를 불러온다...
                var timeScheduleMaster = await GetTimeScheduleMaster(hospTimeTable);

                // DR_CD is stamped on every slot before any return, so holiday responses carry it
                // too.
                timeScheduleMaster.ForEach(x => x.DR_CD = reqBody.DR_CD);

                //병원휴진이면 그대로 반환하고 아니면
                if (hospTimeTable.HOLIDAY_YN == "Y")
                {
                    //전체가 예약 불가능..
                    return ApiResponse.Succ(timeScheduleMaster);
                }
                else
                {
                    //병원은 진료중..
                    //1.1 해당 의사가 휴무를 걸었는지 검색
                    var docHolidays = await GetDoctorHolidays
                        (rsvDate.ToString("yyyyMMdd"), rsvDate.ToString("yyyyMMdd"), dr_cd);

                    // Absences are applied in n구분 order. A value of 1 or less closes every slot
                    // and stops the loop; larger values close only the slots overlapping their
                    // sz시작시각..sz종료시각 window.
                    if (docHolidays.Any())
                    {
                        //휴일, 휴무, 개인 순서로 검사. 
                        foreach (var docHoliday in docHolidays.OrderBy(x => x.n구분).ToList())
                        {
                            if (docHoliday.n구분 <= 1)
                            {
                                timeScheduleMaster.ForEach(x =>
                                {
                                    x.ISRESERVE_YN = "N";
                                    x.SCH_MEMO = docHoliday.GetDivisionName();
                                });
                                break;
                            }
                            else
                            {
                                //개인휴가인 경우만 체크함.
                                var holidayStart = TimeSpan.ParseExact(docHoliday.sz시작시각.Insert(2, ":"), @"hh\:mm", null);
                                // The HHmm values get a colon and are parsed with hh\:mm, so
                                // "1330" becomes 13:30. An empty or short value throws and fails
                                // the whole request.
                                var holidayEnd = TimeSpan.ParseExact(docHoliday.sz종료시각.Insert(2, ":"), @"hh\:mm", null);
                                timeScheduleMaster.ForEach(x =>
                                {
                                    var curStarT = TimeSpan.Parse(x.TRSTART_TM);
                                    var curEndT = TimeSpan.Parse(x.TREND_TM);
                                    //중간에 걸려 있으면 제외함.
                                    if (curStarT <= holidayEnd && curEndT >= holidayStart)
                                    {
                                        x.ISRESERVE_YN = "N";
                                        x.SCH_MEMO = docHoliday.GetDivisionName();
                                    }
                                });
                            }
                        }

                    }
                    //2. 예약자료를 불러와서 수정...
                    var resvs = await GetReservations(rsvDate.ToString("yyyyMMdd"), rsvDate.ToString("yyyyMMdd"), dr_cd.ToString());

                    //예약자료가 존재하는 경우
                    foreach (var resv in resvs)
                    {
                        // A booking spans REG_TIME to RSVEND_TM, and the overlap test is inclusive
                        // at both ends. With 30-minute slots, the 10:00–10:29 slot stays open
                        // beside a 10:30–10:59 booking, because 10:29 is before 10:30. A booking
                        // whose duration could not be read has an empty RSVEND_TM, and
                        // TimeSpan.Parse then throws.
                        var rsvStart = TimeSpan.Parse(resv.RSVSTART_TM);
                        var rsvEnd = TimeSpan.Parse(resv.RSVEND_TM);

                        timeScheduleMaster.ForEach(x =>
                        {
                            var curStarT = TimeSpan.Parse(x.TRSTART_TM);
                            var curEndT = TimeSpan.Parse(x.TREND_TM);
                            //중간에 걸려 있으면 제외함.
                            if (curStarT <= rsvEnd && curEndT >= rsvStart)
                            {
                                x.ISRESERVE_YN = "N";
                                x.SCH_MEMO = "예약";
                            }
                        });
                    }

                    // Bookings are applied last, so "예약" replaces an absence memo wherever both
                    // touch the same slot.
                    return ApiResponse.Succ(timeScheduleMaster);
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("의사별 진료일 진료가능시간 목록 조회", e);
            }
        }

        /// <summary>
        /// Cuts the reservation window into RSV_TERM-minute slots, each ending one minute before
        /// the next starts. It then closes all slots on a holiday and those overlapping lunch or
        /// dinner. Example: 09:00 to 10:00 with a 30-minute term gives 09:00–09:29 and 09:30–09:59.
        /// A slot is created whenever its start is before the close, so with a 10:15 close the
        /// 10:00 slot still runs to 10:29.
        /// </summary>
        private async Task<List<DoctorTimeSchedule>> GetTimeScheduleMaster(HospitalTimeTable timeTable)
        {
            var rtn = new List<DoctorTimeSchedule>();

            // Throws if RSV_OPEN_TM is empty, which is why callers check HOSP_OPEN_TM first.
            // Holiday tables carry the day's reservation hours for this.
            DateTime curStartT = DateTime.ParseExact(timeTable.RSV_OPEN_TM, "HH:mm", null);
            // Both times are parsed with HH:mm onto today's date, so a window whose close is
            // earlier than its open, such as 22:00 to 02:00, yields no slots.
            DateTime endT = DateTime.ParseExact(timeTable.RSV_CLOSE_TM, "HH:mm", null);
            // The term is re-read from text with the same 1..1000 bounds as the reservation
            // checks.
            int term = InputHelper.GetNum(timeTable.RSV_TERM, 1, 1000);

            while (curStartT < endT)
            {
                DoctorTimeSchedule dts = new DoctorTimeSchedule()
                {
                    TIME = curStartT.ToString("HH:mm"),
                    ISRESERVE_YN = "Y",
                    SCH_MEMO = string.Empty,
                    TRSTART_TM = curStartT.ToString("HH:mm"),
                    TREND_TM = curStartT.AddMinutes(term - 1).ToString("HH:mm")
                };

                rtn.Add(dts);
                curStartT = curStartT.AddMinutes(term);
            }

            // The steps run holiday, lunch, dinner, so on a holiday a meal slot's memo replaces
            // the holiday name.
            if (timeTable.HOLIDAY_YN == "Y")
            {
                rtn.ForEach(x =>
                {
                    x.ISRESERVE_YN = "N";
                    x.SCH_MEMO = timeTable.HOLIDAY_NM;
                });
            }
            // Lunch closes any slot touching the window, inclusively. With lunch 13:00–14:00 and
            // 30-minute slots, 12:30–12:59 stays open because 12:59 is before 13:00, while
            // 14:00–14:29 closes because its start equals the lunch end.
            if (timeTable.LUNCH_YN == "Y")
            {
                TimeSpan lunchStart = TimeSpan.Parse(timeTable.LUNCH_STM);
                TimeSpan lunchEnd = TimeSpan.Parse(timeTable.LUNCH_ETM);
                rtn.ForEach(x =>
                {
                    var curStarT = TimeSpan.Parse(x.TRSTART_TM);
                    var curEndT = TimeSpan.Parse(x.TREND_TM);
                    //중간에 걸려 있으면 제외함.
                    if (curStarT <= lunchEnd && curEndT >= lunchStart)
                    {
                        x.ISRESERVE_YN = "N";
                        x.SCH_MEMO = "점심시간";
                    }
                });
            }
            // Dinner uses the same inclusive overlap test as lunch.
            if (timeTable.DINNER_YN == "Y")
            {
                TimeSpan dinnerStart = TimeSpan.Parse(timeTable.DINNER_STM);
                TimeSpan dinnerEnd = TimeSpan.Parse(timeTable.DINNER_ETM);
                rtn.ForEach(x =>
                {
                    var curStarT = TimeSpan.Parse(x.TRSTART_TM);
                    var curEndT = TimeSpan.Parse(x.TREND_TM);
                    //중간에 걸려 있으면 제외함.
                    if (curStarT <= dinnerEnd && curEndT >= dinnerStart)
                    {
                        x.ISRESERVE_YN = "N";
                        x.SCH_MEMO = "저녁시간";
                    }
                });
            }
            return rtn;
        }

        /// <summary>
        /// Reservations between two bounds, optionally for one doctor and one patient, newest
        /// first. The bound length picks the comparison: a 12-character yyyyMMddHHmm pair compares
        /// the whole sz예약시각, and any other length compares that many leading characters, so an
        /// 8-character pair selects whole days. endDate is compared with the same prefix length as
        /// startDate.
        /// </summary>
        private async Task<List<Reservation>> GetReservations(string startDate, string endDate, string dr_CD = null, string patID = null)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            var sqlQuery = @"SELECT
                        A.nID as RESV_ID
	                    ,A.n환자ID as PAT_ID
	                    ,LEFT(A.sz예약시각, 4) + '-' + SUBSTRING(A.sz예약시각, 5, 2) + '-' + SUBSTRING(A.sz예약시각, 7, 2) as REG_YMD
	                    ,STUFF(RIGHT(A.sz예약시각,4),3,0,':') as REG_TIME
	                    ,A.n담당의사 as DR_CD
	                    ,B.sz이름 as DR_NM
	                    ,B.n소속부서 as DEPT_CD
	                    ,C.sz부서 as DEPT_NM
	                    ,A.n소요시간 as TREATMENT_TM
                    FROM (([dbo].[PUB_V예약정보] A
                    LEFT OUTER JOIN  [dbo].[PUB_V직원정보] B ON A.n담당의사=B.[nID])
                    LEFT OUTER JOIN  [dbo].[TB_직원소속부서분류] C ON B.[n소속부서]=C.[nID])";
            int startDateLength = startDate.Length;
            // Only the integer length is spliced into the SQL text; both bounds travel as
            // parameters.
            if (startDateLength == 12)
                sqlQuery += $" WHERE A.sz예약시각 BETWEEN @startDate AND @endDate";
            else
                sqlQuery += $" WHERE LEFT(A.sz예약시각,{startDateLength}) BETWEEN @startDate AND @endDate";

            parameters.Add(new SqlParameter("@startDate", startDate));
            parameters.Add(new SqlParameter("@endDate", endDate));

            // A non-numeric doctor or patient id is skipped without error, so the query is not
            // restricted by it.
            if (!string.IsNullOrEmpty(dr_CD) && int.TryParse(dr_CD, out int intdr_cd))
            {
                sqlQuery += " AND A.n담당의사 = @dr_cd";
                parameters.Add(new SqlParameter("@dr_cd", intdr_cd));
            }

            if (!string.IsNullOrEmpty(patID) && int.TryParse(patID, out int intpID))
            {
                sqlQuery += " AND A.n환자ID = @pID";
                parameters.Add(new SqlParameter("@pID", intpID));
            }

            sqlQuery += " order by A.sz예약시각 desc";

            return await Program.emrSQL.ExecSQL(sqlQuery,
                dr =>
                {

                    // REG_YMD and REG_TIME arrive from SQL already formatted as yyyy-MM-dd and
                    // HH:mm, cut from sz예약시각. RSVSTART_TM repeats REG_TIME.
                    Reservation rtnValue = new Reservation()
                    {
                        RSV_ID = dr["RESV_ID"].ToString(),
                        PAT_ID = dr["PAT_ID"].ToString(),
                        REG_YMD = dr["REG_YMD"].ToString(),
                        REG_TIME = dr["REG_TIME"].ToString(),
                        DR_CD = dr["DR_CD"].ToString(),
                        DR_NM = dr["DR_NM"].ToString(),
                        DEPT_CD = dr["DEPT_CD"].ToString(),
                        DEPT_NM = dr["DEPT_NM"].ToString(),
                        RSVSTART_TM = dr["REG_TIME"].ToString()
                    };
                    // The end is the start plus n소요시간 minus one minute, so 10:00 with 30 gives
                    // 10:29, matching the slot convention. 오전 is chosen for hours below 12. If
                    // either the start or the duration cannot be parsed, AMPMFLAG_NM and RSVEND_TM
                    // are both left empty.
                    if (TimeSpan.TryParse(rtnValue.RSVSTART_TM, out TimeSpan rsvstart) && int.TryParse(dr["TREATMENT_TM"].ToString(), out int rsvTerm))
                    {
                        rtnValue.AMPMFLAG_NM = (rsvstart.Hours < 12 ? "오전" : "오후");
                        TimeSpan rsvEnd = rsvstart.Add(TimeSpan.FromMinutes(rsvTerm - 1));
                        rtnValue.RSVEND_TM = rsvEnd.ToString(@"hh\:mm");
                    }
                    else
                    {
                        rtnValue.AMPMFLAG_NM = "";
                        rtnValue.RSVEND_TM = "";
                    }
                    return rtnValue;
                }
                , parameters.ToArray());
        }

        /// <summary>
        /// Single reservation by nID, with the same projection as the range overload; an unknown id
        /// returns an empty list.
        /// </summary>
        private async Task<List<Reservation>> GetReservations(int rsvID)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            var sqlQuery = @"SELECT
                        A.nID as RESV_ID
	                    ,A.n환자ID as PAT_ID
	                    ,LEFT(A.sz예약시각, 4) + '-' + SUBSTRING(A.sz예약시각, 5, 2) + '-' + SUBSTRING(A.sz예약시각, 7, 2) as REG_YMD
	                    ,STUFF(RIGHT(A.sz예약시각,4),3,0,':') as REG_TIME
	                    ,A.n담당의사 as DR_CD
	                    ,B.sz이름 as DR_NM
	                    ,B.n소속부서 as DEPT_CD
	                    ,C.sz부서 as DEPT_NM
	                    ,A.n소요시간 as TREATMENT_TM
                    FROM (([dbo].[PUB_V예약정보] A
                    LEFT OUTER JOIN  [dbo].[PUB_V직원정보] B ON A.n담당의사=B.[nID])
                    LEFT OUTER JOIN  [dbo].[TB_직원소속부서분류] C ON B.[n소속부서]=C.[nID])
                    WHERE A.nID = @rsvID";

            parameters.Add(new SqlParameter("@rsvID", rsvID));

            return await Program.emrSQL.ExecSQL(sqlQuery,
                dr =>
                {

                    Reservation rtnValue = new Reservation()
                    {
                        RSV_ID = dr["RESV_ID"].ToString(),
                        PAT_ID = dr["PAT_ID"].ToString(),
                        REG_YMD = dr["REG_YMD"].ToString(),
                        REG_TIME = dr["REG_TIME"].ToString(),
                        DR_CD = dr["DR_CD"].ToString(),
                        DR_NM = dr["DR_NM"].ToString(),
                        DEPT_CD = dr["DEPT_CD"].ToString(),
                        DEPT_NM = dr["DEPT_NM"].ToString(),
                        RSVSTART_TM = dr["REG_TIME"].ToString()
                    };
                    if (TimeSpan.TryParse(rtnValue.RSVSTART_TM, out TimeSpan rsvstart) && int.TryParse(dr["TREATMENT_TM"].ToString(), out int rsvTerm))
                    {
                        rtnValue.AMPMFLAG_NM = (rsvstart.Hours < 12 ? "오전" : "오후");
                        TimeSpan rsvEnd = rsvstart.Add(TimeSpan.FromMinutes(rsvTerm - 1));
                        rtnValue.RSVEND_TM = rsvEnd.ToString(@"hh\:mm");
                    }
                    else
                    {
                        rtnValue.AMPMFLAG_NM = "";
                        rtnValue.RSVEND_TM = "";
                    }
                    return rtnValue;
                }
                , parameters.ToArray());
        }


        /// <summary>
        /// START_DT and END_DT are stripped of '-', ':' and spaces, so their remaining length
        /// drives GetReservations. A date with a time to the minute gives 12 digits and a
        /// full-timestamp comparison, while a date alone gives 8 and whole days. Only PAT_ID
        /// narrows the result further; no doctor filter is applied.
        /// </summary>
        public async Task<ApiResponse> GetReservation(ReqReservation reqBody)
        {
            try
            {
                // A null START_DT or END_DT throws NullReferenceException, which the catch returns
                // as an error response.
                string DateStart = reqBody.START_DT.Replace("-", "").Replace(":", "").Replace(" ", "");
                string DateEnd = reqBody.END_DT.Replace("-", "").Replace(":", "").Replace(" ", "");


                var rtn = await GetReservations(DateStart, DateEnd, null, reqBody.PAT_ID);

                if (rtn == null || !rtn.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(rtn);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("예약정보조회 오류", e);
            }
        }

        /// <summary>
        /// Validates and books one reservation, checking in order: time table and holiday,
        /// reservation window, lunch and dinner, doctor absences, past time, a same-day booking by
        /// this patient with this doctor, then overlap with any booking of that doctor. Only after
        /// every check passes does the executable run with action C. The booking at that minute is
        /// then read back as the result.
        /// </summary>
        public async Task<ApiResponse> AddReservation(ReqAddReservation reqBody)
        {
            try
            {
                DateTime rsvDate = DateTimeHelper.GetDate(reqBody.REG_YMD);
                var hospTimeTable = await GetHospitalTimeTable(rsvDate);

                // The slot length doubles as the booking length: rsvTimeEnd below is the start
                // plus rsvTerm minus one minute.
                int rsvTerm = InputHelper.GetNum(hospTimeTable.RSV_TERM, 1, 1000);
                if (string.IsNullOrEmpty(hospTimeTable.HOSP_OPEN_TM))
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림");

                if (hospTimeTable.HOLIDAY_YN == "Y")
                    return ApiResponse.Exception($"[{hospTimeTable.HOLIDAY_NM}] " + rsvDate.ToString("yyyy년 MM월 dd일") + "은 예약할 수 없습니다.", "예약불가");

                // TimeSpan.Parse reads REG_TIME such as "10:30"; a value it cannot read throws and
                // ends in the error response.
                TimeSpan rsvTime = TimeSpan.Parse(reqBody.REG_TIME);
                TimeSpan rsvTimeEnd = rsvTime.Add(TimeSpan.FromMinutes(rsvTerm - 1));

                var openT = TimeSpan.Parse(hospTimeTable.RSV_OPEN_TM);
                var closeT = TimeSpan.Parse(hospTimeTable.RSV_CLOSE_TM);

                // Only the start is tested, inclusive of the close: with a 09:00–18:00 window,
                // 18:00 passes and 18:01 fails, and the booking may then run past the close.
                if (rsvTime < openT || rsvTime > closeT)
                    return ApiResponse.Exception("진료시간이 아닙니다. 진료시간은 " + openT.ToString(@"hh\:mm") + "부터 " + closeT.ToString(@"hh\:mm") + "까지입니다.", "예약불가");

                // Lunch and dinner compare only rsvTime with the window, inclusive at both ends;
                // rsvTimeEnd is used only by the absence and overlap checks below.
                if (hospTimeTable.LUNCH_YN == "Y")
                {
                    TimeSpan lunchStart = TimeSpan.Parse(hospTimeTable.LUNCH_STM);
                    TimeSpan lunchEnd = TimeSpan.Parse(hospTimeTable.LUNCH_ETM);
                    if (rsvTime >= lunchStart && rsvTime <= lunchEnd)
                    {
                        return ApiResponse.Exception("점심시간은 예약할 수 없는 예약시간 입니다.", "예약불가");
                    }
                }
                if (hospTimeTable.DINNER_YN == "Y")
                {
                    TimeSpan dinnerStart = TimeSpan.Parse(hospTimeTable.DINNER_STM);
                    TimeSpan dinnerEnd = TimeSpan.Parse(hospTimeTable.DINNER_ETM);
                    if (rsvTime >= dinnerStart && rsvTime <= dinnerEnd)
                    {
                        return ApiResponse.Exception("저녁시간은 예약할 수 없는 예약시간 입니다.", "예약불가");
                    }
                }

                int dr_cd = InputHelper.GetNum(reqBody.DR_CD, 0, 9999); // DR_CD :  [n담당의사] 값임....
                var docHolidays = await GetDoctorHolidays(rsvDate.ToString("yyyyMMdd"), rsvDate.ToString("yyyyMMdd"), dr_cd);

                // Same order as GetDoctorTimeSchedule: an absence with n구분 1 or less refuses the
                // whole day, and later kinds refuse only when their HHmm window overlaps
                // rsvTime..rsvTimeEnd inclusively.
                if (docHolidays.Any())
                {
                    //휴일, 휴무, 개인 순서로 검사. 
                    foreach (var docHoliday in docHolidays.OrderBy(x => x.n구분).ToList())
                    {
                        if (docHoliday.n구분 <= 1)
                        {
                            return ApiResponse.Exception($"진료의사의 {docHoliday.GetDivisionName()}입니다.", "예약불가");
                        }
                        else
                        {
                            //개인휴가인 경우만 체크함.
                            var holidayStart = TimeSpan.Parse(docHoliday.sz시작시각.Insert(2, ":"));
                            var holidayEnd = TimeSpan.Parse(docHoliday.sz종료시각.Insert(2, ":"));

                            //중간에 걸려 있으면 제외함.
                            if (holidayStart <= rsvTimeEnd && holidayEnd >= rsvTime)
                            {
                                return ApiResponse.Exception($"담당 의사의 개인 일정 중입니다.[{docHoliday}]", "예약불가");
                            }
                        }
                    }
                }

                //과거 시점의 예약은 등록 할 수 없도록 처리함.
                DateTime rsvDateTime = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                // Compared with local DateTime.Now, so a request for the current minute is refused
                // once any seconds of that minute have passed.
                if (DateTime.Now > rsvDateTime)
                    return ApiResponse.Exception("예약일시는 과거시점으로 등록이 불가능 합니다.", "예약 불가");

                //환자는 이미 존재해야 한다.
                int pID = int.Parse(reqBody.PAT_ID);

                // The int.Parse above throws FormatException for a non-numeric PAT_ID before any
                // booking lookup; rsvDateTime is parsed again from the same inputs and gets the
                // same value.
                rsvDateTime = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);

                //1. 이미 해당 시간에 예약이 되어 있는지 체크함.
                var resvs = await GetReservations(rsvDateTime.ToString("yyyyMMdd") + "0000", rsvDateTime.ToString("yyyyMMdd") + "2359", dr_cd.ToString(), reqBody.PAT_ID);

                // The lookup spans the whole day, yyyyMMdd0000 to yyyyMMdd2359, for this doctor
                // and this patient, so through this path a patient can hold only one booking per
                // doctor per day.
                if (resvs.Any())
                {
                    return ApiResponse.Exception($"이미 {resvs[0].REG_TIME.Replace(":", "시")}분에 예약이 되어 있습니다.", "예약불가", resvs);
                }

                //복합적으로 기존 예약시간에 걸려있는지 겹쳐있는지 여부를 판단하여...
                if (await IsReservationDuplicate(rsvDate, rsvTime, rsvTimeEnd, dr_cd))
                {
                    // On an overlap, only bookings starting at exactly the requested minute are
                    // fetched as payload. An overlap with a booking that starts earlier finds
                    // none, and the message is returned alone.
                    resvs = await GetReservations(rsvDateTime.ToString("yyyyMMddHHmm"), rsvDateTime.ToString("yyyyMMddHHmm"), dr_cd.ToString());

                    if (resvs == null || !resvs.Any())
                        return ApiResponse.Exception($"이미 예약된 시간입니다.", "예약불가");
                    else
                        return ApiResponse.Exception($"이미 예약된 시간입니다.", "예약불가", resvs);
                }

                // ID 1 with action C. The booking start, patient, doctor as Int16 and a duration
                // equal to the slot length, read with a lower bound of 10 minutes, are written for
                // the executable.
                덴트웹예약 resv = new 덴트웹예약()
                {
                    Token = "YOUR_DENTWEB_TOKEN",
                    ID = 1,
                    RsvTime = rsvDateTime,
                    PtID = pID,                     //환자ID
                    Duration = (byte)InputHelper.GetNum(hospTimeTable.RSV_TERM, 10, 1000),
                    RsvType = 0,                    //0 일반예약 1 직원예약  2 휴무
                    Status = 0,                     //0 대기중 
                    Doctor = Int16.Parse(dr_cd.ToString()),
                    Content = "Mobile 예약",
                    Memo = string.Empty,
                    NewPatientName = string.Empty,
                    NewPatientPhone = string.Empty
                };

                int Result = 덴트웹EXE실행("C", resv);

                // Any exit code other than 1 counts as failure, including 0 for a missing
                // executable.
                if (Result != 1)
                    return ApiResponse.Exception("예약 등록 작업이 실패하였습니다.", "예약실패");

                // The result re-reads the bookings at that exact minute for this doctor and
                // patient, so it shows what was actually stored.
                return ApiResponse.Succ(await GetReservations(rsvDateTime.ToString("yyyyMMddHHmm"), rsvDateTime.ToString("yyyyMMddHHmm"), dr_cd.ToString(), reqBody.PAT_ID));
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("예약등록 오류", e);
            }
        }

        /// <summary>
        /// Counts the doctor's bookings on rsvDate whose interval touches rsvTime..rsvTimeEnd,
        /// skipping the booking whose nID is rsvID (0 when adding). Times are compared as
        /// zero-padded HH:mm strings, which keeps string order equal to time order. Example: an
        /// existing 10:00 booking of 30 minutes spans 10:00 to 10:29; a 10:30–10:59 request does
        /// not collide, while a 10:15 request does.
        /// </summary>
        private async Task<bool> IsReservationDuplicate(DateTime rsvDate, TimeSpan rsvTime, TimeSpan rsvTimeEnd, int dr_cd, int rsvID = 0)
        {
            var sqlQuery = @"SELECT count(*)
                        FROM (
	                        SELECT 
				                   A.[nID]
	                              ,A.[n환자ID]
	                              ,A.[sz예약시각]
		                          ,STUFF(RIGHT(A.sz예약시각,4), 3, 0, ':') as StartTM
		                          ,CONVERT(VARCHAR(5), DATEADD(MINUTE, A.[n소요시간]-1, CAST(STUFF(RIGHT(A.sz예약시각,4), 3, 0, ':') AS TIME)), 108) as EndTM
	                              ,A.[n소요시간]
	                              ,A.[n예약종류]
	                              ,A.[n이행현황]
	                              ,A.[n담당의사]
	                              ,A.[sz예약내용]
	                              ,A.[sz메모]
	                              ,A.[sz이름]
	                              ,A.[sz전화]
	                          FROM [DentWeb].[dbo].[PUB_V예약정보] A
	                          WHERE [sz예약시각] like @rsvDate +'%'
	                          AND [n담당의사] = @dr_cd
	                          AND A.[nID] <> @rsvID) AA
                        WHERE AA.StartTM <= @rsvTimeEnd
                        AND   AA.EndTM >= @rsvTime";

            // The date is matched with LIKE on its yyyyMMdd prefix. The time bounds are formatted
            // as hh:mm to match StartTM, and EndTM, which CONVERT style 108 renders as hh:mi:ss
            // and VARCHAR(5) cuts to five characters.
            var parameters = new SqlParameter[]{
                new SqlParameter("@rsvDate",rsvDate.ToString("yyyyMMdd"))
                ,new SqlParameter("@dr_cd",dr_cd)
                ,new SqlParameter("@rsvID",rsvID)
                ,new SqlParameter("@rsvTimeEnd",rsvTimeEnd.ToString(@"hh\:mm"))
                ,new SqlParameter("@rsvTime",rsvTime.ToString(@"hh\:mm"))
            };

            // The count is cast straight to int; any existing booking for that doctor that
            // overlaps the requested time counts as a duplicate, except the one being changed
            // (rsvID).
            return ((int)await Program.emrSQL.ExecuteScalarAsync(sqlQuery, parameters)) > 0;
        }

        /// <summary>
        /// Moves an existing reservation after the same checks as AddReservation, with two
        /// additions: the doctor code must appear in GetDoctors, and the reservation must exist by
        /// RSV_ID. The overlap check excludes the reservation itself. The executable then runs with
        /// action U, and the record is read back by id.
        /// </summary>
        public async Task<ApiResponse> UpdateReservation(ReqAddReservation reqBody)
        {
            try
            {
                // Codes not returned by GetDoctors are refused before any time checks run.
                List<Doctor> doctors = await GetDoctors(reqBody.DR_CD);
                if (doctors == null || !doctors.Any())
                    return ApiResponse.Exception("의사코드가 유효하지 않습니다.", "알림");

                int dr_cd = InputHelper.GetNum(reqBody.DR_CD, 0, 9999);

                DateTime rsvDate = DateTimeHelper.GetDate(reqBody.REG_YMD);
                var hospTimeTable = await GetHospitalTimeTable(rsvDate);

                int rsvTerm = InputHelper.GetNum(hospTimeTable.RSV_TERM, 1, 1000);
                if (string.IsNullOrEmpty(hospTimeTable.HOSP_OPEN_TM))
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림");

                if (hospTimeTable.HOLIDAY_YN == "Y")
                    return ApiResponse.Exception($"[{hospTimeTable.HOLIDAY_NM}] " + rsvDate.ToString("yyyy년 MM월 dd일") + "은 예약할 수 없습니다.", "예약변경 불가");

                TimeSpan rsvTime = TimeSpan.Parse(reqBody.REG_TIME);
                TimeSpan rsvTimeEnd = rsvTime.Add(TimeSpan.FromMinutes(rsvTerm - 1));

                var openT = TimeSpan.Parse(hospTimeTable.RSV_OPEN_TM);
                var closeT = TimeSpan.Parse(hospTimeTable.RSV_CLOSE_TM);

                if (rsvTime < openT || rsvTime > closeT)
                    return ApiResponse.Exception("진료시간이 아닙니다. 진료시간은 " + openT.ToString(@"hh\:mm") + "부터 " + closeT.ToString(@"hh\:mm") + "까지입니다.", "예약변경 불가");

                if (hospTimeTable.LUNCH_YN == "Y")
                {
                    TimeSpan lunchStart = TimeSpan.Parse(hospTimeTable.LUNCH_STM);
                    TimeSpan lunchEnd = TimeSpan.Parse(hospTimeTable.LUNCH_ETM);

                    if (rsvTime >= lunchStart && rsvTime <= lunchEnd)
                    {
                        return ApiResponse.Exception("점심시간은 예약할 수 없는 예약시간 입니다.", "예약변경 불가");
                    }
                }
                if (hospTimeTable.DINNER_YN == "Y")
                {
                    TimeSpan dinnerStart = TimeSpan.Parse(hospTimeTable.DINNER_STM);
                    TimeSpan dinnerEnd = TimeSpan.Parse(hospTimeTable.DINNER_ETM);

                    if (rsvTime >= dinnerStart && rsvTime <= dinnerEnd)
                    {
                        return ApiResponse.Exception("저녁시간은 예약할 수 없는 예약시간 입니다.", "예약변경 불가");
                    }
                }

                var docHolidays = await GetDoctorHolidays(rsvDate.ToString("yyyyMMdd"), rsvDate.ToString("yyyyMMdd"), dr_cd);

                if (docHolidays.Any())
                {
                    //휴일, 휴무, 개인 순서로 검사. 
                    foreach (var docHoliday in docHolidays.OrderBy(x => x.n구분).ToList())
                    {
                        if (docHoliday.n구분 <= 1)
                        {
                            return ApiResponse.Exception($"진료의사의 {docHoliday.GetDivisionName()}입니다.", "예약변경 불가");
                        }
                        else
                        {
                            //개인휴가인 경우만 체크함.
                            var holidayStart = TimeSpan.Parse(docHoliday.sz시작시각.Insert(2, ":"));
                            var holidayEnd = TimeSpan.Parse(docHoliday.sz종료시각.Insert(2, ":"));

                            //중간에 걸려 있으면 제외함.
                            if (holidayStart <= rsvTimeEnd && holidayEnd >= rsvTime)
                            {
                                return ApiResponse.Exception($"담당 의사의 개인 일정 중입니다.[{docHoliday}]", "예약변경 불가");
                            }
                        }
                    }
                }

                //과거시점은 수정이 불가하도록 처리함.
                DateTime rsvDateTime = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                if (DateTime.Now > rsvDateTime)
                    return ApiResponse.Exception("예약일시는 과거시점으로 수정이 불가능 합니다.", "예약변경 불가");

                //환자는 이미 존재해야 한다.
                int pID = int.Parse(reqBody.PAT_ID);

                rsvDateTime = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);

                //예약이 존재해야 하므로 기존 예약을 가져옴.
                var resvs = await GetReservations(InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue));

                //1. 이미 바뀌어진 해당 시간에 예약이 되어 있는지 체크함.
                if (resvs.Any())
                {
                    // Compares the stored date and time with the request as strings; SQL gives
                    // REG_YMD as yyyy-MM-dd and REG_TIME as HH:mm. An unchanged time is caught
                    // here only when the request uses those exact forms; otherwise the overlap
                    // check below, which skips this reservation, does not catch it either.
                    var curRsv = resvs.Where(x => x.REG_YMD == reqBody.REG_YMD && x.REG_TIME == reqBody.REG_TIME).FirstOrDefault();

                    if (curRsv != null)
                        return ApiResponse.Exception<List<Reservation>>($"이미 {curRsv.REG_TIME.Replace(":", "시")}분에 예약이 되어 있습니다.", "예약변경 불가", resvs);
                }
                else
                {
                    return ApiResponse.Exception("예약이 삭제되었거나 유효하지않은 예약입니다.", "예약변경 불가");
                }

                //복합적으로 기존 예약시간에 걸려있는지 겹쳐있는지 여부를 판단하여...
                if (await IsReservationDuplicate(rsvDate, rsvTime, rsvTimeEnd, dr_cd, InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue)))
                {
                    // As in AddReservation, only bookings starting at the exact minute are
                    // returned as payload.
                    resvs = await GetReservations(rsvDateTime.ToString("yyyyMMddHHmm"), rsvDateTime.ToString("yyyyMMddHHmm"), dr_cd.ToString());
                    if (resvs == null || !resvs.Any())
                    {
                        return ApiResponse.Exception($"이미 예약된 시간입니다.", "예약변경 불가");
                    }
                    return ApiResponse.Exception($"이미 예약된 시간입니다.", "예약변경 불가", resvs);
                }

                // The existing RSV_ID is written as ID together with action U, and the duration
                // again comes from the slot length with a lower bound of 10.
                덴트웹예약 resv = new 덴트웹예약()
                {
                    Token = "YOUR_DENTWEB_TOKEN",
                    ID = InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue),              //변경하려는 예약ID
                    RsvTime = rsvDateTime,
                    PtID = pID,                     //환자ID
                    Duration = (byte)InputHelper.GetNum(hospTimeTable.RSV_TERM, 10, 1000),
                    RsvType = 0,                    //0 일반예약 1 직원예약  2 휴무
                    Status = 0,                     //0 대기중 
                    Doctor = Int16.Parse(dr_cd.ToString()),
                    Content = "Mobile 예약",
                    Memo = string.Empty,
                    NewPatientName = string.Empty,
                    NewPatientPhone = string.Empty
                };

                int Result = 덴트웹EXE실행("U", resv);

                if (Result != 1)
                    return ApiResponse.Exception("예약 변경 작업이 실패하였습니다.", "예약실패");

                // Success returns the reservation re-read by id.
                return ApiResponse.Succ(await GetReservations(InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue)));
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("예약변경 오류", e);
            }
        }

        /// <summary>
        /// Removes a future reservation through the executable with action D. Only the past-time
        /// check and the existence of RSV_ID are enforced. The date, time, patient and doctor in
        /// the request are written as given and are not compared with the stored booking.
        /// </summary>
        public async Task<ApiResponse> DeleteReservation(ReqAddReservation reqBody)
        {
            try
            {
                DateTime rsvDate = DateTimeHelper.GetDate(reqBody.REG_YMD);

                //과거 시점의 예약 정보는 삭제 불가하도록 처리함.
                DateTime rsvDateTime = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                // The past-time test uses the request's REG_YMD and REG_TIME, not the stored time
                // of the reservation.
                if (DateTime.Now > rsvDateTime)
                    return ApiResponse.Exception("과거시점의 예약자료는 삭제가 불가능 합니다.", "예약삭제 불가");

                //환자는 이미 존재해야 한다.
                int pID = int.Parse(reqBody.PAT_ID);

                int dr_cd = InputHelper.GetNum(reqBody.DR_CD, 0, 9999); // DR_CD :  [n담당의사] 값임....

                var hospTimeTable = await GetHospitalTimeTable(rsvDate);
                int rsvTerm = InputHelper.GetNum(hospTimeTable.RSV_TERM, 1, 1000);

                // An RSV_ID that finds no row is refused before the executable runs.
                var resvs = await GetReservations(InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue));

                if (resvs == null || !resvs.Any())
                    return ApiResponse.Exception("예약이 삭제되었거나 유효하지않은 예약입니다.", "예약삭제 불가");

                덴트웹예약 resv = new 덴트웹예약()
                {
                    Token = "YOUR_DENTWEB_TOKEN",
                    ID = InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue),              //지우려고 하는 예약ID
                    RsvTime = rsvDateTime,
                    PtID = pID,                     //환자ID
                    Duration = (byte)InputHelper.GetNum(hospTimeTable.RSV_TERM, 10, 1000),
                    RsvType = 0,                    //0 일반예약 1 직원예약  2 휴무
                    Status = 0,                     //0 대기중 
                    Doctor = Int16.Parse(dr_cd.ToString()),
                    Content = "Mobile 예약",
                    Memo = string.Empty,
                    NewPatientName = string.Empty,
                    NewPatientPhone = string.Empty
                };

                int Result = 덴트웹EXE실행("D", resv);

                if (Result != 1)
                    return ApiResponse.Exception("예약 삭제 작업이 실패하였습니다.", "예약실패");


                // The result lists the doctor's remaining bookings for that day.
                return ApiResponse.Succ(await GetReservations(rsvDate.ToString("yyyyMMdd") + "0000", rsvDate.ToString("yyyyMMdd") + "2359", dr_cd.ToString()));
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("예약삭제 오류", e);
            }
        }

        /// <summary>
        /// Checks HOSP_ID against the hospital procedure before building the waiting list. Any
        /// failure is logged and returned as a generic message instead of an error response.
        /// </summary>
        public async Task<ApiResponse> GetWaitingPati(ReqWaitingPati reqBody)
        {
            try
            {
                var hospID = (await GetHospitals()).Where(x => x.HOSP_ID == reqBody.HOSP_ID).Select(x => x.HOSP_ID).FirstOrDefault();

                if (string.IsNullOrEmpty(hospID))
                    return ApiResponse.Exception("요양기관번호가 유효하지 않습니다.", "알림");

                var rtn = await GetAcceptWaitList(hospID);

                if (rtn.WaitingPatiList == null || !rtn.WaitingPatiList.Any())
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");

                return ApiResponse.Succ(rtn);


            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Exception("오류가 발생했습니다.", "알림");
            }
        }

        /// <summary>
        /// Waiting list for the configured hospital. It never throws: an empty WaitingPatients
        /// comes back when HOSP_ID is unset or anything fails.
        /// </summary>
        public async Task<WaitingPatients> GetWaitingPatients()
        {
            var rtn = new WaitingPatients();
            try
            {
                if (string.IsNullOrEmpty(MyHospital.HOSP_ID))
                    return rtn;

                rtn = await GetAcceptWaitList(MyHospital.HOSP_ID);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
            }
            return rtn;
        }

        /// <summary>
        /// 신환접수: 등록되지 않은 환자는 덴트웹 예약(PtID 0)에 이름과 휴대폰번호로 올린다.
        /// </summary>
        public async Task<ApiResponse> AddNewPatient(ReqNewPatient reqBody)
        {
            // No hours, holiday or overlap checks run here. The booking is placed at the current
            // minute for doctor 0, and the time table supplies only RSV_TERM for the duration.
            try
            {
                DateTime now = DateTime.Now;
                // Seconds are dropped so the booking time matches the yyyyMMddHHmm lookup used to
                // read it back.
                DateTime rsvDateTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                var hospTimeTable = await GetHospitalTimeTable(rsvDateTime.Date);

                덴트웹예약 resv = new 덴트웹예약()
                {
                    Token = "YOUR_DENTWEB_TOKEN",
                    ID = 1,
                    RsvTime = rsvDateTime,
                    PtID = 0,                       //미등록 환자
                    Duration = (byte)InputHelper.GetNum(hospTimeTable.RSV_TERM, 10, 1000),
                    RsvType = 0,                    //0 일반예약 1 직원예약  2 휴무
                    Status = 0,                     //0 대기중 
                    Doctor = 0,
                    Content = "Mobile 신환",
                    Memo = string.Empty,
                    NewPatientName = reqBody.PAT_NM,
                    NewPatientPhone = reqBody.PAT_HP
                };

                // Only exit code 1 counts as success; 0 from a missing executable is reported as a
                // failed registration.
                int Result = 덴트웹EXE실행("C", resv);

                if (Result != 1)
                    return ApiResponse.Exception("신환등록이 실패되었습니다.", "신환등록 실패");

                // No doctor or patient filter is applied, so every booking at this minute is
                // returned, not only the new one.
                return ApiResponse.Succ(await GetReservations(rsvDateTime.ToString("yyyyMMddHHmm"), rsvDateTime.ToString("yyyyMMddHHmm")));
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("신환등록 오류", e);
            }
        }

        /// <summary>
        /// The HOSP_CRN check runs outside any try, so a null HOSP_CRN throws to the caller instead
        /// of becoming a response. On a match the request goes to AddNewPatient unchanged.
        /// </summary>
        public async Task<ApiResponse> AddNewPatientFromToss(ReqNewPatient reqBody)
        {
            // Hyphens are removed on both sides, as for a Toss check-in.
            if (reqBody.HOSP_CRN.Replace("-", "") != MyHospital.HOSP_CRN.Replace("-", ""))
                return ApiResponse.Exception("사업자번호가 일치하지 않습니다.", "접수불가");

            return await AddNewPatient(reqBody);
        }
    }
}
