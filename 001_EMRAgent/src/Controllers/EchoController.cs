/*
 * Provides echo endpoints for checking that the agent answers. POST /echo returns the raw body,
 * GET /echo returns the "message" query value, and GET /echo/{message} returns the path segment.
 * Each reply is UTF-8 plain text, and the request and the response are both logged. POST
 * /echo/test passes the body through ApiResponse and returns the re-serialized JSON. On failure
 * every handler writes the error log and throws an EmbedIO 500 HttpException, which leaves the
 * error reply to the server's exception handling.
 */
namespace EMRAgent.Controllers
{
    using EMRAgent.DataAccess.DentWeb;
    using EMRAgent.Models;
    using EmbedIO;
    using EmbedIO.Routing;
    using EmbedIO.WebApi;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading.Tasks;

    public class EchoController : WebApiController
    {

        [Route(HttpVerbs.Post, "/echo")]
        public async Task PostEcho()
        {
            try
            {
                var requestBody = await HttpContext.GetRequestBodyAsStringAsync();
                // The body is read as a string first, so ReqLog takes its string path and logs the
                // text without JSON quoting.
                await APILog.ReqLog(requestBody, this.HttpContext);
                await this.HttpContext.SendStringAsync(requestBody, "text/plain", Encoding.UTF8);
                await APILog.ResLog(requestBody, this.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, this.HttpContext);
                throw HttpException.InternalServerError(ex.Message, ex);
            }
        }

        [Route(HttpVerbs.Get, "/echo")]
        public async Task GetEchoWithQuery([QueryField] IDictionary<string, string> queryParameters)
        {
            try
            {
                await APILog.ReqLog(queryParameters, this.HttpContext);
                // A missing "message" key gives an empty text/plain reply rather than an error.
                var message = queryParameters.ContainsKey("message") ? queryParameters["message"] : string.Empty;
                await this.HttpContext.SendStringAsync(message, "text/plain", Encoding.UTF8);
                await APILog.ResLog(message, this.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, this.HttpContext);
                throw HttpException.InternalServerError(ex.Message, ex);
            }
        }

        [Route(HttpVerbs.Get, "/echo/{message}")]
        public async Task GetEchoWithPath(string message)
        {
            try
            {
                await APILog.ReqLog(message, this.HttpContext);
                await this.HttpContext.SendStringAsync(message, "text/plain", Encoding.UTF8);
                await APILog.ResLog(message, this.HttpContext);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, this.HttpContext);
                throw HttpException.InternalServerError(ex.Message, ex);
            }
        }

        [Route(HttpVerbs.Post, "/echo/test")]
        public async Task PostEchoTest()
        {
            try
            {
                // JSON 요청을 파싱하여 객체를 가져옴
                string requestBody = await this.HttpContext.GetRequestBodyAsStringAsync();
                // Deserializing into ApiResponse drops any JSON members the type does not declare.
                // The reply therefore holds only ApiResponse's fields, with default values for any
                // the request left out.
                ApiResponse requestObject = JsonConvert.DeserializeObject<ApiResponse>(requestBody);

                // 요청 객체를 그대로 응답 객체로 사용
                var responseObject = requestObject?.DATA;

                // 응답 객체를 JSON으로 직렬화
                string responseJson = JsonConvert.SerializeObject(requestObject);

                // 응답 전송
                await this.HttpContext.SendStringAsync(responseJson, "application/json", Encoding.UTF8);
            }
            catch (Exception ex)
            {
                await APILog.ErrorLog(ex, this.HttpContext);
                // The exception message is wrapped in a JSON object with success false, so the
                // HttpException message itself is JSON text.
                throw HttpException.InternalServerError(JsonConvert.SerializeObject(new { success = false, description = "Error processing request", data = ex.Message}), ex);
            }
        }

    }
}
