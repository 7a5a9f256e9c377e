/*
 * Exposes two POST endpoints that validate a bound request, pass it to a new EMRHp instance and
 * send back the ApiResponse that EMRHp builds. Each handler first logs the query string and then
 * binds the body with GetRequestDataAsync. When a check fails, the handler sets status 400, sends
 * an ApiResponse.Exception message, logs it and returns early, so later checks and the EMRHp call
 * are skipped. Any thrown exception, including one from binding or from EMRHp, is written to the
 * error log with its stack trace. The client then gets status 500 and an ApiResponse.Error body,
 * and that body is not passed to the response log.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using System.Threading.Tasks;
using EMRAgent.Models;     // 요청 및 응답 모델 사용
using EMRAgent.Helpers;    // EMRHp 클래스 사용
using System;
using System.Collections.Generic;

namespace EMRAgent.Controllers
{
    public class CommonController : WebApiController
    {

        [Route(HttpVerbs.Post, "/Common/GetListOfVisitDate")]
        public async Task GetListOfVisitDate()
        {
            try
            {
                await APILog.ReqLog(HttpContext);
                // GetRequestDataAsync deserializes the body into ReqListOfVisitDate. A null result
                // is answered as an invalid request before any field is read.
                var requestBody = await HttpContext.GetRequestDataAsync<ReqListOfVisitDate>();

                if (requestBody == null)
                {
                    var errorResponseObj = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.");
                    // The status code is set before SendDataAsync because the response headers go
                    // out together with the body.
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(requestBody.SVC_CD))
                {
                    ApiResponse errorResponseObj = ApiResponse.Exception("필수입력 매개변수 SVC_CD가 입력되지 않았습니다.");
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                // SVC_CD must match one of these four codes exactly. Null and empty values were
                // already rejected above, so a value such as "005" or "1" fails here.
                var allowedValues = new HashSet<string> { "001", "002", "003", "004" };
                if (!allowedValues.Contains(requestBody.SVC_CD))
                {
                    ApiResponse errorResponseObj = ApiResponse.Exception("SVC_CD가 유효하지 않습니다.");
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                // The order check runs only when both dates pass IsDate. If either date is missing
                // or unparsable, the request goes on to EMRHp without this check. A start one day
                // after the end gets a 400, while equal start and end dates pass.
                if (DateTimeHelper.IsDate(requestBody.DATE_S) && DateTimeHelper.IsDate(requestBody.DATE_E) && DateTimeHelper.GetDate(requestBody.DATE_S) > DateTimeHelper.GetDate(requestBody.DATE_E))
                {
                    ApiResponse errorResponseObj = ApiResponse.Exception("검색 시작 일자가 잘못 입력되었습니다.");
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                var emrhp = new EMRHp();
                ApiResponse responseObj = await emrhp.GetListOfVisitDate(requestBody);

                // The reply is sent before the response log is written, so the client does not
                // wait for logging.
                await HttpContext.SendDataAsync(responseObj);
                await APILog.ResLog(responseObj, HttpContext);
            }
            catch (Exception ex)
            {
                // The exception goes to the error log only; the caller gets the message alone.
                await APILog.ErrorLog(ex, HttpContext);
                var message = "진료과별 의사정보를 가져오는 중 오류가 발생했습니다.";
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                HttpContext.Response.StatusCode = 500; // Internal Server Error
                await HttpContext.SendDataAsync(errorResponse);
            }
        }

        // (실시간 대기환자 조회를 위한 병원코드별 병원명 목록 조회 API)
        // (실시간 대기환자 조회). xml말고 json으로 반환하니, 운영측에서 참고요망
        [Route(HttpVerbs.Post, "/Common/GetWaitingPati")]
        public async Task GetWaitingPati()
        {
            try
            {
                await APILog.ReqLog(HttpContext);
                var requestBody = await HttpContext.GetRequestDataAsync<ReqWaitingPati>();

                if (requestBody == null)
                {
                    var errorResponseObj = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.");
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                // HOSP_ID is the only field checked before the EMRHp call, and an empty string is
                // rejected the same way as null.
                if (string.IsNullOrEmpty(requestBody.HOSP_ID))
                {
                    ApiResponse errorResponseObj = ApiResponse.Exception("필수입력 매개변수 HOSP_ID가 입력되지 않았습니다.");
                    HttpContext.Response.StatusCode = 400; // Bad Request
                    await HttpContext.SendDataAsync(errorResponseObj);
                    await APILog.ResLog(errorResponseObj, HttpContext);
                    return;
                }

                var emrhp = new EMRHp();
                ApiResponse responseObj = await emrhp.GetWaitingPati(requestBody);

                await HttpContext.SendDataAsync(responseObj);
                await APILog.ResLog(responseObj, HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, HttpContext);
                var message = "병원 목록을 가져오는 중 오류가 발생했습니다.";
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                HttpContext.Response.StatusCode = 500; // Internal Server Error
                await HttpContext.SendDataAsync(errorResponse);
            }
        }

    }
}
