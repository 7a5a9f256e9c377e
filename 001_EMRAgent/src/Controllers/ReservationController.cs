/*
 * Serves the reservation HTTP endpoints of the agent: a department lookup, a doctor's available
 * days and times, a reservation query, and adding, changing and cancelling a reservation. Every
 * handler follows the same sequence. It logs the request, then checks the inputs one at a time and
 * stops at the first failure with a 400 reply. Otherwise it creates a new EMRHp, awaits the
 * matching call and sends back the ApiResponse that call returns. Any exception is logged and
 * answered with a 500 reply carrying a fixed Korean message. Handlers share no state, because each
 * request builds its own EMRHp and works only on its own HttpContext.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using EMRAgent.Helpers;
using EMRAgent.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EMRAgent.Controllers
{
    /// <summary>
    /// EmbedIO creates the controller and dispatches requests to it by the Route attributes. Every
    /// handler writes its reply directly to HttpContext and returns a bare Task, so the framework
    /// never serializes a return value.
    /// </summary>
    public class ReservationController : WebApiController
    {
        /// <summary>
        /// The only GET route. It reads DEPT_CD from the query string, while every POST route below
        /// reads a JSON body into a model.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Get, "/Reservation/GetDept")]
        public async Task GetDepartmentAsync()
        {
            try
            {
                // The request is logged before any validation, so requests that are later rejected
                // with 400 still leave a request entry.
                await APILog.ReqLog(HttpContext);


                // Lists the query keys this route cannot do without. It is handed to
                // ControllerHp.IsValidParam, which reports any problem as a message string.
                HashSet<string> requiredParams = new HashSet<string>() { "DEPT_CD" };


                string valid = ControllerHp.IsValidParam(HttpContext, requiredParams);
                // A null or empty string from IsValidParam means the check passed. Any other text
                // is used word for word as the message of the 400 reply.
                if (!string.IsNullOrEmpty(valid))
                {
                    ApiResponse errorResponse = ApiResponse.Exception(valid, "알림", "");

                    // The status code is set before SendDataAsync because it goes out with the
                    // response headers. Setting it after the body has been sent would leave the
                    // default status in place.
                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    // The rejected reply is logged after it has been sent and before the handler
                    // returns. The success path below ends with the same pair of steps.
                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                //매개변수 가져오기
                var queryParameters = HttpContext.GetRequestQueryData();

                // Finds the real key spelling without regard to case, so a query such as
                // dept_cd=10 or Dept_Cd=10 resolves to the key the client actually used. That key
                // is then used to index the collection.
                var pKeyName = queryParameters.AllKeys.FirstOrDefault(x => string.Equals(x, "DEPT_CD", StringComparison.OrdinalIgnoreCase));

                // A key with no value, or no value found for the key, becomes an empty string
                // rather than null. EMRHp therefore always receives a non-null department code.
                string DEPT_CD = queryParameters[pKeyName] ?? "";


                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // No status code is set on the success path, so the response keeps its default
                // status. Whatever ApiResponse EMRHp returns, including a result it flags as
                // unsuccessful, is sent back unchanged.
                ApiResponse response = await service.GetDepartmentAsync(DEPT_CD);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                // The response log is written only after the send has completed. If sending
                // throws, the catch block records the exception instead.
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약 진료과 질의중 오류가 발생했습니다.
                string message = "예약 진료과 질의중 오류가 발생했습니다.";
                // The exception is logged with the request context before the client gets its
                // reply. The catch path writes no ResLog entry for the 500 reply it sends.
                await APILog.ErrorLog(ex, HttpContext);


                // ApiResponse.Error is used for unexpected failures and ApiResponse.Exception for
                // rejected input. The client receives only the fixed message and never the
                // exception text.
                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                // Signals a server-side failure with 500, unlike the 400 that the validation
                // branches use for bad input.
                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Validates a ReqDoctorSchedule body and asks EMRHp.GetDoctorSchedule for a doctor's
        /// schedule within one month. The checks run in a fixed order: body, DEPT_CD, DR_CD, YEAR,
        /// MONTH.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/GetDaysByDoct")]
        public async Task GetDaysByDoctAsync([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                // Reads the request body into a ReqDoctorSchedule. A null result, for example from
                // an empty body, is rejected with 400 before any field is read.
                Models.ReqDoctorSchedule reqModel = await HttpContext.GetRequestDataAsync<Models.ReqDoctorSchedule>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // IsNullOrEmpty treats a missing field and an empty string the same way, so both
                // get the same "not entered" message.
                if (string.IsNullOrEmpty(reqModel.DEPT_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DEPT_CD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // The department is checked before the doctor, so a body missing both reports only
                // DEPT_CD, because the first failure returns.
                if (string.IsNullOrEmpty(reqModel.DR_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DR_CD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // YEAR is checked only for being numeric, with no range, unlike MONTH and DAY
                // below.
                if (!InputHelper.IsNumeric(reqModel.YEAR))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 YEAR가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                int iMonth = 0;
                // The overload with bounds restricts MONTH to the range 1 to 12, so "13" or "0" is
                // rejected. The parsed value is written to iMonth, but the model passed on below
                // still carries the original string.
                if (!InputHelper.IsNumeric(reqModel.MONTH, out iMonth, 1, 12))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 MONTH가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // The whole model goes to the service. Only the fields checked above have been
                // validated; any other field is forwarded as received.
                ApiResponse response = await service.GetDoctorSchedule(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //의사별 진료가능일자 조회 중 오류가 발생했습니다.
                string message = "의사별 진료가능일자 조회 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Makes the same checks as the day lookup plus a DAY check, then asks
        /// EMRHp.GetDoctorTimeSchedule for a single date's schedule.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/GetTimesByDoct")]
        public async Task GetTimesByDoctAsync([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                Models.ReqDoctorSchedule reqModel = await HttpContext.GetRequestDataAsync<Models.ReqDoctorSchedule>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.DEPT_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DEPT_CD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.DR_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DR_CD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (!InputHelper.IsNumeric(reqModel.YEAR))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 YEAR가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                int iMonth = 0;
                // Receives the parsed day from the bounded IsNumeric call below. The model
                // forwarded to the service still holds the original string.
                int iDay = 0;
                if (!InputHelper.IsNumeric(reqModel.MONTH, out iMonth, 1, 12))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 MONTH가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // DAY is bounded to 1 to 31 on its own. The check does not consult YEAR or MONTH,
                // so for example MONTH 2 with DAY 31 passes here and is left to the service.
                if (!InputHelper.IsNumeric(reqModel.DAY, out iDay, 1, 31))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DAY가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // This handler reaches this point only after all six checks have passed.
                ApiResponse response = await service.GetDoctorTimeSchedule(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약 진료가능시간을 조회 중 오류가 발생했습니다.
                string message = "예약 진료가능시간을 조회 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Checks a ReqReservation body for END_DT and then calls EMRHp.GetReservation. END_DT is
        /// the only field this handler validates.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/GetReservation")]
        public async Task GetReservationAsync([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                Models.ReqReservation reqModel = await HttpContext.GetRequestDataAsync<Models.ReqReservation>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // The presence check comes before the date check. This lets an absent value get
                // its own "not entered" message rather than the "invalid" one.
                if (string.IsNullOrEmpty(reqModel.END_DT))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 END_DT가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // DateTimeHelper.IsDate decides which date strings are accepted. A non-empty value
                // it rejects gets the "invalid" message with status 400.
                if (!DateTimeHelper.IsDate(reqModel.END_DT))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 END_DT가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // Any other ReqReservation fields reach GetReservation without checks in this
                // handler.
                ApiResponse response = await service.GetReservation(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약정보조회 중 오류가 발생했습니다.
                string message = "예약정보조회 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Validates a ReqAddReservation body and creates a reservation through
        /// EMRHp.AddReservation. It requires PAT_ID, REG_YMD, REG_TIME and DR_CD, checked in that
        /// order.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/AddReservation")]
        public async Task AddReservation([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                Models.ReqAddReservation reqModel = await HttpContext.GetRequestDataAsync<Models.ReqAddReservation>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.PAT_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                // GetNum converts the patient id. A result of 0 counts as invalid, so the id must
                // convert to something other than 0 to pass.
                var iPAT_ID = InputHelper.GetNum(reqModel.PAT_ID, 1);
                // The converted number is used only for this test. The model keeps PAT_ID as the
                // original string.
                if (iPAT_ID == 0)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // REG_YMD goes through the same two steps as END_DT above: a presence check, then
                // DateTimeHelper.IsDate.
                if (!DateTimeHelper.IsDate(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // Rejects an absent or empty REG_TIME before the format check, so each case gets
                // its own message.
                if (string.IsNullOrEmpty(reqModel.REG_TIME))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_TIME이 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                DateTime dt;
                // Requires an exact hours:minutes match using the current culture and no extra
                // whitespace. For example "09:30" passes, while "25:00" and " 09:30" fail. The
                // parsed dt is discarded, and the service receives the string unchanged.
                if(!DateTime.TryParseExact(reqModel.REG_TIME, "HH:mm", null, System.Globalization.DateTimeStyles.None, out dt))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_TIME이 HH:mm 형식이 아닙니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                
                // DR_CD is checked last, so its message appears only when every earlier field is
                // acceptable.
                if (string.IsNullOrEmpty(reqModel.DR_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DR_CD이 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // Reached only with a non-null model whose PAT_ID, REG_YMD, REG_TIME and DR_CD
                // have all passed. The service reply is sent back unchanged.
                ApiResponse response = await service.AddReservation(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약등록 중 오류가 발생했습니다.
                string message = "예약등록 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Uses the same ReqAddReservation model and checks as AddReservation, plus a RSV_ID that
        /// must be present and convert to a non-zero number. It then calls EMRHp.UpdateReservation.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/UpdateReservation")]
        public async Task UpdateReservation([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                Models.ReqAddReservation reqModel = await HttpContext.GetRequestDataAsync<Models.ReqAddReservation>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.PAT_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                var iPAT_ID = InputHelper.GetNum(reqModel.PAT_ID, 1);
                if (iPAT_ID == 0)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // RSV_ID is checked right after PAT_ID and before the date and time fields. A body
                // missing both RSV_ID and REG_YMD therefore reports RSV_ID.
                if (string.IsNullOrEmpty(reqModel.RSV_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 RSV_ID가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                // The same zero test as for PAT_ID. A reservation id that GetNum turns into 0 is
                // rejected with 400.
                var iRSV_ID = InputHelper.GetNum(reqModel.RSV_ID, 1);
                if (iRSV_ID == 0)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 RSV_ID가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (!DateTimeHelper.IsDate(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.REG_TIME))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_TIME이 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                DateTime dt;
                // The same HH:mm rule as in AddReservation. The model keeps REG_TIME as the
                // original string.
                if (!DateTime.TryParseExact(reqModel.REG_TIME, "HH:mm", null, System.Globalization.DateTimeStyles.None, out dt))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_TIME이 HH:mm 형식이 아닙니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.DR_CD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 DR_CD이 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // The full model goes to UpdateReservation once PAT_ID, RSV_ID, REG_YMD, REG_TIME
                // and DR_CD have passed.
                ApiResponse response = await service.UpdateReservation(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약변경 중 오류가 발생했습니다.
                string message = "예약변경 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


        /// <summary>
        /// Takes a ReqAddReservation body but checks only PAT_ID, RSV_ID and REG_YMD before calling
        /// EMRHp.DeleteReservation. REG_TIME and DR_CD are not examined here.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/Reservation/DeleteReservation")]
        public async Task DeleteReservation([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(HttpContext);

                Models.ReqAddReservation reqModel = await HttpContext.GetRequestDataAsync<Models.ReqAddReservation>();
                if (reqModel == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.PAT_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                var iPAT_ID = InputHelper.GetNum(reqModel.PAT_ID, 1);
                if (iPAT_ID == 0)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 PAT_ID가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.RSV_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 RSV_ID가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }
                var iRSV_ID = InputHelper.GetNum(reqModel.RSV_ID, 1);
                if (iRSV_ID == 0)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 RSV_ID가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 입력되지 않았습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                // REG_YMD is the final check in this handler. A value that IsDate accepts leads
                // straight to the service call.
                if (!DateTimeHelper.IsDate(reqModel.REG_YMD))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("필수입력 매개변수 REG_YMD가 유효하지 않습니다.", "알림", "");

                    HttpContext.Response.StatusCode = 400;
                    await HttpContext.SendDataAsync(errorResponse);

                    await APILog.ResLog(errorResponse, HttpContext);
                    return;
                }

                //비지니스 로직 st-------------
                EMRHp service = new EMRHp();
                // The catch block below reports any failure in this call as an error while
                // cancelling a reservation.
                ApiResponse response = await service.DeleteReservation(reqModel);
                //비지니스 로직 end-------------

                await HttpContext.SendDataAsync(response);
                await APILog.ResLog(response, HttpContext);

            }
            catch (Exception ex)
            {
                //예약취소 중 오류가 발생했습니다.
                string message = "예약취소 중 오류가 발생했습니다.";
                await APILog.ErrorLog(ex, HttpContext);


                ApiResponse errorResponse = ApiResponse.Error(message, "", "알림", "");

                // As in the other handlers, the 500 reply carries only the fixed message. The
                // exception details go to ErrorLog alone.
                HttpContext.Response.StatusCode = 500;
                await HttpContext.SendDataAsync(errorResponse);
            }
        }


    }
}
