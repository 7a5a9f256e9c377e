/*
 * Sends echo requests to an HTTP API whose host comes from configuration, creating a new ApiHp
 * helper per call with the stored base URL and headers and returning the string response.
 */
using EMRAgent.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EMRAgent.PelraLio
{
    class EMRAgent
    {
        private readonly string url;
        private readonly IDictionary<string, string> headers;

        public EMRAgent()
        {
            url = "http://" + global::EMRAgent.Common.Configs.EMRAgent.ToString() + "/api";
        }

        public async Task<string> Echo()
        {
            var api = new ApiHp(url, headers);
            return await api.GetAsync<string>("echo/연결성공", null);
        }

        public async Task<string> PostEchoTest(object body = null)
        {
            var api = new ApiHp(url, headers);
            return await api.PostAsync<string>("echo/test", body);
        }

    }
}
