/*
 * Posts kiosk-side updates to the server at CRMServer.IP: hospital information, the
 * waiting-patient list and the patient being called. Each method creates an ApiHp client with the
 * shared url and header dictionary, logs the request through APILog.EMRLog, awaits PostAsync on
 * its endpoint, logs the response and returns it. A null response becomes ApiResponse.Exception
 * with a fixed text, an InvalidOperationException becomes ApiResponse.Exception with its message,
 * and any other exception becomes ApiResponse.Error, so failures come back as ApiResponse values.
 */
using EMRAgent.Common;
using static EMRAgent.Common.Configs;
using EMRAgent.Controllers;
using EMRAgent.DataAccess.TorveVo.Models;
using EMRAgent.Helpers;
using EMRAgent.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EMRAgent.EasyDesk
{
    class Torvevo
    {
        /// <summary>
        /// Read once from CRMServer.IP at construction, falling back to "" when it is null; a later
        /// change to that setting does not reach an existing instance.
        /// </summary>
        readonly string url;
        /// <summary>
        /// Empty and never filled here; every ApiHp this instance creates receives this same
        /// dictionary.
        /// </summary>
        readonly IDictionary<string, string> headers;

        public Torvevo()
        {
            url = CRMServer.IP ?? "";
            headers = new Dictionary<string, string>();
        }

        /// <summary>
        /// 병원정보 업데이트
        /// </summary>
        /// <param name="body">Hospital</param>
        /// <returns>서버응답값</returns>
        public async Task<ApiResponse> UpdateHospital(Hospital body)
        {
            ApiResponse res = new ApiResponse();

            try
            {
                // The hospital is reshaped into the service's field names before sending. The
                // HospitalTorveVo constructor reads HOSP_TIME_INFO, so a hospital without it
                // throws here and ends up as an error response.
                HospitalTorveVo pHospital = new HospitalTorveVo(body);
                ApiHp api = new ApiHp(url, headers);
                // Logs the reshaped HospitalTorveVo, not the incoming Hospital, so the log shows
                // the body actually posted.
                await APILog.EMRLog(pHospital, nameof(UpdateHospital), true);
                res = await api.PostAsync<ApiResponse>("/easydesk/updateHospital", pHospital);
                await APILog.EMRLog(res, nameof(UpdateHospital), false);
                if (res == null)
                {
                    return ApiResponse.Exception("병원정보 업데이트실패", "알림", "");
                }
                return res;
            }
            catch (InvalidOperationException ioe)
            {
                return ApiResponse.Exception(ioe.Message, "알림", "");
            }
            catch (Exception e)
            {
                // Only UpdateHospital writes the full exception to Serilog before building the
                // Error response; the other two methods return it without logging.
                Serilog.Log.Error(e.ToString());
                return ApiResponse.Error("병원정보 업데이트오류", e);
            }
        }
        /// <summary>
        /// 대기목록 업데이트
        /// </summary>
        /// <param name="body">WaitingPatients</param>
        /// <returns>서버응답값</returns>
        public async Task<ApiResponse> UpdateWaiting(WaitingPatients body)
        {
            ApiResponse res = new ApiResponse();

            try
            {
                ApiHp api = new ApiHp(url, headers);
                // The request is logged before the post, so a post that fails still leaves the
                // request entry in the log.
                await APILog.EMRLog(body, nameof(UpdateWaiting), true);
                res = await api.PostAsync<ApiResponse>("/easydesk/updateWaitingPati", body);
                await APILog.EMRLog(res, nameof(UpdateWaiting), false);
                if (res == null)
                {
                    return ApiResponse.Exception("대기환자 목록 업데이트실패", "알림", "");
                }
                return res;
            }
            catch (InvalidOperationException ioe)
            {
                return ApiResponse.Exception(ioe.Message, "알림", "");
            }
            catch (Exception e)
            {
                return ApiResponse.Error("대기환자 목록 업데이트오류", e);
            }
        }
        /// <summary>
        /// 호출환자 전송
        /// </summary>
        /// <param name="body">CallPati</param>
        /// <returns>서버응답값</returns>
        public async Task<ApiResponse> UpdateCallPati(CallPati body)
        {
            ApiResponse res = new ApiResponse();

            try
            {
                ApiHp api = new ApiHp(url, headers);
                await APILog.EMRLog(body, nameof(UpdateCallPati), true);
                res = await api.PostAsync<ApiResponse>("/easydesk/updateCallPati", body);
                await APILog.EMRLog(res, nameof(UpdateCallPati), false);
                if (res == null)
                {
                    return ApiResponse.Exception("호출환자 정보 전송 실패", "알림", "");
                }
                return res;
            }
            catch (InvalidOperationException ioe)
            {
                return ApiResponse.Exception(ioe.Message, "알림", "");
            }
            catch (Exception e)
            {
                return ApiResponse.Error("호출환자 정보 전송 실패", e);
            }
        }
    }
}
