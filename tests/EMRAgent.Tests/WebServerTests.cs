/*
 * Checks the agent's own web server without an EMR fixture. It starts only when the CRM service
 * setting is used, fails to start while its port is held, and starts once the port is free. It
 * serves the echo routes and rejects a missing query parameter with 400. ApiResponse.Succ must
 * encrypt DATA. LoadIni writes just the service and the agent port, so each test starts from those
 * two keys.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Helpers;
using EMRAgent.Models;
using Newtonsoft.Json;
using Xunit;

namespace EMRAgent.Tests
{
    public class WebServerTests
    {
        private static void LoadIni(string crmService) =>
            TestIni.Load("Hosptal:CRMService=" + crmService, "EMRAgent:Port=" + AgentApi.Port);

        [Fact]
        public async Task EchoRoutesAnswerWhileTheServiceIsUsed()
        {
            // A CRM service is set, so the server is expected to be running inside the using
            // block.
            LoadIni("Torvevo");
            using (new AgentApi())
            {
                Assert.True(Program.wsEMR.IsRunning);
                // Echo returns a POST body, a message query value, or a URL-escaped path segment
                // as is.
                Assert.Equal("본문", await (await AgentApi.Send(HttpMethod.Post, "echo", "본문")).Content.ReadAsStringAsync());
                Assert.Equal("abc", await (await AgentApi.Send(HttpMethod.Get, "echo?message=abc")).Content.ReadAsStringAsync());
                Assert.Equal("연결성공", await (await AgentApi.Send(HttpMethod.Get, "echo/" + System.Uri.EscapeDataString("연결성공"))).Content.ReadAsStringAsync());
                // echo/test must return the posted JSON, so DATA arrives back unchanged.
                var echoed = JsonConvert.DeserializeObject<ApiResponse>(await (await AgentApi.Send(HttpMethod.Post, "echo/test", "{\"RESULT\":\"OK\",\"DATA\":\"x\"}")).Content.ReadAsStringAsync());
                Assert.Equal("x", echoed.DATA);

                // The server page's agent test goes through the agent's own echo.
                Assert.Equal("연결성공", await new EMRHp(Common.EMRProgram.None).Echo());
            }
        }

        [Fact]
        public async Task StartFailsWhileThePortIsTakenAndWorksOnceItIsFree()
        {
            LoadIni("Torvevo");
            // Holding the port on loopback before AgentApi opens makes the start fail.
            var holder = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, AgentApi.Port);
            holder.Start();
            using (new AgentApi())
            {
                Assert.False(Program.wsEMR.IsRunning);
                holder.Stop();
                // After the holder releases the port, a manual StartWebServer succeeds and serves
                // echo.
                Program.wsEMR.StartWebServer();
                Assert.True(Program.wsEMR.IsRunning);
                Assert.Equal("abc", await (await AgentApi.Send(HttpMethod.Get, "echo/abc")).Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public void ServerStaysStoppedWhenTheServiceIsNotUsed()
        {
            // With the service set to None, the server must not be running even inside AgentApi.
            LoadIni("None");
            using (new AgentApi())
            {
                Assert.False(Program.wsEMR.IsRunning);
            }
        }

        [Fact]
        public async Task MissingRequiredQueryParameterGives400()
        {
            LoadIni("Torvevo");
            using (new AgentApi())
            {
                // The DEPT_CD query parameter is left out, and the 400 reply's MESSAGE must name
                // it.
                var (status, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetDept");
                Assert.Equal(400, status);
                Assert.Equal("EXCEPTION", reply.RESULT);
                Assert.Contains("DEPT_CD", reply.MESSAGE);
            }
        }

        [Fact]
        public void SuccDataDecryptsBackToTheJson()
        {
            var data = new List<Department> { new Department { DEPT_CD = "1", DEPT_NM = "보존과" } };
            var reply = ApiResponse.Succ(data);
            Assert.Equal("OK", reply.RESULT);
            // DATA must not be the plain JSON, yet decrypting it must give back exactly that JSON.
            Assert.NotEqual(JsonConvert.SerializeObject(data), reply.DATA);
            Assert.Equal(JsonConvert.SerializeObject(data), EncryptionHp.Decrypt(reply.DATA));
        }
    }
}
