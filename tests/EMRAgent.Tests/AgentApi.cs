using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EMRAgent.Helpers;
using EMRAgent.Models;
using Newtonsoft.Json;

namespace EMRAgent.Tests
{
    /// <summary>
    /// The agent's web server as MainForm starts it (WebServiceHp on the ini's port), and a client
    /// for its /api routes.
    /// </summary>
    public sealed class AgentApi : IDisposable
    {
        public const int Port = 65111;
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public AgentApi()
        {
            Program.wsEMR = new WebServiceHp();
            Program.wsEMR.StartWebServer();
        }

        public static string Url(string path) => $"http://127.0.0.1:{Port}/api/{path}";

        public static async Task<HttpResponseMessage> Send(HttpMethod method, string path, string body = null)
        {
            var request = new HttpRequestMessage(method, Url(path));
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            return await Client.SendAsync(request);
        }

        /// <summary>
        /// Sends the call and reads the ApiResponse reply, with its HTTP status.
        /// </summary>
        public static async Task<(int Status, ApiResponse Reply)> Call(HttpMethod method, string path, object body = null)
        {
            var response = await Send(method, path, body == null ? null : JsonConvert.SerializeObject(body));
            return ((int)response.StatusCode, JsonConvert.DeserializeObject<ApiResponse>(await response.Content.ReadAsStringAsync()));
        }

        /// <summary>
        /// DATA of an OK reply, decrypted.
        /// </summary>
        public static T Data<T>(ApiResponse reply) => JsonConvert.DeserializeObject<T>(EncryptionHp.Decrypt(reply.DATA));

        public void Dispose()
        {
            Program.wsEMR.StopWebServer();
        }
    }
}
