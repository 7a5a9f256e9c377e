/*
 * Writes Serilog debug and error entries for the HTTP controllers, labelled with the request
 * method and URL from the EmbedIO context. EMRLog does the same for calls that have no context and
 * labels the entry with a method name instead. A string payload is logged as it is, and any other
 * object is turned into indented JSON by Newtonsoft. If serialization fails, the failure text is
 * logged instead of an exception being thrown. Each writer runs its Log call inside Task.Run and
 * awaits it, so the caller still waits until that call returns.
 */
using System;
using EmbedIO;
using Newtonsoft.Json;
using Serilog;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace EMRAgent.Controllers
{
    public static class APILog
    {
        // 요청 받은 바디 내용을 요청 URL과 함께 출력하는 공통 요청로그
        public static async Task ReqLog(object requestBody, IHttpContext hCont)
        {
            // requestBody가 string인 경우 JSON 변환 없이 직접 출력
            string logMessage;
            // A string is logged directly because SerializeObject would wrap it in quotes and
            // escape it, so a raw JSON body would show up as one escaped string.
            if (requestBody is string bodyStr)
            {
                logMessage = bodyStr;
            }
            else
            {
                // JSON으로 변환
                try
                {
                    logMessage = JsonConvert.SerializeObject(requestBody, Formatting.Indented);
                }
                catch (Exception ex)
                {
                    // Catching here means that an object Newtonsoft refuses to serialize, such as
                    // one with a reference loop, still produces a log entry instead of failing the
                    // request.
                    logMessage = $"Error serializing response body: {ex.Message}";
                }
            }
            await Task.Run(() =>
            {
                Log.Debug($"\r\n[요    청]: {hCont.Request.HttpMethod} {hCont.Request.Url}\r\n[매개변수]: {logMessage}");
            });
        }
        public static async Task ReqLog(IDictionary<string, string> queryParameters, IHttpContext hCont)
        {
            // Pairs are joined as key=value with & and are not URL-encoded, so a message value of
            // "a b" is logged as message=a b. An empty dictionary gives an empty parameter line.
            var queryString = string.Join("&", queryParameters.Select(kvp => $"{kvp.Key}={kvp.Value}"));

            await Task.Run(() =>
            {
                Log.Debug($"\r\n[요    청]: {hCont.Request.HttpMethod} {hCont.Request.Url}\r\n[매개변수]: {queryString}");
            });
        }
        // POST요청 쿼리스트링이 존재하는 경우: URL의 쿼리스트링값만 출력하는 로그기록
        public static async Task ReqLog(IHttpContext hCont)
        {
            var queryParameters = hCont.Request.QueryString;
            // Only the URL query string is logged and the body is never read here.
            // NameValueCollection's indexer joins repeated keys with commas, so ?a=1&a=2 is logged
            // as a=1,2.
            var queryString = string.Join("&", queryParameters.AllKeys.Select(key => $"{key}={queryParameters[key]}"));

            await Task.Run(() =>
            {
                Log.Debug($"\r\n[요청]: {hCont.Request.HttpMethod} {hCont.Request.Url}\r\n[매개변수]: {queryString}");
            });
        }
        public static async Task ResLog(object responseBody, IHttpContext hCont)
        {
            // responseBody가 string인 경우 JSON 변환 없이 직접 출력
            string logMessage;
            if (responseBody is string bodyStr)
            {
                logMessage = bodyStr;
            }
            else
            {
                // JSON으로 변환
                try
                {
                    logMessage = JsonConvert.SerializeObject(responseBody, Formatting.Indented);
                }
                catch (Exception ex)
                {
                    logMessage = $"Error serializing response body: {ex.Message}";
                }
            }
            await Task.Run(() =>
            {
                Log.Debug($"\r\n[응    답]: {hCont.Request.HttpMethod} {hCont.Request.Url}\r\n[응답내용]: {logMessage}");
            });
        }
        public static async Task ErrorLog(Exception ex, IHttpContext hCont)
        {
            await Task.Run(() =>
            {
                // Only the outer exception's message and stack trace are written; inner exceptions
                // are not expanded.
                Log.Error($"\r\n[오    류]: {hCont.Request.HttpMethod} {hCont.Request.Url}\r\n[오류내용]: {ex.Message}\r\n[스택추적]: {ex.StackTrace}");
            });
        }

        public static async Task EMRLog(object message, string myMethod, bool isRequest=true)
        {
            // responseBody가 string인 경우 JSON 변환 없이 직접 출력
            string logMessage;
            if (message is string bodyStr)
            {
                logMessage = bodyStr;
            }
            else
            {
                // JSON으로 변환
                try
                {
                    logMessage = JsonConvert.SerializeObject(message, Formatting.Indented);
                }
                catch (Exception ex)
                {
                    logMessage = $"Error serializing response body: {ex.Message}";
                }
            }
            await Task.Run(() =>
            {
                Log.Debug($"\r\n[메서드]: {myMethod}\r\n[{(isRequest ? "요청" : "응답")}내용]: {logMessage}");
            });
        }
    }
}
