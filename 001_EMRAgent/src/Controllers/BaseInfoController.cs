/*
 * Serves four GET endpoints that read hospital, department and doctor reference data. Each handler
 * runs the same sequence: log the request, check the required query key through
 * ControllerHp.IsValidParam, read its value with a case-insensitive key lookup, pass it to a new
 * EMRHp, then send and log the returned ApiResponse. A validation failure gets status 400 with an
 * ApiResponse.Exception payload. A thrown exception is logged through APILog.ErrorLog and answered
 * with status 500 and a fixed message.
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
    public class BaseInfoController : WebApiController
    {
        /// <summary>
        /// Only this handler checks the value's format beyond its presence: HOSP_ID must pass
        /// InputHelper.IsNumeric before EMRHp is queried.
        /// </summary>
        [Route(HttpVerbs.Get, "/BaseInfo/GetHospitalInfo")]
        public async Task GetHospital()
        {
            try
            {
                // The request is logged first, so requests later rejected with 400 still get a
                // request entry before their matching ResLog entry.
                await APILog.ReqLog(base.HttpContext);
                var requiredParams = new HashSet<string> { "HOSP_ID" };
                // A non-empty return from IsValidParam is treated as the error text and sent to
                // the client unchanged; an empty or null return lets the request continue.
                string paramError = ControllerHp.IsValidParam(base.HttpContext, requiredParams);

                ApiResponse resp; // 응답
                ApiResponse errorResponse;

                if (!string.IsNullOrEmpty(paramError))
                {
                    errorResponse = ApiResponse.Exception(paramError, "알림", "");
                    // The status code is set before SendDataAsync because the status line goes out
                    // with the response and cannot be changed once the body is sent.
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
                var qs = base.HttpContext.GetRequestQueryData();
                // The key is matched with OrdinalIgnoreCase, so ?hosp_id=123 and ?Hosp_Id=123 both
                // find the key, and the spelling actually found is then used to index the
                // collection.
                var hospIdKey = qs.AllKeys.FirstOrDefault(x => string.Equals(x, "HOSP_ID", StringComparison.OrdinalIgnoreCase));
                // A missing value becomes an empty string, so the checks below see "" rather than
                // null.
                var HOSP_ID = qs[hospIdKey] ?? "";
                // Example: HOSP_ID=12A fails IsNumeric and gets 400 with the invalid-code message,
                // while HOSP_ID=12345 goes on to EMRHp.GetHospitalAsync.
                if (!InputHelper.IsNumeric(HOSP_ID) || string.IsNullOrEmpty(HOSP_ID))
                {
                    errorResponse = ApiResponse.Exception("요양기관기호가 유효하지 않습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                // A fresh EMRHp is created for each request; none of these handlers share an
                // instance.
                EMRHp eMR = new EMRHp();
                resp = await eMR.GetHospitalAsync(HOSP_ID);
                // The EMRHp result is sent without setting a status code, so the response keeps
                // its default status whatever the payload contains.
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                // The catch path writes only through ErrorLog and does not call ResLog, so the 500
                // reply is not recorded in the response log.
                await APILog.ErrorLog(ex, base.HttpContext);
                var message = "병원 목록을 가져오는 중 오류가 발생했습니다.";
                // This ApiResponse.Error overload gets no exception object, so the client sees
                // only the fixed message.
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        /// <summary>
        /// DEPT_CD only has to be present; no format check is applied before it reaches
        /// EMRHp.GetDepartmentAsync.
        /// </summary>
        [Route(HttpVerbs.Get, "/BaseInfo/GetDept")]
        public async Task GetDepartmentAsync()
        {
            try
            {
                await APILog.ReqLog(base.HttpContext);
                var requiredParams = new HashSet<string> { "DEPT_CD" };
                string paramError = ControllerHp.IsValidParam(base.HttpContext, requiredParams);

                if (!string.IsNullOrEmpty(paramError))
                {
                    ApiResponse errorResponse = ApiResponse.Exception(paramError, "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
                var qs = base.HttpContext.GetRequestQueryData();
                var deptCdKey = qs.AllKeys.FirstOrDefault(x => string.Equals(x, "DEPT_CD", StringComparison.OrdinalIgnoreCase));
                var DEPT_CD = qs[deptCdKey] ?? "";

                EMRHp eMR = new EMRHp();
                ApiResponse resp = await eMR.GetDepartmentAsync(DEPT_CD);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                var message = "진료과 질의중 오류가 발생했습니다.";
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        /// <summary>
        /// DEPT_CD is read the same way as in GetDepartmentAsync, but the value goes to
        /// EMRHp.GetDoctorbyDeptAsync to list the doctors of that department.
        /// </summary>
        [Route(HttpVerbs.Get, "/BaseInfo/GetDoctorByDept")]
        public async Task GetDoctorbyDeptAsync([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(base.HttpContext);
                var requiredParams = new HashSet<string> { "DEPT_CD" };
                string paramError = ControllerHp.IsValidParam(base.HttpContext, requiredParams);

                if (!string.IsNullOrEmpty(paramError))
                {
                    ApiResponse errorResponse = ApiResponse.Exception(paramError, "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                var qs = base.HttpContext.GetRequestQueryData();
                var deptCdKey = qs.AllKeys.FirstOrDefault(x => string.Equals(x, "DEPT_CD", StringComparison.OrdinalIgnoreCase));
                var DEPT_CD = qs[deptCdKey] ?? "";
                EMRHp eMR = new EMRHp();
                ApiResponse resp = await eMR.GetDoctorbyDeptAsync(DEPT_CD);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                var message = "진료과별 의사정보를 가져오는 중 오류가 발생했습니다.";
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        /// <summary>
        /// The same flow is keyed on DR_CD, which is required only to be present and is handed to
        /// EMRHp.GetDoctorsAsync.
        /// </summary>
        [Route(HttpVerbs.Get, "/BaseInfo/GetDoctors")]
        public async Task GetDoctorsAsync([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(base.HttpContext);
                var requiredParams = new HashSet<string> { "DR_CD" };
                string paramError = ControllerHp.IsValidParam(base.HttpContext, requiredParams);

                if (!string.IsNullOrEmpty(paramError))
                {
                    ApiResponse errorResponse = ApiResponse.Exception(paramError, "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                var qs = base.HttpContext.GetRequestQueryData();
                var drCdKey = qs.AllKeys.FirstOrDefault(x => string.Equals(x, "DR_CD", StringComparison.OrdinalIgnoreCase));
                var DR_CD = qs[drCdKey] ?? "";
                EMRHp eMR = new EMRHp();
                ApiResponse resp = await eMR.GetDoctorsAsync(DR_CD);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                var message = "의사정보를 가져오는 중 오류가 발생했습니다.";
                var errorResponse = ApiResponse.Error(message, "", "알림", "");
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }
    }
}
