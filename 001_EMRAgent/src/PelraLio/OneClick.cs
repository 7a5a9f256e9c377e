/*
 * Serves a clinic front-desk API by reading a SQL Server EMR database through Program.emrSQL and
 * by posting check-in and new-patient requests to a REST service on the EMR server. It answers
 * queries about hospitals, departments, doctors, patients, visits and waiting lists, and it adds,
 * changes and cancels reservations, wrapping each outcome in an ApiResponse. Scheduling builds in
 * layers: GetWeeklyTimeTable turns default and per-weekday settings into one HospitalTimeTable per
 * weekday, GetHospitalTimeTable picks one date and overlays clinic holidays, GetTimeScheduleMaster
 * expands that into time slots, and the doctor-schedule and reservation methods then close or
 * refuse slots for absences and existing bookings. Most public methods log and return an error
 * response, while several helpers log and rethrow. The only shared state is the three readonly
 * fields set in the constructor.
 */
using EMRAgent.Common;
using EMRAgent.Controllers;
using EMRAgent.Controllers.PushEvent;
using EMRAgent.DataAccess.OneClick;
using EMRAgent.DataAccess.OneClick.Models;
using EMRAgent.Helpers;
using EMRAgent.Interfaces;
using EMRAgent.Models;
using RestSharp;
using Serilog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using static EMRAgent.Common.Constants;

namespace EMRAgent.PelraLio
{
    [System.Reflection.Obfuscation(Feature = "encrypt strings;rename", ApplyToMembers = true)]
    internal class OneClick : IPelraLio
    {
        /// <summary>
        /// Base REST address built from Configs.EMRServer; every ApiHp call here (echo, patient
        /// list, accept, new-patient accept) appends its route to it.
        /// </summary>
        private readonly string url;
        /// <summary>
        /// One Authorization bearer header, passed to each ApiHp instance so every REST request
        /// carries it.
        /// </summary>
        private readonly IDictionary<string, string> headers;

        /// <summary>
        /// Connection string built from the EMR server IP, the OneClick named instance and the
        /// OneClick catalog; the queries in this class run through Program.emrSQL instead.
        /// </summary>
        internal readonly string connStr;

        /// <summary>
        /// Reads Configs once, so settings must be loaded before construction, and later changes to
        /// EMRServer are not seen by an existing instance.
        /// </summary>
        public OneClick()
        {
            url        = $"http://{Configs.EMRServer}/REST";
            headers    = new Dictionary<string, string>() { { "Authorization", "Bearer <API_TOKEN>" } };
            connStr    = "Data Source=" + Configs.EMRServer.IP + "\\OneClick;Initial Catalog=OneClick;User ID=<DB_USER>;Password=<DB_PASSWORD>";
        }

        /// <summary>
        /// Connectivity probe: a GET on the echo route with a fixed text segment, returning
        /// whatever string the server sends back.
        /// </summary>
        public async Task<string>        Echo()
        {
            var api = new ApiHp(url, headers);
            return  await api.GetAsync<string>("echo/연결성공");
        }



        /// <summary>
        /// Reads every open hospital row, keeps the ones whose rest_no equals hosp_id and maps them
        /// to Hospital objects with this agent's IP, port and today's timetable attached. A missing
        /// match gives an Empty response, but any failure is logged and rethrown rather than turned
        /// into an error response.
        /// </summary>
        public async Task<ApiResponse> GetHospitalAsync(string hosp_id)
        {
            string sql;
            try
            {
                // With IsFixedIP the configured IP is reported; otherwise the external address is
                // looked up on every call, before the database is touched, so a failed lookup
                // aborts the whole request.
                var hospIP     = Configs.EMRAgent.IsFixedIP ? Configs.EMRAgent.IP : IPHelper.GetExternalIPAddress();
                // One timetable for today is shared by every mapped row; its HOLIDAY_NM becomes
                // HOSP_MEMO, so the memo reads as the holiday or weekly day-off label, or the
                // working label on a normal day, and is null when no weekday setting exists.
                var hospTimeTable = await GetHospitalTimeTable();

                // ISNULL(close_date,'')='' treats both NULL and an empty close date as still open,
                // so only closed hospitals are excluded.
                sql = @"SELECT  [rest_no]
                                  ,[buss_no]
                                  ,[lcs_no]
                                  ,[hosp_name]
                                  ,[hosp_div]
                                  ,[cap_name]
                                  ,[resi_no]
                                  ,[addr]
                                  ,[detail_addr]
                                  ,[tel]
                              FROM [OneClick].[dbo].[TB_HOSPITAL_INFORMATION]
                              WHERE ISNULL([close_date],'')=''";

                // The ID filter runs in memory after all open rows are read, with C# string
                // equality: exact, case-sensitive and untrimmed. The (int) cast on hosp_div throws
                // if that column is NULL or not an int.
                var result = (await Program.emrSQL.ExecSQL(sql, (SqlDataReader dr) =>
                {
                    return new TB_HOSPITAL_INFORMATION
                    {
                        rest_no     = dr["rest_no"].ToString(),
                        buss_no     = dr["buss_no"].ToString(),
                        lcs_no      = dr["lcs_no"].ToString(),
                        hosp_name   = dr["hosp_name"].ToString(),
                        hosp_div    = (int)dr["hosp_div"],
                        cap_name    = dr["cap_name"].ToString(),
                        addr        = dr["addr"].ToString(),
                        detail_addr = dr["detail_addr"].ToString(),
                        tel         = dr["tel"].ToString()
                    };
                })).Where(x => x.rest_no == hosp_id).Select((TB_HOSPITAL_INFORMATION tb_Hosp) => new Hospital
                {
                    HOSP_ID      = tb_Hosp.rest_no,
                    HOSP_CRN     = InputHelper.BizNumber(tb_Hosp.buss_no),
                    HOSP_GB      = tb_Hosp.Get_HOSP_GB(),
                    HOSP_NM      = tb_Hosp.hosp_name,
                    CEO_NM       = tb_Hosp.cap_name,
                    HOSP_ADDR    = tb_Hosp.addr + " " + tb_Hosp.detail_addr,
                    HOSP_TEL     = InputHelper.PhoneNumber(tb_Hosp.tel, false, "-"),
                    COMP_ID      = Configs.EMRProgram.ToString(),
                    HOSP_IP      = hospIP,
                    HOSP_PORT    = Configs.EMRAgent.Port,
                    HOSP_MEMO    = hospTimeTable?.HOLIDAY_NM,
                    HOSP_TIME_INFO = hospTimeTable
                }).ToList();


                // An empty match list yields the Empty notice instead of an error, so callers can
                // tell no match from failure.
                return result == null || result.Any() == false ? ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림") : ApiResponse.Succ(result);
            }
            catch(Exception ex)
            {
                // Logged here and rethrown, so the caller, not this method, decides the response
                // for a failure.
                Log.Error(ex.ToString());
                throw;
            }

        }
        /// <summary>
        /// Same query without an ID filter, returning the first open row or null. Here HOSP_CRN
        /// only has dashes removed, while the other overload formats it with InputHelper.BizNumber.
        /// GetWaitingPati uses this to check the clinic ID a caller sends.
        /// </summary>
        public async Task<Hospital>        GetHospitalAsync()
        {
            string sql;
            try
            {
                var hospIP     = Configs.EMRAgent.IsFixedIP ? Configs.EMRAgent.IP : IPHelper.GetExternalIPAddress();
                var hospTimeTable = await GetHospitalTimeTable();

                sql = @"SELECT  [rest_no]
                                  ,[buss_no]
                                  ,[lcs_no]
                                  ,[hosp_name]
                                  ,[hosp_div]
                                  ,[cap_name]
                                  ,[resi_no]
                                  ,[addr]
                                  ,[detail_addr]
                                  ,[tel]
                              FROM [OneClick].[dbo].[TB_HOSPITAL_INFORMATION]
                              WHERE ISNULL([close_date],'')=''";

                // The SQL has no ORDER BY, so when several open rows exist the one returned
                // depends on the order the database sends them.
                return (await Program.emrSQL.ExecSQL(sql, (SqlDataReader dr) =>
                {
                    return new TB_HOSPITAL_INFORMATION
                    {
                        rest_no     = dr["rest_no"].ToString(),
                        buss_no     = dr["buss_no"].ToString(),
                        lcs_no      = dr["lcs_no"].ToString(),
                        hosp_name   = dr["hosp_name"].ToString(),
                        hosp_div    = (int)dr["hosp_div"],
                        cap_name    = dr["cap_name"].ToString(),
                        addr        = dr["addr"].ToString(),
                        detail_addr = dr["detail_addr"].ToString(),
                        tel         = dr["tel"].ToString()
                    };
                })).Select((TB_HOSPITAL_INFORMATION tb_Hosp) => new Hospital
                {
                    HOSP_ID      = tb_Hosp.rest_no,
                    HOSP_CRN     = tb_Hosp.buss_no.Replace("-", ""),
                    HOSP_GB      = tb_Hosp.Get_HOSP_GB(),
                    HOSP_NM      = tb_Hosp.hosp_name,
                    CEO_NM       = tb_Hosp.cap_name,
                    HOSP_ADDR    = tb_Hosp.addr + " " + tb_Hosp.detail_addr,
                    HOSP_TEL     = InputHelper.PhoneNumber(tb_Hosp.tel, false, "-"),
                    COMP_ID      = Configs.EMRProgram.ToString(),
                    HOSP_IP      = hospIP,
                    HOSP_PORT    = Configs.EMRAgent.Port,
                    HOSP_MEMO    = hospTimeTable?.HOLIDAY_NM,
                    HOSP_TIME_INFO = hospTimeTable
                }).FirstOrDefault();
            }
            catch(Exception ex)
            {
                // Rethrown after logging, as in the other overload.
                Log.Error(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Returns the timetable that applies on one date: the weekday entry from
        /// GetWeeklyTimeTable, or a holiday table when a clinic holiday covers the date. The date
        /// defaults to today and its time of day is dropped. It returns null when no weekday entry
        /// exists and no holiday applies.
        /// </summary>
        private async Task<HospitalTimeTable> GetHospitalTimeTable(DateTime? date = null)
        {
            DateTime day;
            if (date.HasValue)
                day = date.Value.Date;
            else
                day = DateTime.Now.Date;

            // Passing the same yyyy-MM-dd text for both bounds makes the holiday query cover
            // exactly one day; any holiday range that includes that day yields a row.
            var holidays = await GetHospitalHolidays(day.ToString("yyyy-MM-dd"), day.ToString("yyyy-MM-dd"));
            var timeTables = await GetWeeklyTimeTable();
            // Null when the weekly list is empty or has no entry for this weekday.
            var timeTable = GetWeekdayTimeTable(timeTables, day);
            // A clinic holiday takes precedence over the weekly timetable. It keeps that day's
            // reservation hours, so its slots can still be listed, all closed.
            if (holidays.Any())
            {
                // Only the first holiday row's name is used when several ranges cover the date.
                // The returned object sets HOLIDAY_YN, HOLIDAY_NM, RSV_TERM and the RSV open and
                // close times, and leaves HOSP_OPEN_TM and the lunch and dinner fields unset.
                // RSV_TERM falls back to "30" when there is no weekday entry.
                return new HospitalTimeTable() { HOLIDAY_YN = "Y", HOLIDAY_NM = holidays[0].HolidayName, RSV_TERM = timeTable?.RSV_TERM ?? "30", RSV_OPEN_TM = timeTable?.RSV_OPEN_TM, RSV_CLOSE_TM = timeTable?.RSV_CLOSE_TM };
            }

            return timeTable;
        }
        /// <summary>
        /// Maps the stored reservation-unit code to minutes: 1→10, 2→15, 3→20, 4→30, 5→60, and any
        /// other code to 30. For example, code 2 makes GetTimeScheduleMaster cut 15-minute slots.
        /// </summary>
        private int GetTimeUnitMinutes(int reservationTimeUnitDiv)
        {
            switch (reservationTimeUnitDiv)
            {
                case 1: return 10;
                case 2: return 15;
                case 3: return 20;
                case 4: return 30;
                case 5: return 60;
                default: return 30;
            }
        }
       

        /// <summary>
        /// Lists only departments that have at least one reservable doctor, ordered by
        /// DisplayOrderId. Each of three cases gives the Empty notice: no departments, no doctors,
        /// or no department with a doctor. Failures become an Error response instead of
        /// propagating.
        /// </summary>
        public async Task<ApiResponse> GetDepartmentAsync(string dept_CD = null)
        {
            try
            {
                var deptMaster = await GetDepartment(dept_CD);
                if (deptMaster == null || deptMaster.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                var doctors = await GetDoctors();
                if (doctors == null || doctors.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                // A department survives when some doctor's DEPT_CD, which comes from
                // TreatmentPartId, equals its Id as text. For example, departments 3 and 5 with
                // doctors only in "3" return department 3 alone.
                var resultDept = deptMaster
                                   .Where(dept => doctors.Any(doc => doc.DEPT_CD == dept.Id.ToString()))
                                   .OrderBy(dept => dept.DisplayOrderId)
                                   .Select(dept => new Department
                                   {
                                       DEPT_CD   = dept.Id.ToString(),
                                       DEPT_NM   = dept.Name
                                   }).ToList();

                return resultDept == null || resultDept.Any() == false ? ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림") : ApiResponse.Succ(resultDept);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("진료과 조회오류",ex);
            }
        }
        /// <summary>
        /// Loads departments from SP_MOBILE_SETTING_DEPARTMENT with no parameters and optionally
        /// keeps one by code. The code is compared with Id.ToString(), so "07" does not match Id 7.
        /// </summary>
        public async Task<List<DepartmentOneClick>> GetDepartment(string dept_cd = null)
        {
            try
            {
                var proc = "[SP_MOBILE_SETTING_DEPARTMENT]";
                var result = await Program.emrSQL.ExecProc(proc, (SqlDataReader dr) =>
                {
                    return new DepartmentOneClick
                    {
                        Id = (int)dr["Id"],
                        Name = dr["Name"].ToString(),
                        DisplayOrderId = (int)dr["DisplayOrderId"]
                    };
                });

                // Null, empty or whitespace-only codes all mean no filter.
                if (!string.IsNullOrWhiteSpace(dept_cd))
                    result = result.Where(d => d.Id.ToString() == dept_cd).ToList();

                return result;
            }
            catch (Exception ex)
            {
                // Rethrown so GetDepartmentAsync and the visit and waiting lists see the failure.
                Log.Error(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Wraps GetDoctorsByDept, turning no doctors into the Empty notice and exceptions into an
        /// Error response.
        /// </summary>
        public async Task<ApiResponse> GetDoctorbyDeptAsync(string dept_CD = null)
        {
            try
            {
                var doctors = await GetDoctorsByDept(dept_CD);
                if (doctors == null || doctors.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(doctors);
            }
            catch(Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("진료과별 의사조회오류", ex);
            }
        }
        /// <summary>
        /// Filters reservable doctors by department. The code is parsed as an int and turned back
        /// into text, so "07" matches DEPT_CD "7". A code that is not numeric returns every doctor
        /// rather than none.
        /// </summary>
        private async Task<List<Doctor>> GetDoctorsByDept(string dept_CD = null)
        {
            var doctors = await GetDoctors();
            int depcd;
            if (!string.IsNullOrEmpty(dept_CD) && int.TryParse(dept_CD, out depcd))
            {
                return doctors.Where(x => x.DEPT_CD == depcd.ToString()).ToList();
            }
            else
            {
                return doctors;
            }
        }
        /// <summary>
        /// Wraps GetDoctors with an optional staff ID, giving the Empty notice when nothing
        /// matches.
        /// </summary>
        public async Task<ApiResponse> GetDoctorsAsync(string dr_CD = null)
        {
            try
            {
                var doctors = await GetDoctors(dr_CD);
                if (doctors == null || doctors.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(doctors);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("진료과별 의사조회오류", ex);
            }
        }
        /// <summary>
        /// Reads staff with position codes 1 and 2 and keeps only rows whose ResvStaffYn is exactly
        /// "Y", optionally narrowed to one staff_uid. DEPT_CD is taken from TreatmentPartId, and
        /// that value is what department Id is matched against throughout this class.
        /// </summary>
        public async Task<List<Doctor>> GetDoctors(string dr_cd = null)
        {
            var proc = "[SP_MOBILE_SETTING_STAFF]";
            // The (int) casts on PositionCode, DepartmentId and TreatmentPartId throw if any of
            // those columns is NULL.
            var result = await Program.emrSQL.ExecProc(proc, (SqlDataReader dr) =>
            {
                return new TB_STAFF_INFO
                {
                    staff_uid = dr["Id"].ToString(),
                    staff_name = dr["Name"].ToString(),
                    delete_yn = dr["DeleteYn"].ToString(),
                    position_cd = (int)dr["PositionCode"],
                    department_id = (int)dr["DepartmentId"],
                    treatment_part_id = (int)dr["TreatmentPartId"],
                    resv_staff_yn = dr["ResvStaffYn"].ToString(),
                };
            }
            , new SqlParameter("@PositionCodes","1,2")
            ); //원장1,치과의사2

            var doctors = new List<Doctor>();
            // Null and empty staff IDs both mean every reservable doctor; the staff filter is
            // exact and case-sensitive.
            if (!string.IsNullOrEmpty(dr_cd))
            {
                doctors = result
                                .Where(x => x.resv_staff_yn.Equals("Y") && x.staff_uid == dr_cd)
                                .Select(x => new Doctor
                                {
                                    DR_CD   = x.staff_uid,
                                    DR_NM   = x.staff_name,
                                    DEPT_CD = x.treatment_part_id.ToString()
                                }).ToList();
            }
            else
            {
                doctors = result
                                .Where(x => x.resv_staff_yn.Equals("Y"))
                                .Select(x => new Doctor
                                {
                                    DR_CD   = x.staff_uid,
                                    DR_NM   = x.staff_name,
                                    DEPT_CD = x.treatment_part_id.ToString()
                                }).ToList();
            }

            return doctors;
        }

        
        /// <summary>
        /// 환자 존재 유무 조회
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> GetPatient(ReqPatient reqBody)
        {
            // Looks a patient up by ID, resident number or phone via GetPatients, mapping null or
            // no rows to the Empty notice and exceptions to an Error response.
            try
            {
                var patients = await GetPatients(reqBody);
                if (patients == null || patients.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(patients);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("환자정보조회 오류", ex);
            }
        }
        /// <summary>
        /// 환자 존재 유무 조회
        /// </summary>
        /// <param name="reqBody"></param>
        /// <param name="encrypt"></param>
        /// <returns></returns>
        public async Task<ApiResponse> GetPatient(ReqPatient reqBody, bool encrypt)
        {
            // Same lookup and response shapes as the one-argument overload; AddNewPatient calls
            // this one and reads RESULT and DATA from what it returns.
            try
            {
                var patients = await GetPatients(reqBody);
                if (patients == null || patients.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(patients);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("환자정보조회 오류", ex);
            }

        }

        /// <summary>
        /// 환자 조회 by PatID
        /// </summary>
        /// <param name="patID"></param>
        /// <returns></returns>
        private async Task<ResPatientListOneClick> GetPatient(string patID)
        {
            var api = new ApiHp(url, headers);
            var body = new ReqParamOneClick(patID);

            return await api.PostAsync<ResPatientListOneClick>("/kiosk/patlist", body);
        }
        /// <summary>
        /// Finds patients for a request: a "JUMIN" request is first resolved to a patient ID over
        /// REST. All patients are then read from the database and filtered in memory, by PatientId
        /// when ID_GB is "PID" and by Phone otherwise. It returns null, not an empty list, when
        /// PAT_ID is blank, the lookup fails or the table is empty. It mutates the request,
        /// trimming PAT_ID and switching ID_GB to "PID".
        /// </summary>
        private async Task<List<Patient>> GetPatients(ReqPatient reqBody)
        {
            var method = MethodBase.GetCurrentMethod().Name;

            List<Patient> rtn = new List<Patient>();
            rtn = null;

            string patID = string.Empty;

            // The request is logged before validation, so blank and failing requests are recorded
            // too.
            await APILog.EMRLog(reqBody, method, true);

            try
            {
                if (string.IsNullOrWhiteSpace(reqBody.PAT_ID))
                    return rtn;

                reqBody.PAT_ID = reqBody.PAT_ID.Trim();
                var apiResponse = new ResPatientListOneClick();
                //주민번호로 조회시 PatiD 조회
                if (reqBody.ID_GB.Equals("JUMIN"))
                {
                    apiResponse = await GetPatient(reqBody.PAT_ID);
                    // The REST lookup counts as found only with msgcode "0000" and a non-empty
                    // list; anything else ends the search with null.
                    if (apiResponse.msgcode.Equals("0000") && apiResponse.list.Any())
                    {
                        patID         = apiResponse.list[0].Patid;
                        reqBody.ID_GB = "PID";
                    }
                    else
                    {
                        return rtn;
                    }
                }
                else
                {
                    patID = reqBody.PAT_ID;
                }

                // Called without a keyword, so @Keyword is sent as DBNull and the ID or phone
                // filtering below happens in memory.
                var results = await GetPatients();
                if (results == null || results.Any() == false)
                    return rtn;

                // Phone matching compares the text as stored, with no normalization, so a request
                // with dashes does not match a stored number without them.
                rtn = results.Where(x => reqBody.ID_GB == "PID" ? x.PatientId == patID : x.Phone == patID)
                             .Select((SP_MOBILE_PATIENT x) =>
                             {
                                 return new Patient
                                 {
                                     PAT_ID     = x.PatientId,
                                     PAT_NM     = x.Name,
                                     JUMIN_NO   = (x.ResiNo + new string('*', 13)).Substring(0, 13),
                                     PAT_HP     = x.Phone,
                                     BIRTH_YMD  = x.BirthDate?.ToString("yyyy-MM-dd")
                                 };
                             }
                             ).ToList();

                return rtn;
            }
            catch(Exception ex)
            {
                Log.Error(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Runs SP_MOBILE_PATIENT with an optional keyword, sent as DBNull when null, and maps each
        /// row. BirthDate goes through DateTimeHelper.CastDate with the true flag, and GetPatients
        /// reads it as nullable.
        /// </summary>
        private async Task<List<SP_MOBILE_PATIENT>> GetPatients(string keyword = null)
        {
            return await Program.emrSQL.ExecProc("[SP_MOBILE_PATIENT]",
                                    (SqlDataReader dr) =>
                                    {
                                        return new SP_MOBILE_PATIENT
                                        {
                                            PatientId = dr["PatientId"].ToString(),
                                            Name      = dr["Name"].ToString(),
                                            ResiNo    = dr["ResiNo"].ToString(),
                                            BirthDate = DateTimeHelper.CastDate(dr["BirthDate"].ToString(), true),
                                            Phone     = dr["Phone"].ToString()
                                        };
                                    },
                                    new SqlParameter("@Keyword", keyword ?? (object)DBNull.Value)
               );
        }

        /// <summary>
        /// 토스접수 
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> AddRetreatmentFromToss(ReqPatient reqBody)
        {
            try
            {
                // Business numbers are compared with dashes removed, so "123-45-67890" equals
                // "1234567890"; a mismatch is refused before any REST call. A null HOSP_CRN on
                // either side throws, and the exception is rethrown below.
                if (reqBody.HOSP_CRN.Replace("-", "") != Configs.MyHospital.HOSP_CRN.Replace("-", ""))
                {
                    return ApiResponse.Exception("사업자번호가 일치하지 않습니다.", "접수불가", "");
                }

                var api  = new ApiHp(url, headers);
                // The patient ID is sent with the flag "Y" to the accept route, exactly as
                // AddRetreatment does.
                var body = new ReqParamOneClick(new PatientOneClick(reqBody.PAT_ID, "Y"));
            
                // Request and response are both logged around the REST call, so a null reply still
                // leaves a trace.
                await APILog.EMRLog(body, MethodBase.GetCurrentMethod().Name, true);
                var res = await api.PostAsync<ResPatientListOneClick>("/kiosk/accept",body);
                await APILog.EMRLog(res, MethodBase.GetCurrentMethod().Name, false);
                if (res == null)
                {
                    return ApiResponse.Exception("진료접수가 실패되었습니다.", "알림", "");
                } 

                // Reassigning notice in the "0002" branch compiles because an anonymous type with
                // the same property name and type is the same type within one assembly.
                var notice = new
                {
                    NextYN = "Y"
                };

                // "0000" succeeds with NextYN "Y", "0002" means a check-in already exists today
                // and answers NextYN "N", and any other code passes the server's msgnm back as the
                // failure text.
                switch (res.msgcode)
                {
                    case "0000":                        
                        return ApiResponse.Success(notice);

                    case "0002":
                        notice = new
                        {
                            NextYN = "N"
                        };
                        return ApiResponse.Except("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", notice);
                    default:
                        return ApiResponse.Exception(res.msgnm, "접수실패", "");
                }


            }
            catch (InvalidOperationException ex)
            {
                return ApiResponse.Exception(ex.Message, "알림", "");
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Checks a patient in over REST. Instead of a flag, it returns today's visit list, built
        /// by GetVisitList from a request made with code "002". A duplicate check-in ("0002") still
        /// carries that list, inside an Exception response.
        /// </summary>
        public async Task<ApiResponse> AddRetreatment(ReqPatient reqBody)
        {
            try
            {
                var api  = new ApiHp(url, headers);
                var body = new ReqParamOneClick(new PatientOneClick(reqBody.PAT_ID, "Y"));
            
                await APILog.EMRLog(body, MethodBase.GetCurrentMethod().Name, true);
                var res = await api.PostAsync<ResPatientListOneClick>("/kiosk/accept",body);
                await APILog.EMRLog(res, MethodBase.GetCurrentMethod().Name, false);
                if (res ==  null)
                {
                    return ApiResponse.Exception("진료접수가 실패되었습니다.", "알림", "");
                } 

                switch(res.msgcode)
                {
                    case "0000":
                        // The visit list is fetched only after the accept call answers "0000", so
                        // a new check-in can already appear in it.
                        return ApiResponse.Succ(await GetVisitList(new ReqListOfVisitDate("002")));

                    case "0002":
                        var visitList = await GetVisitList(new ReqListOfVisitDate("002"));
                        return ApiResponse.Exception("오늘 이미 진료 접수가 되어 있습니다.<br>데스크에서 진료 시간을 확인해 주세요.", "중복접수", visitList);
                    default:
                        return ApiResponse.Exception(res.msgnm, "접수실패", "");
                }


            }
            catch (InvalidOperationException ex)
            {
                return ApiResponse.Exception(ex.Message, "알림", "");
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// 신환접수
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> AddNewPatient(ReqNewPatient reqBody)
        {
            try
            {
                var api  = new ApiHp(url, headers);
                // InputHelper.GetJuminFront returns the front part of the resident number and
                // hands back the rest through JuminBack. Dashes are removed from the phone, and
                // SMS consent is true only for exactly "Y". A null PAT_HP throws here and ends as
                // an Error response.
                var body = new ReqParamOneClick(reqBody.PAT_NM,
                                                InputHelper.GetJuminFront(reqBody.JUMIN_NO, out string JuminBack),
                                                JuminBack,
                                                reqBody.PAT_HP.Replace("-", ""), reqBody.SMSRECV_YN == "Y", reqBody.ADDRESS1, reqBody.ADDRESS2, reqBody.ZIP_CD);
                body.SignatureData = reqBody.SIGN_DATA;
                body.SignHeight    = reqBody.SIGN_HEIGH;
                body.SignWidth     = reqBody.SIGN_WIDTH;
                body.IsIdentify    = reqBody.IDENTIFY_YN;

                await APILog.EMRLog(body, MethodBase.GetCurrentMethod().Name, true);
                var res = await api.PostAsync<ResPatientAcceptOneClick>("/kiosk/newpatientaccept", body);
                await APILog.EMRLog(res, MethodBase.GetCurrentMethod().Name, false);
                if (res == null)
                    return ApiResponse.Exception("신환등록이 실패되었습니다.", "알림", "");

                // "0000" is a fresh registration, "0001" a rejected resident number, and "0002" a
                // patient who already exists. The two cases that break out of the switch both go
                // on to read the patient back, and any other code returns msgnm.
                switch (res.msgcode)
                {
                    case "0000":
                        // The accept ID comes from the reply; when it is empty nothing is deleted
                        // and the method proceeds.
                        if ( reqBody.ACCEPT_YN == "N" && string.IsNullOrEmpty(res.acceptid) == false)
                        {
                            if (await AcceptDelete(res.acceptid) == false)
                                return ApiResponse.Exception("신환등록은 성공되었으나 당일진료 정리가 실패하였습니다.", "진료정리 오류", "");
                        }
                        break;

                    case "0001":
                        return ApiResponse.Exception($"{res.msgnm}<br>주민등록번호를 확인해 주세요.", "신환등록 실패", "");
                    case "0002":
                        if (reqBody.ACCEPT_YN == "N")
                        {
                            // For an existing patient the newest accept returned for that ID is
                            // removed; GetAccepts sorts newest first, so index 0 is the latest.
                            var acceptlist = await GetAccepts(patID: res.patid);
                            if (acceptlist != null && acceptlist.Any() && string.IsNullOrEmpty(acceptlist[0].AcceptId) == false)
                            {
                                if (await AcceptDelete(acceptlist[0].AcceptId) == false)
                                    return ApiResponse.Exception("신환등록은 성공되었으나 당일진료 정리가 실패하였습니다.", "진료정리 오류", "");
                            }
                        }       
                        break;
                    default:
                        return ApiResponse.Exception(res.msgnm, "신환등록 실패", "");
                }

                // Reading back by the returned patid with "PID" gives the caller the same response
                // shape as GetPatient; anything but an "OK" result with data becomes a
                // registration failure.
                var patients = await GetPatient(new ReqPatient { PAT_ID = res.patid, ID_GB = "PID" }, false);
                if(patients.RESULT.Equals("OK") && patients.DATA.Any())
                {
                    return patients;
                }
                else
                {
                    return ApiResponse.Exception("신환등록이 실패되었습니다.", "신환등록 실패", "");
                }            
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("신환등록 오류", ex);
            }
           
        }

        /// <summary>
        /// 내원일목록 조회
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> GetListOfVisitDate(ReqListOfVisitDate reqBody)
        {
            try
            {
                var results = await GetVisitList(reqBody);
                if (results == null || results.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(results);
            }
            catch (InvalidOperationException ex)
            {
                return ApiResponse.Exception(ex.Message, "알림", "");
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("내원일목록 조회오류", ex);
            }
        }
        /// <summary>
        /// Turns a service code into a date window and optional patient filter, reads the matching
        /// accepts and joins them to reservable doctors and departments. Invalid requests throw
        /// InvalidOperationException, and an empty result is an empty list, never null. The request
        /// is logged before the code is checked.
        /// </summary>
        public async Task<List<VisitList>> GetVisitList(ReqListOfVisitDate reqBody)
        {
            string patID = null;

            await APILog.EMRLog(reqBody, MethodBase.GetCurrentMethod().Name, true);

            string startDay, endDay;
            switch (reqBody.SVC_CD)
            {
                // Codes "001" and "004" need a patient ID. The window defaults to 1900-01-01
                // through yesterday, and an end date of today or later is pulled back to
                // yesterday, so today's visits never appear for these codes.
                case "001":     //내원일목록
                                //전체기간 조회
                    patID = reqBody.PAT_ID;
                    if (string.IsNullOrEmpty(patID))
                    {
                        throw new InvalidOperationException("환자번호가 유효하지 않습니다.");
                    }
                    else
                    {
                        startDay = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                        endDay   = string.IsNullOrEmpty(reqBody.DATE_E) ? DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") : reqBody.DATE_E;
                        if (DateTimeHelper.GetDate(endDay) >= DateTime.Today)
                        {
                            endDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                        }
                        break;
                    }
                // Codes "002" and "003" cover today only and leave patID null, so every patient's
                // accepts for today are read.
                case "002":     // 접수
                    startDay = DateTime.Today.ToString("yyyy-MM-dd");
                    endDay   = DateTime.Today.ToString("yyyy-MM-dd");
                    break;
                case "003":     // 진료
                    startDay = DateTime.Today.ToString("yyyy-MM-dd");
                    endDay   = DateTime.Today.ToString("yyyy-MM-dd");
                    break;
                case "004":     //입원환자 조회
                    patID = reqBody.PAT_ID;
                    if (string.IsNullOrEmpty(patID))
                    {
                        throw new InvalidOperationException("환자번호가 유효하지 않습니다.");
                    }
                    else
                    {
                        startDay = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                        endDay   = string.IsNullOrEmpty(reqBody.DATE_E) ? DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") : reqBody.DATE_E;
                        if (DateTimeHelper.GetDate(endDay) >= DateTime.Today)
                        {
                            endDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                        }
                        break;
                    }
                // Codes "005" and "010" need no patient. Their default end is today, but the clamp
                // below moves any end of today or later to yesterday, so an empty DATE_E ends up
                // as yesterday.
                case "005":     //퇴원환자 조회
                    startDay = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDay   = string.IsNullOrEmpty(reqBody.DATE_E) ? DateTime.Today.ToString("yyyy-MM-dd") : reqBody.DATE_E;
                    if (DateTimeHelper.GetDate(endDay) >= DateTime.Today)
                    {
                        endDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                    }
                    break;
                case "010":     //전체진료과
                    startDay = string.IsNullOrEmpty(reqBody.DATE_S) ? "1900-01-01" : reqBody.DATE_S;
                    endDay   = string.IsNullOrEmpty(reqBody.DATE_E) ? DateTime.Today.ToString("yyyy-MM-dd") : reqBody.DATE_E;
                    if (DateTimeHelper.GetDate(endDay) >= DateTime.Today)
                    {
                        endDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                    }
                    break;
                // Code "100" and any unknown or null code throw, and the wrappers turn that into a
                // notice.
                case "100":     //안심번호추가
                    throw new InvalidOperationException("EMR에서 정의되지 않은 업무코드 입니다.");
                default:        //업무코드 입력오류
                    throw new InvalidOperationException("EMR에서 정의되지 않은 업무코드 입니다.");
            }

            // Start and end texts are converted by DateTimeHelper.CastDate with true and false
            // flags, the same pairing the reservation and doctor-absence queries use for their
            // bounds.
            var accepts = await GetAccepts(patID,
                                           DateTimeHelper.CastDate(startDay, true),
                                           DateTimeHelper.CastDate(endDay,   false));
            if (accepts == null || accepts.Any() == false)
                return new List<VisitList>();

            var doctors = await GetDoctors();
            var departments = await GetDepartment();
            // Both joins are inner joins: an accept whose DoctorId is not a reservable doctor, or
            // whose doctor's DEPT_CD matches no department, is dropped. Join keeps the outer
            // order, so visits stay newest first. IO_GB is always "O", and DR_NM comes from the
            // accept row rather than the doctor list.
            var visits = accepts
                             .Join(doctors,
                                   accept => accept.DoctorId,
                                   doctor => doctor.DR_CD,
                                   (accept, doctor) => new { accept, doctor })
                             .Join(departments,
                                   combined => combined.doctor.DEPT_CD,
                                   dept => dept.Id.ToString(),
                                   (combined, dept) => new VisitList
                                   {
                                       PAT_ID    = combined.accept.PatientId,
                                       IO_GB     = "O",
                                       VISIT_YMD = combined.accept.AcceptDate.ToString("yyyy-MM-dd"),
                                       VISIT_TIME= combined.accept.AcceptDate.ToString("HH:mm"),
                                       DR_CD     = combined.accept.DoctorId,
                                       DR_NM     = combined.accept.DoctorName,
                                       DEPT_CD   = combined.doctor.DEPT_CD,
                                       DEPT_NM   = dept.Name
                                   }).ToList();

            if (visits == null || visits.Any() == false)
                return new List<VisitList>();

            return visits;
        }
        /// <summary>
        /// Reads accepts through SP_MOBILE_ACCEPT_OE, sending DBNull for each filter left null, and
        /// sorts them newest first in memory. Nullable columns are converted with DBNull checks,
        /// but AcceptDate is cast directly and throws when NULL.
        /// </summary>
        private async Task<List<AcceptOneClick>> GetAccepts(string patID = null, DateTime? startDate = null, DateTime? endDate = null, int? acceptStatus = null, string doctorId = null, string hygienistId = null)
        {
            return (await Program.emrSQL.ExecProc("[SP_MOBILE_ACCEPT_OE]",
                                    (SqlDataReader dr) =>
                                    {
                                        return new AcceptOneClick 
                                        { 
                                            AcceptId      = dr["AcceptId"].ToString(),
                                            AcceptDate    = (DateTime)dr["AcceptDate"],
                                            PatientId     = dr["PatientId"].ToString(),
                                            AcceptStatus  = dr["AcceptStatus"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["AcceptStatus"]),
                                            AcceptSeq     = dr["AcceptSeq"] == DBNull.Value    ? (int?)null : Convert.ToInt32(dr["AcceptSeq"]),
                                            Remark        = dr["Remark"].ToString(),
                                            RegisterDate  = dr["RegisterDate"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["RegisterDate"]),
                                            OralexamYn    = dr["OralexamYn"].ToString(),
                                            TreatStartTime= dr["TreatStartTime"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["TreatStartTime"]),
                                            TreatEndTime  = dr["TreatEndTime"]    == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["TreatEndTime"]),
                                            ReturnHomeTime= dr["ReturnHomeTime"]  == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["ReturnHomeTime"]),
                                            DoctorId      = dr["DoctorId"].ToString(),
                                            DoctorName    = dr["DoctorName"].ToString(),
                                            HygienistId   = dr["HygienistId"].ToString(),
                                            HygienistName = dr["HygienistName"].ToString(),
                                            ChairId       = dr["ChairId"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["ChairId"]),
                                            RsvIdentifyId = dr["RsvIdentifyId"].ToString(),
                                            RsvContents   = dr["RsvContents"].ToString(),
                                            PatientName   = dr["PatientName"].ToString(),
                                            PatientNewOld = dr["PatientNewOld"].ToString(),
                                            RegistrationNo= dr["RegistrationNo"].ToString(),
                                            BirthDate     = dr["BirthDate"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["BirthDate"]),
                                            Phone         = dr["Phone"].ToString(),
                                            Email         = dr["Email"].ToString(),
                                            WorkImageId   = dr["WorkImageId"]       == DBNull.Value ? (int?)null : Convert.ToInt32(dr["WorkImageId"]),
                                            WorkImageFileName = dr["WorkImageFileName"].ToString(),
                                            StatusSeq     = dr["StatusSeq"]         == DBNull.Value ? (int?)null : Convert.ToInt32(dr["StatusSeq"]),
                                        };
                                    },
                                    new SqlParameter("@StartDate",   startDate ?? (object)DBNull.Value),
                                    new SqlParameter("@EndDate",     endDate ?? (object)DBNull.Value),
                                    new SqlParameter("@AcceptStatus",acceptStatus ?? (object)DBNull.Value),
                                    new SqlParameter("@PatientId",   patID ?? (object)DBNull.Value),
                                    new SqlParameter("@DoctorId",    doctorId ?? (object)DBNull.Value),
                                    new SqlParameter("@HygienistId", hygienistId ?? (object)DBNull.Value)
                              ))
                             .OrderByDescending(x => x.AcceptDate)
                             .ToList();
        }

        /// <summary>
        /// 접수 항목 삭제
        /// </summary>
        /// <param name="acceptId"></param>
        /// <returns></returns>
        private async Task<bool> AcceptDelete(string acceptId)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(acceptId))
                {
                    return false;
                }
                // Trimmed so padded IDs from REST replies or accept rows still match.
                acceptId = acceptId.Trim();

                SqlParameter[] param = new SqlParameter[] {
                    new SqlParameter("@AcceptId",acceptId)
                };

                await Program.emrSQL.ExecuteProc("[SP_MOBILE_ACCEPT_DELETE]", param);

                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 의사별 진료가능일자
        /// </summary>
        public async Task<ApiResponse> GetDoctorSchedule(ReqDoctorSchedule reqBody)
        {
            try
            {
                // YEAR and MONTH go through InputHelper.GetNum with bounds 1990–3000 and 1–12, and
                // the date is the first day of that month.
                var startDay = new DateTime(year:  InputHelper.GetNum(reqBody.YEAR, 1990, 3000),
                                            month: InputHelper.GetNum(reqBody.MONTH, 1, 12),
                                            day:   1).ToString("yyyy-MM-dd");
                var endDay = DateTimeHelper.GetLastDay(startDay).ToString("yyyy-MM-dd");

                var calendar = GetDays(    year: InputHelper.GetNum(reqBody.YEAR, 1990, 3000),
                                           month: InputHelper.GetNum(reqBody.MONTH, 1, 12));
                // The calendar's first and last days equal startDay and endDay, so absences and
                // holidays are fetched for the same month.
                var docHolidays = await GetDoctorHolidays(calendar.First().DateDay,calendar.Last().DateDay,reqBody.DR_CD);
                var hospitalHolidays = await GetHospitalHolidays(startDay, endDay);
                var weeklyTimeTable = await GetWeeklyTimeTable();
                var results = new List<DoctorSchedule>();

                foreach (Daily day in calendar)
                {
                    var docsche = new DoctorSchedule
                    {
                        DR_CD = reqBody.DR_CD,
                        DAY = day.DateDay,
                        TREATMENT_YN = "Y",
                        SCH_MEMO = ""
                    };

                    if (docHolidays.Any())
                    {
                        // When a doctor has several absences on one day, the lowest offday_div_cd
                        // wins. Codes 1 and 2 mark the day not treatable, while higher codes keep
                        // it treatable but put the absence text in the memo.
                        var scheduleOfDay = docHolidays.Where(x => x.begin_date == day.DateDay).OrderBy(x=>x.offday_div_cd).FirstOrDefault();
                        if (scheduleOfDay != null)
                        {
                            if (scheduleOfDay.offday_div_cd > 2 ) //휴무외 근태항목이 존재할때 진료 가능 처리
                            {
                                docsche.TREATMENT_YN = "Y";
                            }
                            else
                            {
                                docsche.TREATMENT_YN = "N";
                            }
                            docsche.SCH_MEMO = scheduleOfDay.ToString();
                        }
                    }

                    if (hospitalHolidays.Any())
                    {
                        // Equality compares whole DateTime values, so this relies on both sides
                        // being midnight dates parsed by DateTimeHelper.GetDate.
                        var scheduleOfDay = hospitalHolidays.Where(x => x.HolidayDate == DateTimeHelper.GetDate(day.DateDay)).FirstOrDefault();
                        if (scheduleOfDay != null)
                        {
                            docsche.TREATMENT_YN = "N";
                            docsche.SCH_MEMO = scheduleOfDay.HolidayName;
                        }
                    }

                    if (weeklyTimeTable != null)
                    {
                        // GetWeeklyTimeTable never returns null, but the weekday lookup can, and
                        // such days keep whatever the earlier checks set. Worked case: a day with
                        // a code-3 absence that is also a weekly day off ends "N" with the weekly
                        // day-off label.
                        var weekday = GetWeekdayTimeTable(weeklyTimeTable, DateTimeHelper.GetDate(day.DateDay));
                        if (weekday?.HOLIDAY_YN == "Y")
                        {
                            docsche.TREATMENT_YN = "N";
                            docsche.SCH_MEMO = weekday.HOLIDAY_NM;
                        }
                    }

                    results.Add(docsche);
                }

                return ApiResponse.Succ(results);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("의사별 진료가능일자 조회 오류", ex);
            }
        }
        /// <summary>
        /// Maps .NET DayOfWeek (Sunday 0 … Saturday 6) to the weekly table's 1 = Monday … 7 =
        /// Sunday: Sunday gives (0+6)%7+1 = 7, Monday (1+6)%7+1 = 1 and Saturday (6+6)%7+1 = 6. It
        /// returns null when no entry has that number.
        /// </summary>
        private HospitalTimeTable GetWeekdayTimeTable(List<WeeklyTimeTable> timeTables, DateTime date)
        {
            //ref: DayOfWeek enum -> Sunday = 0, Monday = 1 ~ Saturday = 6
            var dayNum = (((int)date.DayOfWeek) + 6) % 7 + 1; 

            return timeTables
                    .Where(x => x.DayOfWeek == dayNum)
                    .Select(t => t.TimeTable)
                    .FirstOrDefault(); 
        }
        /// <summary>
        /// Builds the weekly list: the first row of SP_MOBILE_RSV_TIME_DEFAULT gives default hours,
        /// and TB_RSV_DAILY_TIME_TABLE can override each weekday. With no default row it returns an
        /// empty list, never null. Times are stored as eight characters, start then end, so
        /// "09001800" becomes open "09:00" and close "18:00".
        /// </summary>
        private async Task<List<WeeklyTimeTable>> GetWeeklyTimeTable()
        {
            var rtn = new List<WeeklyTimeTable>();
            //Default 시간 설정가져오기
            var proc = "[SP_MOBILE_RSV_TIME_DEFAULT]";
            SqlParameter[] param = null;

            var timeTable = await Program.emrSQL.ExecProc(proc,
                            (SqlDataReader dr) =>
                            {
                                // For a DB NULL, ToString gives an empty string, not null, so the
                                // ?. does not help. A NULL or short term then makes the Substring
                                // calls below throw ArgumentOutOfRangeException.
                                return new TB_RSV_DEFAULT_TIME_TABLE
                                {
                                    rsv_time_unit_div     = GetTimeUnitMinutes((int)dr["ReservationTimeUnitDiv"]),
                                    rsv_time_term         = dr["TreatTimeTerm"]?.ToString(),
                                    use_lunch_time_yn     = dr["UseLunchTimeYn"]?.ToString(),
                                    lunch_time_term       = dr["LunchTimeTerm"]?.ToString(),
                                    use_dinner_time_yn    = dr["UseDinnerTimeYn"]?.ToString(),
                                    use_sunday_yn         = dr["UseSundayYn"]?.ToString(),
                                    dinner_time_term      = dr["DinnerTimeTerm"]?.ToString()
                                };
                            },
                            param);

            if (timeTable == null || timeTable.Any() == false)
                return rtn;

            // Substring(0,4).Insert(2,":") turns "0900" into "09:00", and Substring(4) takes the
            // end half. The RSV times copy the treatment times, and RSV_TERM holds the unit in
            // minutes, for example "30" for code 4.
            var defaultTimeTable = new HospitalTimeTable
            {
                HOLIDAY_YN     = "N",
                HOLIDAY_NM     = "진료중",
                HOSP_OPEN_TM   = timeTable[0].rsv_time_term.Substring(0, 4).Insert(2, ":"),
                HOSP_CLOSE_TM  = timeTable[0].rsv_time_term.Substring(4).Insert(2, ":"),
                LUNCH_YN       = timeTable[0].use_lunch_time_yn,
                LUNCH_STM      = timeTable[0].lunch_time_term.Substring(0, 4).Insert(2, ":"),
                LUNCH_ETM      = timeTable[0].lunch_time_term.Substring(4).Insert(2, ":"),
                DINNER_YN      = timeTable[0].use_dinner_time_yn,
                DINNER_STM     = timeTable[0].dinner_time_term.Substring(0, 4).Insert(2, ":"),
                DINNER_ETM     = timeTable[0].dinner_time_term.Substring(4).Insert(2, ":"),
                RSV_TERM       = timeTable[0].rsv_time_unit_div.ToString(),
                RSV_OPEN_TM    = timeTable[0].rsv_time_term.Substring(0, 4).Insert(2, ":"),
                RSV_CLOSE_TM   = timeTable[0].rsv_time_term.Substring(4).Insert(2, ":")
            };

            //지정된 요일설정 가져오기
            var sql = @"SELECT [rsv_daily_time_id],
                           [use_yn],
                           [treat_time_term],
                           [use_lunch_time_yn],
                           [lunch_time_term],
                           [use_dinner_time_yn],
                           [dinner_time_term],
                           [dayoff_yn]
                    FROM [OneClick].[dbo].[TB_RSV_DAILY_TIME_TABLE]
                    ORDER BY [rsv_daily_time_id]";

            var dailyTimeTables = await Program.emrSQL.ExecSQL(sql,
                            (SqlDataReader dr) =>
                            {
                                return new TB_RSV_DAILY_TIME_TABLE
                                {
                                    rsv_daily_time_id  = (int)dr["rsv_daily_time_id"],
                                    use_yn             = dr["use_yn"]?.ToString(),
                                    treat_time_term    = dr["treat_time_term"]?.ToString(),
                                    use_lunch_time_yn  = dr["use_lunch_time_yn"]?.ToString(),
                                    lunch_time_term    = dr["lunch_time_term"]?.ToString(),
                                    use_dinner_time_yn = dr["use_dinner_time_yn"]?.ToString(),
                                    dinner_time_term   = dr["dinner_time_term"]?.ToString(),
                                    dayoff_yn          = dr["dayoff_yn"]?.ToString()
                                };
                            });

            if (dailyTimeTables == null || dailyTimeTables.Any() == false)
            {
                // Without daily rows, all seven weekdays share one default object, so changing one
                // entry's TimeTable changes every day.
                for (int i = 0; i < 7; i++)
                {
                    var data = new WeeklyTimeTable
                    {
                        DayOfWeek = i + 1,
                        TimeTable = defaultTimeTable
                    };
                    rtn.Add(data);
                }
                return rtn;
            }

            var dayOfWeeksStr = new string[] { "월요일", "화요일", "수요일", "목요일", "금요일", "토요일", "일요일" };
            foreach (var time in dailyTimeTables)
            {
                // rsv_daily_time_id is expected in 1–7 and picks the Monday-first label; any other
                // ID throws IndexOutOfRangeException. Weekdays with no row get no entry, and
                // GetHospitalTimeTable then returns null for them.
                var dayOfWeek = dayOfWeeksStr[time.rsv_daily_time_id - 1];
                var rsvTime = new WeeklyTimeTable();
                rsvTime.DayOfWeek = time.rsv_daily_time_id;

                // A weekly day off carries the default opening and reservation hours, so its slots
                // can be listed (all closed), and leaves lunch and dinner fields null, so consumers
                // must check HOLIDAY_YN before parsing those fields.
                if (time.dayoff_yn == "Y")
                {
                    rsvTime.TimeTable = new HospitalTimeTable
                    {
                        HOLIDAY_YN = "Y",
                        HOLIDAY_NM = $"매주 {dayOfWeek} 휴진",
                        HOSP_OPEN_TM   = timeTable[0].rsv_time_term.Substring(0, 4).Insert(2, ":"),
                        HOSP_CLOSE_TM  = timeTable[0].rsv_time_term.Substring(4).Insert(2, ":"),
                        RSV_TERM       = timeTable[0].rsv_time_unit_div.ToString(),
                        RSV_OPEN_TM    = timeTable[0].rsv_time_term.Substring(0, 4).Insert(2, ":"),
                        RSV_CLOSE_TM   = timeTable[0].rsv_time_term.Substring(4).Insert(2, ":")
                    };
                    rtn.Add(rsvTime);
                    continue;
                }

                // use_yn "N" means the weekday falls back to the shared default hours.
                if (time.use_yn == "N")
                {
                    rsvTime.TimeTable = defaultTimeTable;
                }
                else
                {
                    // A weekday's own setting supplies treatment, lunch and dinner times, while
                    // the slot length always comes from the default row.
                    rsvTime.TimeTable = new HospitalTimeTable
                    {
                        HOLIDAY_YN     = "N",
                        HOLIDAY_NM     = "진료중",
                        HOSP_OPEN_TM   = time.treat_time_term.Substring(0, 4).Insert(2, ":"),
                        HOSP_CLOSE_TM  = time.treat_time_term.Substring(4).Insert(2, ":"),
                        LUNCH_YN       = time.use_lunch_time_yn,
                        LUNCH_STM      = time.lunch_time_term.Substring(0, 4).Insert(2, ":"),
                        LUNCH_ETM      = time.lunch_time_term.Substring(4).Insert(2, ":"),
                        DINNER_YN      = time.use_dinner_time_yn,
                        DINNER_STM     = time.dinner_time_term.Substring(0, 4).Insert(2, ":"),
                        DINNER_ETM     = time.dinner_time_term.Substring(4).Insert(2, ":"),
                        RSV_TERM       = timeTable[0].rsv_time_unit_div.ToString(),
                        RSV_OPEN_TM    = time.treat_time_term.Substring(0, 4).Insert(2, ":"),
                        RSV_CLOSE_TM   = time.treat_time_term.Substring(4).Insert(2, ":")
                    };
                }
                rtn.Add(rsvTime);
            }

            return rtn;
        }

        /// <summary>
        /// Expands a whole month, first day through DateTimeHelper.GetLastDay, with mask 0 so no
        /// weekday is filtered out.
        /// </summary>
        private List<Daily> GetDays(int year, int month)
        {
            DateTime firstDay = new DateTime(year, month, 1);
            DateTime lastDay = DateTimeHelper.GetLastDay(firstDay);

            return GetDays(firstDay.ToString("yyyy-MM-dd"),lastDay.ToString("yyyy-MM-dd"), 0);
        }
        /// <summary>
        /// Lists each date from startDate to endDate inclusive, keeping .NET DayOfWeek (Sunday =
        /// 0), and optionally keeps only the weekdays in the mask. Both dates must be exact
        /// yyyy-MM-dd or ParseExact throws, and an end before the start yields an empty list.
        /// </summary>
        private List<Daily> GetDays(string startDate, string endDate, int weekdayMask)
        {
            List<Daily> result = new List<Daily>();
            DateTime start = DateTime.ParseExact(startDate, "yyyy-MM-dd", null);
            DateTime end = DateTime.ParseExact(endDate, "yyyy-MM-dd", null);
            // A one-day range returns that day before any mask is applied, so a single-day absence
            // counts whatever its weekday mask says.
            if (start.Equals(end))
            {
                var day = new Daily
                {
                    DateDay = start.ToString("yyyy-MM-dd"),
                    StrDay = start.ToString("yyyyMMdd"),
                    DayOfWeek = (int)start.DayOfWeek
                };
                result.Add(day);
                return result;
            }

            while (start <= end)
            {
                var day = new Daily
                {
                    DateDay   = start.ToString("yyyy-MM-dd"),
                    StrDay    = start.ToString("yyyyMMdd"),
                    DayOfWeek = (int)start.DayOfWeek
                };
                result.Add(day);
                start = start.AddDays(1);
            }

            // Masks 0 and 127 both mean every weekday; a mask that selects nothing also leaves the
            // list unfiltered.
            if (weekdayMask == 0 || weekdayMask == 127)
                return result;

            var selectedDays = GetSelectDayofWeeks(weekdayMask);
            if (selectedDays.Any() == false)
                return result;

            return result.Where(x => selectedDays.Contains(x.DayOfWeek)).ToList();
        }

        /// <summary>
        /// Reads the mask as seven binary digits, leftmost first, mapped to Sunday, Saturday,
        /// Friday … Monday. So Monday = 1, Tuesday = 2, Wednesday = 4, Thursday = 8, Friday = 16,
        /// Saturday = 32 and Sunday = 64. Mask 5 is "0000101", which gives 3 (Wednesday) and 1
        /// (Monday). Values above 127 have more than seven digits, so positions no longer line up,
        /// and a set digit past the seventh indexes outside the array and throws.
        /// </summary>
        private List<int> GetSelectDayofWeeks(int weekdayMask)
        {
            string binaryMask = Convert.ToString(weekdayMask, 2).PadLeft(7, '0');
            int[] weekdayArr = new int[] { 0, 6, 5, 4, 3, 2, 1 };
            List<int> rtn = new List<int>();
            for (int i = 0; i < binaryMask.Length; i++)
            {
                if (binaryMask[i] == '1')
                {
                    rtn.Add(weekdayArr[i]);
                }
            }

            return rtn;
        }

        /// <summary>
        /// Returns one row per date in the range for each clinic holiday covering it, ordered by
        /// date. Range 5th–7th against a holiday 6th–10th yields rows for the 6th and 7th. A
        /// single-day range makes TOP(1), so only n = 0 and the start date itself are generated.
        /// </summary>
        private async Task<List<HospitalHoliday>> GetHospitalHolidays(string startDate, string endDate)
        {
            var sql = @"WITH Tally AS (
                                SELECT TOP (DATEDIFF(DAY, @startDate, @endDate) + 1)
                                    ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) - 1 AS n
                                FROM master.dbo.spt_values
                            ),
                            DateList AS (
                                SELECT DATEADD(DAY, n,@startDate) AS Date
                                FROM Tally
                            )
                            SELECT 
                                    DL.Date as HolidayDate
                                    ,H.description AS HolidayName
                            FROM DateList DL
                            INNER JOIN [OneClick].[dbo].[TB_RSV_HOLIDAY] H
                                ON DL.Date BETWEEN H.start_date AND H.end_date
                            ORDER BY DL.Date";

            // Both bounds use CastDate with the true flag, since the SQL expands dates day by day
            // instead of comparing times.
            var parameters = new SqlParameter[] {
                new SqlParameter("@startDate", DateTimeHelper.CastDate(startDate,true)),
                new SqlParameter("@endDate",   DateTimeHelper.CastDate(endDate,true))
            };
            return await Program.emrSQL.ExecSQL(sql,
                                (SqlDataReader dr) =>                        
                                {
                                    // HolidayDate is parsed back from the reader's text through
                                    // DateTimeHelper.GetDate, which GetDoctorSchedule relies on
                                    // when it compares dates for equality.
                                    return new HospitalHoliday
                                    {
                                        HolidayDate = DateTimeHelper.GetDate(dr["HolidayDate"].ToString()),
                                        HolidayName = dr["HolidayName"].ToString()
                                    };
                                },
                                parameters);
        }

        /// <summary>
        /// Returns one record per absent day for a doctor between two yyyy-MM-dd dates. The SQL
        /// finds absence ranges that overlap the window. Each range is then expanded through
        /// GetDays with its weekday mask into single-day copies, with the mask reset to 0. Finally
        /// the copies are cut back to the requested window, so a range running past the window
        /// contributes only its days inside.
        /// </summary>
        private async Task<List<TB_RSV_OFFDAY_MANAGE>> GetDoctorHolidays(string startDate, string endDate, string dr_cd)
        {
            List<TB_RSV_OFFDAY_MANAGE> rtn = new List<TB_RSV_OFFDAY_MANAGE>();
            List<SqlParameter> param = new List<SqlParameter>();
            // begin_time and end_time are stored as 100-nanosecond ticks; dividing by 10,000,000
            // gives seconds, so 324000000000 becomes 32400 s and the text "09:00". The absence
            // name comes from common-code group 'OD'.
            var sql = @"SELECT 
                              [staff_uid]
                              ,[offday_div_cd]
	                          ,(select a.uid_name from TB_COMMON_CODE_INFO a where a.group_cd = 'OD' and a.uid = offday_div_cd and a.use_yn = 'Y') as offday_div_nm
                              ,CONVERT(varchar(10),[begin_date],120) as begin_date
                              ,CONVERT(varchar(10),[end_date], 120) as end_date
                              ,[offday_listvalue]
	                          ,CONVERT(varchar(5),CAST(DATEADD(SECOND, [begin_time] / 10000000, '00:00') AS TIME),108) as begin_time
	                          ,CONVERT(varchar(5),CAST(DATEADD(SECOND, [end_time] / 10000000, '00:00') AS TIME),108) as end_time
                              ,[remark]
                            FROM [OneClick].[dbo].[TB_RSV_OFFDAY_MANAGE]
                            WHERE [begin_date] <= @endDate AND [end_date] >= @startDate
                            AND   [staff_uid] = @dr_cd";


            param.Add(new SqlParameter("@endDate",   DateTimeHelper.CastDate(endDate, false)));
            param.Add(new SqlParameter("@startDate", DateTimeHelper.CastDate(startDate, true)));
            param.Add(new SqlParameter("@dr_cd",   dr_cd));

            var offdays = await Program.emrSQL.ExecSQL(sql,
                (SqlDataReader dr) =>
                {
                    // The (int) casts on offday_div_cd and offday_listvalue throw if those columns
                    // are NULL, and a NULL remark becomes an empty string.
                    return new TB_RSV_OFFDAY_MANAGE
                    {
                        staff_uid         = dr["staff_uid"].ToString(),
                        offday_div_cd     = (int)dr["offday_div_cd"],
                        offday_div_nm     = dr["offday_div_nm"].ToString(),
                        begin_date        = dr["begin_date"].ToString(),
                        end_date          = dr["end_date"].ToString(),
                        begin_time        = dr["begin_time"].ToString(),
                        end_time          = dr["end_time"].ToString(),
                        offday_listvalue  = (int)dr["offday_listvalue"],
                        remark            = dr["remark"].ToString()
                    };
                }, param.ToArray());

            if (offdays.Any() == false)
                return rtn;

            foreach (TB_RSV_OFFDAY_MANAGE inputdata in offdays)
            {
                // For example, an absence from the 1st to the 14th with mask 1 produces only the
                // Mondays in that span.
                var rangedays = GetDays(inputdata.begin_date, inputdata.end_date, inputdata.offday_listvalue);
                if (rangedays.Any())
                {
                    foreach (var day in rangedays)
                    {
                        var data = new TB_RSV_OFFDAY_MANAGE
                        {
                            staff_uid        = inputdata.staff_uid,
                            offday_div_cd    = inputdata.offday_div_cd,
                            offday_div_nm    = inputdata.offday_div_nm,
                            begin_date       = day.DateDay,
                            end_date         = day.DateDay,
                            begin_time       = inputdata.begin_time,
                            end_time         = inputdata.end_time,
                            offday_listvalue = 0,
                            remark           = inputdata.remark
                        };
                        rtn.Add(data);
                    } 
                }
            }
            
            // Callers must pass exact yyyy-MM-dd texts, since both bounds are parsed again here
            // with ParseExact.
            return rtn.Where(x => DateTime.ParseExact(x.begin_date, "yyyy-MM-dd", null) >= DateTime.ParseExact(startDate, "yyyy-MM-dd", null)
                               && DateTime.ParseExact(x.begin_date, "yyyy-MM-dd", null) <= DateTime.ParseExact(endDate, "yyyy-MM-dd", null)).ToList();
        }

        /// <summary>
        /// 담당 의사의 진료일중 예약가능시간
        /// </summary>
        public async Task<ApiResponse> GetDoctorTimeSchedule(ReqDoctorSchedule reqBody)
        {
            try
            {
                var rsvDate = new DateTime(year:InputHelper.GetNum(reqBody.YEAR, 2000, 2999),
                                           month:InputHelper.GetNum(reqBody.MONTH, 1, 12),
                                           day:InputHelper.GetNum(reqBody.DAY, 1, 31));
                //기본 병원 진료시간
                var hospTimeTable = await GetHospitalTimeTable(rsvDate);
                // No timetable configured (no table, or no opening time) means slots cannot be
                // built.
                if (string.IsNullOrEmpty(hospTimeTable?.HOSP_OPEN_TM))
                {
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림", "");
                }

                var timeScheduleMaster = await GetTimeScheduleMaster(hospTimeTable);
                // The requested doctor code is stamped on every slot before any closing, so closed
                // slots carry it too.
                timeScheduleMaster.ForEach(x => x.DR_CD = reqBody.DR_CD);

                // On a holiday, GetTimeScheduleMaster has already closed every slot, so absences
                // and reservations are not checked.
                if (hospTimeTable.HOLIDAY_YN == "Y")
                    return ApiResponse.Succ(timeScheduleMaster);

                //기간 근태 조회
                var docHolidays = await GetDoctorHolidays(rsvDate.ToString("yyyy-MM-dd"), rsvDate.ToString("yyyy-MM-dd"), reqBody.DR_CD);
                if (docHolidays.Any())
                {
                    // Sorted ascending, any full-day code (1 or 2) comes first, closes every slot
                    // and stops the loop, so partial absences are then ignored.
                    foreach (var docHoliday in docHolidays.OrderBy(x=>x.offday_div_cd).ToList()) //근태중에 휴무가 중복될때 진료로 처리됨
                    {
                        if (docHoliday.offday_div_cd <= 2)
                        {
                            timeScheduleMaster.ForEach(x =>
                            {
                                x.ISRESERVE_YN = "N";
                                x.SCH_MEMO = docHoliday.offday_div_nm;
                            });
                            break;
                        }
                        // Overlap is inclusive at both ends. With 30-minute slots and an absence
                        // from 10:00 to 11:00, slot 09:30–09:59 stays open, 10:00 and 10:30 close,
                        // and 11:00–11:29 closes too, because 11:00 ≤ 11:00.
                        var start = TimeSpan.Parse(docHoliday.begin_time);
                        var end   = TimeSpan.Parse(docHoliday.end_time);
                        timeScheduleMaster.ForEach(x =>
                        {
                            var TRSTART_TM     = TimeSpan.Parse(x.TRSTART_TM);
                            var TREND_TM       = TimeSpan.Parse(x.TREND_TM);
                            var isOverlapping = (TRSTART_TM <= end) && (TREND_TM >= start);
                            if (isOverlapping)
                            {
                                x.ISRESERVE_YN = "N";
                                x.SCH_MEMO = docHoliday.offday_div_nm;
                            }
                        });
                    }
                }
                
                //예약등록 내역 표시(중복예약 불가)
                var reservations = await GetReservations(rsvDate.ToString("yyyy-MM-dd"), rsvDate.ToString("yyyy-MM-dd"), reqBody.DR_CD);
                foreach (var rsvs in reservations)
                {
                    // RSVEND_TM is empty when the stored duration could not be parsed, and
                    // TimeSpan.Parse then throws, so such a reservation turns the whole request
                    // into an Error response.
                    var start = TimeSpan.Parse(rsvs.RSVSTART_TM);
                    var end   = TimeSpan.Parse(rsvs.RSVEND_TM);
                    // A 10:00 reservation of 30 minutes ends 10:29, so with 30-minute slots only
                    // the 10:00 slot closes: 09:59 is before 10:00, and 10:30 is after 10:29.
                    timeScheduleMaster.ForEach(x =>
                    {
                        var TRSTART_TM = TimeSpan.Parse(x.TRSTART_TM);
                        var TREND_TM   = TimeSpan.Parse(x.TREND_TM);
                        var isOverlapping = (TRSTART_TM <= end) && (TREND_TM >= start);
                        if (isOverlapping)
                        {
                            x.ISRESERVE_YN = "N";
                            x.SCH_MEMO = "예약";
                        }
                    });
                }

                return ApiResponse.Succ(timeScheduleMaster);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("의사별 진료일 진료가능시간 목록 조회", ex);
            }
        }

       

        /// <summary>
        /// Cuts slots from RSV_OPEN_TM up to, but not including, RSV_CLOSE_TM, each RSV_TERM
        /// minutes long. Each slot's end is start + term − 1, so 09:00–18:00 with term 30 gives 18
        /// slots from 09:00 to 17:30, the last ending 17:59. Then it closes all slots on a holiday,
        /// and the slots touching lunch or dinner otherwise. Null open or close times make
        /// ParseExact throw.
        /// </summary>
        private async Task<List<DoctorTimeSchedule>> GetTimeScheduleMaster(HospitalTimeTable timeTable)
        {
            var timeSchedule = new List<DoctorTimeSchedule>();
            //예약갭 설정
            DateTime sTimeStart = DateTime.ParseExact(timeTable.RSV_OPEN_TM, "HH:mm", null);
            DateTime sTimeEnd   = DateTime.ParseExact(timeTable.RSV_CLOSE_TM, "HH:mm", null);
            // InputHelper.GetNum reads the term with bounds 1–1000.
            int sTimeGap        = InputHelper.GetNum(timeTable.RSV_TERM, 1, 1000);

            // A term that does not divide the span leaves a last slot that runs past closing:
            // 09:00–09:50 with 20 minutes gives 09:00, 09:20 and 09:40, the last ending 09:59.
            while (sTimeStart < sTimeEnd )
            {
                var ischedule = new DoctorTimeSchedule
                {
                    TIME         = sTimeStart.ToString("HH:mm"),
                    ISRESERVE_YN = "Y",
                    SCH_MEMO     = "",
                    TRSTART_TM   = sTimeStart.ToString("HH:mm"),
                    TREND_TM     = sTimeStart.AddMinutes(sTimeGap - 1).ToString("HH:mm")
                };

                timeSchedule.Add(ischedule);
                sTimeStart = sTimeStart.AddMinutes(sTimeGap);
            }

            //공휴일 설정
            if (timeTable.HOLIDAY_YN == "Y")
            {
                timeSchedule.ForEach(x =>
                {
                    x.ISRESERVE_YN = "N";
                    x.SCH_MEMO = timeTable.HOLIDAY_NM;
                });
            }

            // Lunch overlap is inclusive. With lunch 12:30–13:30 and 30-minute slots, 12:00–12:29
            // stays open while 12:30, 13:00 and 13:30 close.
            if (timeTable.LUNCH_YN == "Y")
            {
                var lunchStart = TimeSpan.Parse(timeTable.LUNCH_STM);
                var lunchEnd   = TimeSpan.Parse(timeTable.LUNCH_ETM);
                timeSchedule.ForEach(x =>
                {
                    var TRSTART_TM = TimeSpan.Parse(x.TRSTART_TM);
                    var TREND_TM   = TimeSpan.Parse(x.TREND_TM);
                    var isOverlapping = (TRSTART_TM <= lunchEnd) && (TREND_TM >= lunchStart);
                    if (isOverlapping)
                    {
                        x.ISRESERVE_YN = "N";
                        x.SCH_MEMO = "점심시간";
                    }
                });
            }

            // Dinner runs after lunch, so a slot touching both ends with the dinner memo.
            if (timeTable.DINNER_YN == "Y")
            {
                var dinnerStart = TimeSpan.Parse(timeTable.DINNER_STM);
                var dinnerEnd   = TimeSpan.Parse(timeTable.DINNER_ETM);
                timeSchedule.ForEach(x =>
                {
                    var TRSTART_TM = TimeSpan.Parse(x.TRSTART_TM);
                    var TREND_TM   = TimeSpan.Parse(x.TREND_TM);
                    var isOverlapping = (TRSTART_TM <= dinnerEnd) &&
                                        (TREND_TM   >= dinnerStart);
                    if (isOverlapping)
                    {
                        x.ISRESERVE_YN = "N";
                        x.SCH_MEMO = "저녁시간";
                    }

                });
            }
            return timeSchedule;
        }

        /// <summary>
        /// 의사별 예약목록
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> GetReservation(ReqReservation reqBody)
        {
            try
            {
                var StartDay = reqBody.START_DT.Trim();
                var EndDay   = reqBody.END_DT.Trim();

                var results = await GetReservations(StartDay, EndDay, null, reqBody.PAT_ID);
                if (results == null || results.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }
                return ApiResponse.Succ(results);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("예약정보조회 오류", ex);
            }
        }
        /// <summary>
        /// Builds the reservation query from parameters, adding an AND clause only for each
        /// optional filter given, newest first. Left joins keep reservations whose doctor or
        /// department is missing, with empty names. Style 120 yields REG_YMD as yyyy-MM-dd, and
        /// style 8 cut to five characters yields REG_TIME as HH:mm. Bounds use CastDate with true
        /// for the start and false for the end.
        /// </summary>
        private async Task<List<Reservation>> GetReservations(string startDate, string endDate, string dr_CD = null, string patID = null, string rsvID = null)
        {
            List<SqlParameter> param = new List<SqlParameter>();
            var sql = @"SELECT
                        A.[rsv_identify_uid] as RESV_ID
	                    ,A.[pnt_uid] as PAT_ID
	                    ,CONVERT(VARCHAR(10),A.[rsv_date],120) as  REG_YMD
	                    ,CONVERT(VARCHAR(5),A.[rsv_date],8) as REG_TIME
	                    ,A.[doctor_uid] as DR_CD
	                    ,B.[staff_name] as DR_NM
	                    ,B.[treatment_part_id] as DEPT_CD
	                    ,C.[department_name] as DEPT_NM
	                    ,A.[rsv_treat_time] as TREATMENT_TM
                    FROM (([dbo].[TB_RESERVATION] A
                    LEFT OUTER JOIN  [dbo].[TB_STAFF_INFO] B ON A.[doctor_uid]=B.[staff_uid])
                    LEFT OUTER JOIN  [dbo].[TB_DEPARTMENT] C ON B.[treatment_part_id]=C.[department_id])
                    WHERE A.[rsv_date] BETWEEN @startDate AND @endDate";

            param.Add(new SqlParameter("@startDate", DateTimeHelper.CastDate(startDate, true)));
            param.Add(new SqlParameter("@endDate",   DateTimeHelper.CastDate(endDate, false)));

            if (!string.IsNullOrEmpty(dr_CD))
            {
                sql += @" AND A.[doctor_uid] = @dr_cd";
                param.Add(new SqlParameter("@dr_cd", dr_CD));
            }

            if (!string.IsNullOrEmpty(patID))
            {
                sql = sql + " AND A.[pnt_uid] = @pID";
                param.Add(new SqlParameter("@pID", patID));
            }

            if (!string.IsNullOrEmpty(rsvID))
            {
                sql += " AND A.[rsv_identify_uid] = @rsvID";
                param.Add(new SqlParameter("@rsvID", rsvID));
            }
            sql += " order by A.[rsv_date] desc";

            return await Program.emrSQL.ExecSQL(sql, 
                (SqlDataReader dr) =>
                {
                    var rtn = new Reservation
                    {
                        RSV_ID    = dr["RESV_ID"].ToString(),
                        PAT_ID    = dr["PAT_ID"].ToString(),
                        REG_YMD   = dr["REG_YMD"].ToString(),
                        REG_TIME  = dr["REG_TIME"].ToString(),
                        DR_CD     = dr["DR_CD"].ToString(),
                        DR_NM     = dr["DR_NM"].ToString(),
                        DEPT_CD   = dr["DEPT_CD"].ToString(),
                        DEPT_NM   = dr["DEPT_NM"].ToString(),
                        RSVSTART_TM = dr["REG_TIME"].ToString()
                    };

                    // End time is start + duration − 1, so 10:00 with 30 minutes gives 10:29;
                    // hours under 12 get the morning label. With no parseable time or duration,
                    // both fields are left empty rather than null.
                    if (TimeSpan.TryParse(rtn.RSVSTART_TM, out TimeSpan start) && int.TryParse(dr["TREATMENT_TM"].ToString(), out int duration))
                    {
                        // Determine AM/PM
                        rtn.AMPMFLAG_NM = start.Hours < 12 ? "오전" : "오후";

                        //Calculate End Time
                        var end = start.Add(TimeSpan.FromMinutes(duration - 1));
                        // The hh format shows only the hours component, so an end past midnight
                        // wraps: 23:50 plus 29 minutes shows "00:19".
                        rtn.RSVEND_TM = end.ToString(@"hh\:mm");
                    }
                    else
                    {
                        rtn.AMPMFLAG_NM = "";
                        rtn.RSVEND_TM = "";
                    }
                    return rtn;
                }, param.ToArray());
        }

        /// <summary>
        /// 예약등록
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        public async Task<ApiResponse> AddReservation(ReqAddReservation reqBody)
        {
            try
            {
                DateTime rsvDate    = DateTimeHelper.GetDate(reqBody.REG_YMD);
                var hospTimeTable   = await GetHospitalTimeTable(rsvDate);
                // rsvGap is the term minus one, so term 30 gives 29 and a 10:00 booking spans
                // 10:00–10:29; the same span is stored and tested for overlaps.
                var rsvGap          = (InputHelper.GetNum(hospTimeTable?.RSV_TERM, 1, 1000) - 1);
                if (string.IsNullOrEmpty(hospTimeTable?.HOSP_OPEN_TM))
                {
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림", "");
                }

                // 기본 공휴일이면 예약 불가
                if (hospTimeTable.HOLIDAY_YN == "Y")
                {
                    return ApiResponse.Exception($"[{hospTimeTable.HOLIDAY_NM}] {rsvDate.ToString("yyyy년 MM월 dd일")}은 예약할 수 없습니다.", "예약불가", "");
                }

                TimeSpan rsvTime    = TimeSpan.Parse(reqBody.REG_TIME);
                TimeSpan rsvTimeEnd = rsvTime.Add(TimeSpan.FromMinutes(rsvGap));
                var sStart          = TimeSpan.Parse(hospTimeTable.RSV_OPEN_TM); //진료시작일
                var sEnd            = TimeSpan.Parse(hospTimeTable.RSV_CLOSE_TM);// 진료종료일
                // 기본 진료시간
                if (rsvTime < sStart || rsvTime > sEnd)
                {
                    return ApiResponse.Exception($"진료시간이 아닙니다. 진료시간은 {sStart.ToString(@"hh\:mm")}부터 {sEnd.ToString(@"hh\:mm")}까지입니다.", "예약불가", "");
                }

                // 점심시간
                if (hospTimeTable.LUNCH_YN == "Y")
                {
                    var lunchStart = TimeSpan.Parse(hospTimeTable.LUNCH_STM);
                    var lunchEnd   = TimeSpan.Parse(hospTimeTable.LUNCH_ETM);
                    // Only the start is tested against lunch and dinner: a 12:15 start with a
                    // 30-minute term passes even though lunch begins at 12:30.
                    if (rsvTime >= lunchStart && rsvTime <= lunchEnd)
                    {
                        return ApiResponse.Exception("점심시간은 예약할 수 없는 예약시간 입니다.", "예약불가", "");
                    }
                }

                // 저녁시간
                if (hospTimeTable.DINNER_YN == "Y")
                {
                    var dinnerStart = TimeSpan.Parse(hospTimeTable.DINNER_STM);
                    var dinnerEnd   = TimeSpan.Parse(hospTimeTable.DINNER_ETM);
                    if (rsvTime >= dinnerStart && rsvTime <= dinnerEnd)
                    {
                        return ApiResponse.Exception("저녁시간은 예약할 수 없는 예약시간 입니다.", "예약불가", "");
                    }
                }

                //### 기간 근태 조회
                var docHolidays = await GetDoctorHolidays(rsvDate.ToString("yyyy-MM-dd"), rsvDate.ToString("yyyy-MM-dd"), reqBody.DR_CD);
                if (docHolidays.Any())
                {
                    foreach (var docHoliday in docHolidays.OrderBy(x => x.offday_div_cd).ToList()) //근태중에 휴무가 중복될때 진료로 처리됨
                    {
                        // Sorted ascending, a full-day absence (code 1 or 2) refuses before any
                        // partial absence is checked; partial absences refuse only when their
                        // times overlap the booking span inclusively.
                        if (docHoliday.offday_div_cd <= 2)
                        {
                            return ApiResponse.Exception($"진료의사의 {docHoliday.offday_div_nm}입니다.", "예약불가", "");
                        }
                        else //진료 이외는 근태일정 체크
                        {
                            var start = TimeSpan.Parse(docHoliday.begin_time);
                            var end = TimeSpan.Parse(docHoliday.end_time);
                            var isOverlapping = (start <= rsvTimeEnd) && (end >= rsvTime);
                            if (isOverlapping)
                            {
                                return ApiResponse.Exception($"담당 의사의 개인 일정 중입니다.[{docHoliday.ToString()}]", "예약불가", "");
                            }
                        }
                    }
                }

                // Compared with local time now; this runs after the timetable checks, so an
                // invalid past booking can fail on an earlier rule first.
                DateTime dt = DateTime.Now;
                DateTime rsv_dt = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                if (dt > rsv_dt)
                {
                    return ApiResponse.Exception("예약일시는 과거시점으로 등록이 불가능 합니다.", "예약 불가", "");
                }

                // Parsed only as a check: a non-numeric patient ID throws FormatException, which
                // ends as an Error response.
                int.Parse(reqBody.PAT_ID);

                // 예약시간 체크 (Start <= a'Start <= End) || (Start < a'End <= End) || ( Start > a'Start && End < a'End)
                rsv_dt = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                // Any booking for this patient with this doctor on the same day refuses the new
                // one, whatever its time. The message turns the first booking's "10:00" into the
                // hour-and-minute wording.
                var reservation = await GetReservations(rsv_dt.ToString("yyyy-MM-dd"), rsv_dt.ToString("yyyy-MM-dd"), reqBody.DR_CD, reqBody.PAT_ID);
                if (reservation.Any())
                {
                    return ApiResponse.Exception<List<Reservation>>($"이미 {reservation[0].REG_TIME.Replace(":", "시")}분에 예약이 되어 있습니다.","예약불가",reservation);
                }

                //예약시간 겹침 체크
                if (await IsReservationDuplicate(rsvDate, rsvTime, rsvTimeEnd, reqBody.DR_CD))
                {
                    // After an overlap is found, rows starting at exactly the requested time are
                    // fetched to attach to the refusal; with none, the refusal carries no rows.
                    reservation = await GetReservations(rsv_dt.ToString("yyyy-MM-dd HH:mm"), rsv_dt.ToString("yyyy-MM-dd HH:mm"), reqBody.DR_CD);
                    if (reservation == null || reservation.Any() == false)
                    {
                        return ApiResponse.Exception("이미 예약된 시간입니다.","예약불가","");
                    }
                    return ApiResponse.Exception<List<Reservation>>("이미 예약된 시간입니다.", "예약불가", reservation);
                }

                // The stored length is rsvGap + 1, the full term, which GetReservations and
                // IsReservationDuplicate later use to rebuild the end time.
                if (!await PostReservation(reqBody, rsvGap + 1))
                {
                    return ApiResponse.Exception("예약 등록 작업이 실패하였습니다.", "예약실패", "");
                }

                // The returned list is read back from the reservation table after the write.
                var results = await GetReservations(rsv_dt.ToString("yyyy-MM-dd HH:mm"), rsv_dt.ToString("yyyy-MM-dd HH:mm"), reqBody.DR_CD, reqBody.PAT_ID);
                return ApiResponse.Succ(results);

            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("예약등록 오류", ex);
            }
        }

        /// <summary>
        /// 예약 DB 저장
        /// </summary>
        /// <param name="reqBody"></param>
        /// <returns></returns>
        private async Task<bool> PostReservation(ReqAddReservation reqBody, int rsvTerm)
        {
            bool rtn = false;
            var sql = @"INSERT INTO OneClickLog.dbo.TB_WORK_LOG(USER_ID, PNT_UID, DESCRIPTION, IP, WORK_DATE, DATA_KEY)
                           VALUES('KIOSK', @PNT_UID, '[예약]예약 변경내역정보 저장', [dbo].[GET_HOST_INFO](), GETDATE(), '')";
            var parameters = new SqlParameter[] {
                new SqlParameter("@PNT_UID", reqBody.PAT_ID)
            };
            var logid = await Program.emrSQL.ExecuteNonQueryAsync(sql, parameters);

            var requestApi = new Reservation();
            sql = @"INSERT INTO OneClickLog.dbo.TB_WORK_LOG(USER_ID, PNT_UID, DESCRIPTION, IP, WORK_DATE, DATA_KEY)
                           VALUES('KIOSK', @PNT_UID, '[예약]예약 변경내역정보 저장', [dbo].[GET_HOST_INFO](), GETDATE(), '')";

            sql = @"INSERT INTO [dbo].[TB_RESERVATION]([pnt_uid], [rsv_date], [doctor_uid], [rsv_treat_time])
                           VALUES(@PNT_UID, @RSV_DATE, @DOCTOR_UID, @RSV_TREAT_TIME)";
            rtn = await Program.emrSQL.ExecuteNonQueryAsync(sql, new SqlParameter[] {
                new SqlParameter("@PNT_UID", reqBody.PAT_ID),
                new SqlParameter("@RSV_DATE", DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME)),
                new SqlParameter("@DOCTOR_UID", reqBody.DR_CD),
                new SqlParameter("@RSV_TREAT_TIME", rsvTerm)
            }) > 0;

            return rtn;
        }

        /// <summary>
        /// Counts the doctor's reservations on the same date, other than rsvID, whose span touches
        /// the new one inclusively. Each stored span is start to start + length − 1, so an existing
        /// 10:00–10:29 does not clash with a new 10:30 start but does with 10:29. Times are
        /// compared as zero-padded 24-hour HH:mm text, which orders the same as the times
        /// themselves.
        /// </summary>
        private async Task<bool> IsReservationDuplicate(DateTime rsvDate, TimeSpan rsvTime, TimeSpan rsvTimeEnd, string dr_cd, int rsvID = 0)
        {
            var sql = @"SELECT count(*)
                        FROM (
	                        SELECT 
				                  A.[rsv_identify_uid] as RESV_ID
	                              ,A.[pnt_uid] as PAT_ID
	                              ,CONVERT(VARCHAR(10),A.[rsv_date],120) as  REG_YMD
		                          ,CONVERT(VARCHAR(5),A.[rsv_date],8) as StartTM
		                          ,CONVERT(VARCHAR(5), DATEADD(MINUTE, A.[rsv_treat_time]-1, CAST(CONVERT(VARCHAR(5),A.[rsv_date],8) AS TIME)), 108) as EndTM
	                              ,A.[rsv_treat_time] as TREATMENT_TM
	                          FROM [dbo].[TB_RESERVATION] A
	                          WHERE CONVERT(VARCHAR(10),A.[rsv_date],120) = @rsvDate
	                          AND A.[doctor_uid] = @dr_cd
	                          AND A.[rsv_identify_uid] <> @rsvID) AA
                        WHERE AA.StartTM <= @rsvTimeEnd
                        AND   AA.EndTM >= @rsvTime";

            // rsvDate is passed as yyyy-MM-dd and compared with rsv_date converted to that text
            // (style 120). The reservation being changed (rsvID) does not count against itself.
            var parameters = new SqlParameter[] {
                new SqlParameter("@rsvDate", rsvDate.ToString("yyyy-MM-dd")),
                new SqlParameter("@dr_cd", dr_cd),
                new SqlParameter("@rsvID", rsvID),
                new SqlParameter("@rsvTimeEnd", rsvTimeEnd.ToString(@"hh\:mm")),
                new SqlParameter("@rsvTime", rsvTime.ToString(@"hh\:mm"))
            };

            var result = await Program.emrSQL.ExecuteScalarAsync(sql, parameters);

            // COUNT(*) comes back as a boxed int, so the direct cast unboxes it.
            return (int)result > 0;
        }

        /// <summary>
        /// 토스 신환접수
        /// </summary>
        public async Task<ApiResponse> AddNewPatientFromToss(ReqNewPatient reqBody)
        {
            // Registration is refused when the request's business number differs from this
            // clinic's, ignoring dashes, as for a Toss check-in.
            if (reqBody.HOSP_CRN.Replace("-", "") != Configs.MyHospital.HOSP_CRN.Replace("-", ""))
            {
                // Runs outside any try block, so a null HOSP_CRN throws to the caller, while
                // AddNewPatient's own failures come back as responses.
                return ApiResponse.Exception("사업자번호가 일치하지 않습니다.", "접수불가", "");
            }

            return await AddNewPatient(reqBody);
        }

        /// <summary>
        /// 예약변경
        /// </summary>
        public async Task<ApiResponse> UpdateReservation(ReqAddReservation reqBody)
        {
            try
            {
                // Refuses codes that are not reservable doctors, that is, staff outside position
                // codes 1 and 2 or without ResvStaffYn "Y".
                var doctors = await GetDoctors(reqBody.DR_CD);
                if (doctors == null || doctors.Any() == false)
                {
                    return ApiResponse.Exception("의사코드가 유효하지 않습니다.", "알림", "");
                }

                DateTime rsvDate    = DateTimeHelper.GetDate(reqBody.REG_YMD);
                var hospTimeTable   = await GetHospitalTimeTable(rsvDate);
                var rsvGap          = (InputHelper.GetNum(hospTimeTable?.RSV_TERM, 1, 1000) - 1);
                if (string.IsNullOrEmpty(hospTimeTable?.HOSP_OPEN_TM))
                {
                    return ApiResponse.Exception("진료시간설정 정보 초기화 오류", "알림", "");
                }

                if (hospTimeTable.HOLIDAY_YN == "Y")
                {
                    return ApiResponse.Exception($"[{hospTimeTable.HOLIDAY_NM}] {rsvDate.ToString("yyyy년 MM월 dd일")}은 예약할 수 없습니다.", "예약변경 불가", "");
                }

                TimeSpan rsvTime    = TimeSpan.Parse(reqBody.REG_TIME);
                TimeSpan rsvTimeEnd = rsvTime.Add(TimeSpan.FromMinutes(rsvGap));
                var sStart          = TimeSpan.Parse(hospTimeTable.RSV_OPEN_TM);
                var sEnd            = TimeSpan.Parse(hospTimeTable.RSV_CLOSE_TM);
                if (rsvTime < sStart || rsvTime > sEnd)
                {
                    return ApiResponse.Exception($"진료시간이 아닙니다. 진료시간은 {sStart.ToString(@"hh\:mm")}부터 {sEnd.ToString(@"hh\:mm")}까지입니다.", "예약변경 불가", "");
                }

                if (hospTimeTable.LUNCH_YN == "Y")
                {
                    var lunchStart = TimeSpan.Parse(hospTimeTable.LUNCH_STM);
                    var lunchEnd   = TimeSpan.Parse(hospTimeTable.LUNCH_ETM);
                    if (rsvTime >= lunchStart && rsvTime <= lunchEnd)
                    {
                        return ApiResponse.Exception("점심시간은 예약할 수 없는 예약시간 입니다.", "예약변경 불가", "");
                    }
                }

                if (hospTimeTable.DINNER_YN == "Y")
                {
                    var dinnerStart = TimeSpan.Parse(hospTimeTable.DINNER_STM);
                    var dinnerEnd   = TimeSpan.Parse(hospTimeTable.DINNER_ETM);
                    if (rsvTime >= dinnerStart && rsvTime <= dinnerEnd)
                    {
                        return ApiResponse.Exception("저녁시간은 예약할 수 없는 예약시간 입니다.", "예약변경 불가", "");
                    }
                }

                var docHolidays = await GetDoctorHolidays(rsvDate.ToString("yyyy-MM-dd"), rsvDate.ToString("yyyy-MM-dd"), reqBody.DR_CD);
                foreach (var docHoliday in docHolidays.OrderBy(x => x.offday_div_cd).ToList())
                {
                    if (docHoliday.offday_div_cd <= 2)
                    {
                        return ApiResponse.Exception($"진료의사의 {docHoliday.offday_div_nm}입니다.", "예약변경 불가", "");
                    }

                    var start = TimeSpan.Parse(docHoliday.begin_time);
                    var end   = TimeSpan.Parse(docHoliday.end_time);
                    if ((start <= rsvTimeEnd) && (end >= rsvTime))
                    {
                        return ApiResponse.Exception($"담당 의사의 개인 일정 중입니다.[{docHoliday.ToString()}]", "예약변경 불가", "");
                    }
                }

                DateTime rsv_dt = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                if (DateTime.Now > rsv_dt)
                {
                    return ApiResponse.Exception("예약일시는 과거시점으로 수정이 불가능 합니다.", "예약변경 불가", "");
                }

                // A non-numeric patient ID throws FormatException here and ends as an Error
                // response.
                int.Parse(reqBody.PAT_ID);

                // The reservation must exist; a change to the time it already has is refused.
                var reservation = await GetReservations("1900-01-01", "2999-12-31", null, null, reqBody.RSV_ID);
                if (reservation.Any() == false)
                {
                    return ApiResponse.Exception("예약이 삭제되었거나 유효하지않은 예약입니다.", "예약변경 불가", "");
                }
                // The comparison is exact text, so a request for "9:00" does not match a stored
                // "09:00" and is not treated as unchanged.
                if (reservation.Any(x => x.REG_YMD == reqBody.REG_YMD && x.REG_TIME == reqBody.REG_TIME))
                {
                    return ApiResponse.Exception<List<Reservation>>($"이미 {reqBody.REG_TIME.Replace(":", "시")}분에 예약이 되어 있습니다.", "예약변경 불가", reservation);
                }

                // The reservation's own ID is excluded from the overlap count, so moving it by a
                // few minutes does not clash with itself. InputHelper.GetNum reads that ID with
                // bounds 1 to int.MaxValue.
                if (await IsReservationDuplicate(rsvDate, rsvTime, rsvTimeEnd, reqBody.DR_CD, InputHelper.GetNum(reqBody.RSV_ID, 1, int.MaxValue)))
                {
                    return ApiResponse.Exception("이미 예약된 시간입니다.", "예약변경 불가", "");
                }

                var sql = @"UPDATE [dbo].[TB_RESERVATION]
                               SET [rsv_date] = @RSV_DATE, [doctor_uid] = @DOCTOR_UID, [rsv_treat_time] = @RSV_TREAT_TIME
                             WHERE [rsv_identify_uid] = @RSV_ID";
                var updated = await Program.emrSQL.ExecuteNonQueryAsync(sql, new SqlParameter[] {
                    new SqlParameter("@RSV_DATE", rsv_dt),
                    new SqlParameter("@DOCTOR_UID", reqBody.DR_CD),
                    new SqlParameter("@RSV_TREAT_TIME", rsvGap + 1),
                    new SqlParameter("@RSV_ID", reqBody.RSV_ID)
                });
                // Zero affected rows means the ID vanished between the lookup and the update.
                if (updated == 0)
                {
                    return ApiResponse.Exception("예약 변경 작업이 실패하였습니다.", "예약실패", "");
                }

                return ApiResponse.Succ(await GetReservations("1900-01-01", "2999-12-31", null, null, reqBody.RSV_ID));
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("예약변경 오류", ex);
            }
        }

        /// <summary>
        /// 예약취소
        /// </summary>
        public async Task<ApiResponse> DeleteReservation(ReqAddReservation reqBody)
        {
            try
            {
                DateTime rsvDate = DateTimeHelper.GetDate(reqBody.REG_YMD);
                DateTime rsv_dt  = DateTime.Parse(reqBody.REG_YMD + " " + reqBody.REG_TIME);
                if (DateTime.Now > rsv_dt)
                {
                    return ApiResponse.Exception("과거시점의 예약자료는 삭제가 불가능 합니다.", "예약삭제 불가", "");
                }

                int.Parse(reqBody.PAT_ID);

                // The wide date range makes the lookup find the reservation by ID regardless of
                // its date.
                var reservation = await GetReservations("1900-01-01", "2999-12-31", null, null, reqBody.RSV_ID);
                if (reservation.Any() == false)
                {
                    return ApiResponse.Exception("예약이 삭제되었거나 유효하지않은 예약입니다.", "예약삭제 불가", "");
                }

                var sql = @"DELETE FROM [dbo].[TB_RESERVATION] WHERE [rsv_identify_uid] = @RSV_ID";
                var deleted = await Program.emrSQL.ExecuteNonQueryAsync(sql, new SqlParameter[] {
                    new SqlParameter("@RSV_ID", reqBody.RSV_ID)
                });
                if (deleted == 0)
                {
                    return ApiResponse.Exception("예약 삭제 작업이 실패하였습니다.", "예약실패", "");
                }

                // The remaining list uses the requested date, not the deleted row's stored date.
                return ApiResponse.Succ(await GetReservations(rsvDate.ToString("yyyy-MM-dd"), rsvDate.ToString("yyyy-MM-dd"), reqBody.DR_CD));
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Error("예약삭제 오류", ex);
            }
        }

        /// <summary>
        /// 실시간 대기환자 조회
        /// </summary>
        public async Task<ApiResponse> GetWaitingPati(ReqWaitingPati reqBody)
        {
            try
            {
                // Only accepts the clinic ID of this clinic's open hospital row.
                var hospital = await GetHospitalAsync();
                if (hospital == null || hospital.HOSP_ID != reqBody.HOSP_ID)
                {
                    return ApiResponse.Exception("요양기관번호가 유효하지 않습니다.", "알림", "");
                }

                // Builds today's list for the checked clinic ID; an empty list gives the Empty
                // notice, and failures give a generic notice rather than an Error response.
                var rtn = await GetAcceptWaitList(hospital.HOSP_ID);
                if (rtn.WaitingPatiList == null || rtn.WaitingPatiList.Any() == false)
                {
                    return ApiResponse.Empty("데이터가 존재하지 않습니다.", "알림");
                }

                return ApiResponse.Succ(rtn);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return ApiResponse.Exception("오류가 발생했습니다.", "알림", "");
            }
        }

        /// <summary>
        /// Waiting list for the configured clinic, for callers that need an object rather than an
        /// ApiResponse. An empty configured ID returns an empty WaitingPatients, and exceptions are
        /// logged and swallowed, so this never throws.
        /// </summary>
        public async Task<WaitingPatients> GetWaitingPatients()
        {
            var rtn = new WaitingPatients();
            try
            {
                if (string.IsNullOrEmpty(Configs.MyHospital.HOSP_ID))
                    return rtn;

                rtn = await GetAcceptWaitList(Configs.MyHospital.HOSP_ID);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
            return rtn;
        }

        /// <summary>
        /// 오늘 접수된 환자 목록 (접수시각 순)
        /// </summary>
        private async Task<WaitingPatients> GetAcceptWaitList(string hosp_ID)
        {
            // Today's accepts are read from midnight to 23:59:59 for all patients.
            var accepts     = await GetAccepts(null, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1));
            var doctors     = await GetDoctors();
            var departments = await GetDepartment();

            int seq = 0;
            // Both joins are left joins: accepts whose doctor is not reservable stay in the list,
            // with the doctor name from the accept and an empty department code and null
            // department name. orderby runs before select, so ++seq numbers rows 1, 2, 3 … in
            // order of check-in time. Age comes from the birth date as yyyyMMdd.
            var waitingList = (from accept in accepts
                               join doctor in doctors on accept.DoctorId equals doctor.DR_CD into doctorGroup
                               from doctor in doctorGroup.DefaultIfEmpty()
                               join dept in departments on doctor?.DEPT_CD equals dept.Id.ToString() into deptGroup
                               from dept in deptGroup.DefaultIfEmpty()
                               orderby accept.AcceptDate
                               select new WaitingPati(
                                   ++seq,
                                   dept?.Id.ToString() ?? string.Empty,
                                   dept?.Name,
                                   accept.AcceptStatus?.ToString(),
                                   accept.DoctorName,
                                   accept.AcceptDate.ToString("HH:mm:ss"),
                                   accept.PatientId,
                                   accept.PatientName,
                                   string.Empty,
                                   accept.BirthDate?.ToString("yyyy-MM-dd"),
                                   DateTimeHelper.CalculateAge(accept.BirthDate?.ToString("yyyyMMdd")),
                                   accept.Remark)).ToList();

            // The clinic ID is echoed back so the caller can match the list to the hospital it
            // asked for.
            return new WaitingPatients
            {
                hospId = hosp_ID,
                WaitingPatiList = waitingList
            };
        }
    }
}
