/*
 * Wraps a RestSharp client bound to one base URL for JSON calls. The constructor sets the timeouts
 * and adds any default headers to the client. GET and DELETE add query parameters, POST and PUT
 * add a JSON body, and all four pass through one retry routine. That routine returns the raw body
 * when T is string and otherwise deserializes it with Newtonsoft. Only timeouts (task
 * cancellations) are retried; any other failure goes straight to the caller.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EMRAgent.Helpers
{
    public class ApiHp
    {
        /// <summary>
        /// A single client per instance, shared by every call, so the constructor's default headers
        /// go out with every request made through this object.
        /// </summary>
        private readonly RestClient _client;

        public ApiHp(string baseUrl, IDictionary<string, string> defaultHeaders = null)
        {
            // 1️⃣ `RestClientOptions` 객체 설정
            var options = new RestClientOptions(baseUrl)
            {
                ThrowOnAnyError = true,  // 모든 오류 발생 시 예외 발생
                Timeout = TimeSpan.FromSeconds(30),  // 30초 타임아웃 설정
                MaxTimeout = 60000 // 최대 60초 대기
            };

            // 2️⃣ `RestSharp` 클라이언트 초기화
            _client = new RestClient(options);

            // 3️⃣ 기본 헤더 설정 (JWT 토큰 추가 가능)
            if (defaultHeaders != null)
            {
                foreach (var header in defaultHeaders)
                {
                    _client.AddDefaultHeader(header.Key, header.Value);
                }
            }
        }

        // 📌 GET 요청
        public async Task<T> GetAsync<T>(string resource, IDictionary<string, string> queryParams = null)
        {
            var request = new RestRequest(resource, Method.Get);
            if (queryParams != null)
            {
                foreach (var param in queryParams)
                {
                    request.AddQueryParameter(param.Key, param.Value);
                }
            }

            return await ExecuteRequestAsync<T>(request);
        }

        // 📌 POST 요청
        public async Task<T> PostAsync<T>(string resource, object body = null)
        {
            var request = new RestRequest(resource, Method.Post);
            // A null body sends the request with no content rather than a JSON null.
            if (body != null)
            {
                request.AddJsonBody(body);
            }

            return await ExecuteRequestAsync<T>(request);
        }

        // 📌 PUT 요청
        public async Task<T> PutAsync<T>(string resource, object body = null)
        {
            var request = new RestRequest(resource, Method.Put);
            if (body != null)
            {
                request.AddJsonBody(body);
            }

            return await ExecuteRequestAsync<T>(request);
        }

        // 📌 DELETE 요청
        public async Task<T> DeleteAsync<T>(string resource, IDictionary<string, string> queryParams = null)
        {
            var request = new RestRequest(resource, Method.Delete);
            if (queryParams != null)
            {
                foreach (var param in queryParams)
                {
                    request.AddQueryParameter(param.Key, param.Value);
                }
            }

            return await ExecuteRequestAsync<T>(request);
        }

        // 📌 요청 실행 및 예외 처리
        private async Task<T> ExecuteRequestAsync<T>(RestRequest request)
        {
            // Fixes the attempt count at 3: repeated timeouts give three tries with two 2-second
            // pauses, then an exception.
            return await ExecuteRequestWithRetryAsync<T>(request, 3);
        }

        /// <summary>
        /// API 요청을 실행하고 오류 발생 시 재시도하는 메서드
        /// </summary>
        /// <typeparam name="T">반환 데이터 타입</typeparam>
        /// <param name="request">RestRequest 객체</param>
        /// <param name="maxRetries">최대 재시도 횟수</param>
        /// <returns>Deserialized T 객체</returns>
        private async Task<T> ExecuteRequestWithRetryAsync<T>(RestRequest request, int maxRetries = 3)
        {
            int retryCount = 0;

            // retryCount counts timeouts so far; the loop ends only by returning or throwing.
            while (retryCount < maxRetries)
            {
                try
                {
                    var response = await _client.ExecuteAsync(request);

                    if (response.IsSuccessful)
                    {
                        // The string case skips JSON so callers can get the raw body; any other T
                        // goes through JsonConvert.
                        return typeof(T) == typeof(string)
                            ? (T)(object)response.Content
                            : JsonConvert.DeserializeObject<T>(response.Content);
                    }
                    else
                    {
                        // A non-success status becomes a plain Exception, which the
                        // TaskCanceledException handler below does not catch, so it reaches the
                        // caller with no retry.
                        throw new Exception($"Error: {response.StatusCode} - {response.ErrorMessage}. Response: {response.Content}");
                    }
                }
                catch (TaskCanceledException ex)
                {
                    retryCount++;
                    Console.WriteLine($"[Retry {retryCount}] 요청 타임아웃: {ex.Message}");

                    // With maxRetries 3, the third timeout leaves retryCount at 3, so this throws
                    // instead of waiting again.
                    if (retryCount >= maxRetries)
                    {
                        throw new Exception("최대 재시도 초과.");
                    }

                    await Task.Delay(2000); // 2초 대기 후 재시도
                }
            }
            // Reached only when maxRetries is 0 or less, since then the loop body never runs.
            throw new Exception("예상치 못한 오류 발생");
        }

    }
}
