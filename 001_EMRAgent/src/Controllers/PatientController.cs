/*
 * Handles three POST endpoints for patient lookup and registration, all in the same order: log the
 * request, deserialize the JSON body, and reject a null body or empty required field with 400. The
 * encrypted fields are then decrypted in place through EncryptionHp, and the body goes to a new
 * EMRHp, whose ApiResponse is sent and logged. Required-field checks in all three handlers run
 * before decryption, so they test the encrypted text. AddNewPatientFromToss differs from
 * AddNewPatient only by also requiring and decrypting HOSP_CRN. Exceptions are logged through
 * APILog.ErrorLog and answered with 500, with the exception passed into ApiResponse.Error.
 */
using System;
using System.Threading.Tasks;
using EmbedIO;
using EmbedIO.WebApi;
using EmbedIO.Routing;
using EMRAgent.Models;
using EMRAgent.Helpers;

namespace EMRAgent.Controllers
{
    public class PatientController : WebApiController
    {
    
        [Route(HttpVerbs.Post, "/Patient/GetPatient")]
        public async Task GetPatient()
        {
            try
            {

                // The request is logged from the context before the body is read, so a body that
                // fails to parse has already been logged when the catch block runs.
                await APILog.ReqLog(base.HttpContext);

                // The JSON body is deserialized into ReqPatient; a null result is the only check
                // on the body as a whole.
                var body = await base.HttpContext.GetRequestDataAsync<ReqPatient>();
                
                if (body == null)
                {                 
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

              
                if (string.IsNullOrEmpty(body.PAT_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("환자 식별자가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                // ID_GB defaults to "HP" when absent or empty; it is never passed through Decrypt,
                // so the default is set directly on the plain value.
                if (string.IsNullOrEmpty(body.ID_GB))
                {
                    body.ID_GB = "HP";
                }
                // Only PAT_ID is decrypted, so ID_GB and every other ReqPatient field reach
                // EMRHp.GetPatient exactly as sent.
                body.PAT_ID = EncryptionHp.Decrypt(body.PAT_ID);


                EMRHp eMR = new EMRHp();
                ApiResponse resp = await eMR.GetPatient(body);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch(Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                var errorResponse = ApiResponse.Error("환자정보를 가져오는 중 오류가 발생했습니다.", ex);
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        /// <summary>
        /// PAT_NM, JUMIN_NO and PAT_HP must be non-empty. They are checked in that order, so the
        /// first missing one decides the 400 message; a body lacking both name and phone reports
        /// only the name.
        /// </summary>
        [Route(HttpVerbs.Post, "/Patient/AddNewPatient")]
        public async Task AddNewPatient()
        {
            try
            {
                await APILog.ReqLog(base.HttpContext);

                var body = await base.HttpContext.GetRequestDataAsync<ReqNewPatient>();
               
                if (body == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
           
                if (string.IsNullOrEmpty(body.PAT_NM))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("환자명이 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
            
                if (string.IsNullOrEmpty(body.JUMIN_NO))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("주민등록번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
               
                if (string.IsNullOrEmpty(body.PAT_HP))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("휴대폰번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
               
                // Six fields are decrypted in place. SMSRECV_YN, ADDRESS1 and ADDRESS2 are not
                // checked beforehand, so their values, empty or null included, go to Decrypt as
                // received.
                body.PAT_NM = EncryptionHp.Decrypt(body.PAT_NM);
                body.JUMIN_NO = EncryptionHp.Decrypt(body.JUMIN_NO);
                body.PAT_HP = EncryptionHp.Decrypt(body.PAT_HP);
                body.SMSRECV_YN = EncryptionHp.Decrypt(body.SMSRECV_YN);
                body.ADDRESS1 = EncryptionHp.Decrypt(body.ADDRESS1);
                body.ADDRESS2 = EncryptionHp.Decrypt(body.ADDRESS2);

                EMRHp eMR = new EMRHp();
                // EMRHp.AddNewPatient receives the body with all six fields already in plain form.
                ApiResponse resp = await eMR.AddNewPatient(body);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                // Both registration endpoints reuse the same catch message as GetPatient, so the
                // client text does not tell a lookup failure from a registration failure.
                var errorResponse = ApiResponse.Error("환자정보를 가져오는 중 오류가 발생했습니다.", ex);
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        /// <summary>
        /// Runs the same checks as AddNewPatient and adds a required HOSP_CRN, which is tested
        /// last.
        /// </summary>
        [Route(HttpVerbs.Post, "/Patient/AddNewPatientFromToss")]
        public async Task AddNewPatientFromToss()
        {
            try
            {
                await APILog.ReqLog(base.HttpContext);

                var body = await base.HttpContext.GetRequestDataAsync<ReqNewPatient>();

                if (body == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(body.PAT_NM))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("환자명이 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(body.JUMIN_NO))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("주민등록번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(body.PAT_HP))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("휴대폰번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                if (string.IsNullOrEmpty(body.HOSP_CRN))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("사업자번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }
                // Here HOSP_CRN is decrypted along with the patient fields, whereas
                // AddRetreatmentFromToss forwards it unchanged.
                body.HOSP_CRN = EncryptionHp.Decrypt(body.HOSP_CRN);
                body.PAT_NM = EncryptionHp.Decrypt(body.PAT_NM);     
                body.JUMIN_NO = EncryptionHp.Decrypt(body.JUMIN_NO);
                body.PAT_HP = EncryptionHp.Decrypt(body.PAT_HP);
                body.SMSRECV_YN = EncryptionHp.Decrypt(body.SMSRECV_YN);
                body.ADDRESS1 = EncryptionHp.Decrypt(body.ADDRESS1);
                body.ADDRESS2 = EncryptionHp.Decrypt(body.ADDRESS2);

                EMRHp eMR = new EMRHp();
                // The FromToss variant in EMRHp receives the fully decrypted body, HOSP_CRN
                // included.
                ApiResponse resp = await eMR.AddNewPatientFromToss(body);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                var errorResponse = ApiResponse.Error("환자정보를 가져오는 중 오류가 발생했습니다.", ex);
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }
    }
}
