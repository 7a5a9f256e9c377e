/*
 * Handles two POST endpoints that register a returning patient's visit; the second also requires
 * HOSP_CRN. Each handler deserializes a ReqPatient body, logs it, and rejects a null body or empty
 * required field with 400. It then decrypts PAT_ID in place through EncryptionHp and passes the
 * body to a new EMRHp, whose ApiResponse is sent and logged. Exceptions are logged through
 * ErrorLog and answered with 500.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using EMRAgent.Helpers;
using EMRAgent.Models;
using System;
using System.Threading.Tasks;

namespace EMRAgent.Controllers
{
    public class OPDController : WebApiController
    {
        [Route(HttpVerbs.Post, "/Patient/AddRetreatment")]
        public async Task AddRetreatment()
        {
            try
            {
                var body = await base.HttpContext.GetRequestDataAsync<ReqPatient>();
                // The request is logged after parsing, together with the parsed body; if parsing
                // throws, control goes to the catch block with no request log entry.
                await APILog.ReqLog(body, base.HttpContext);

                if (body == null)
                {
                    ApiResponse errorResponse = ApiResponse.Exception("요청 매개변수가 유효하지 않습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }


                // This emptiness check runs on the encrypted value before decryption, so it only
                // proves that some ciphertext was sent, not what it decrypts to.
                if (string.IsNullOrEmpty(body.PAT_ID))
                {
                    ApiResponse errorResponse = ApiResponse.Exception("환자 식별자가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                // PAT_ID is overwritten with its decrypted value on the same body object, so EMRHp
                // receives the plain identifier.
                body.PAT_ID = EncryptionHp.Decrypt(body.PAT_ID);


                EMRHp eMR = new EMRHp();
                ApiResponse resp = await eMR.AddRetreatment(body);
                await base.HttpContext.SendDataAsync(resp);
                await APILog.ResLog(resp, base.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, base.HttpContext);
                // This Error overload gets the exception itself as well as the message.
                var errorResponse = ApiResponse.Error("환자정보를 가져오는 중 오류가 발생했습니다.", ex);
                base.HttpContext.Response.StatusCode = 500;
                await base.HttpContext.SendDataAsync(errorResponse);
            }
        }

        [Route(HttpVerbs.Post, "/Patient/AddRetreatmentFromToss")]
        public async Task AddRetreatmentFromToss()
        {
            try
            {
                var body = await base.HttpContext.GetRequestDataAsync<ReqPatient>();
                await APILog.ReqLog(body, base.HttpContext);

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

                // HOSP_CRN is required only on this route, and it is forwarded as sent; PAT_ID is
                // the only field decrypted below.
                if (string.IsNullOrEmpty(body.HOSP_CRN))//토스 사업자번호
                {
                    ApiResponse errorResponse = ApiResponse.Exception("사업자번호가 입력되지 않았습니다.", "알림", "");
                    base.HttpContext.Response.StatusCode = 400;
                    await base.HttpContext.SendDataAsync(errorResponse);
                    await APILog.ResLog(errorResponse, base.HttpContext);
                    return;
                }

                body.PAT_ID = EncryptionHp.Decrypt(body.PAT_ID);

                EMRHp eMR = new EMRHp();
                // The whole body, including the unchanged HOSP_CRN, goes to the FromToss variant
                // in EMRHp.
                ApiResponse resp = await eMR.AddRetreatmentFromToss(body);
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
