/*
 * Checks Common/GetListOfVisitDate and Common/GetWaitingPati against the visits and check-ins
 * described below. Service codes 001 and 004 return a patient's past visits within a date range.
 * Codes 002 and 003 return today's check-ins, whose count differs by program. Two failure paths
 * are covered: 400 with RESULT "EXCEPTION" for values the controller rejects, and 500 with RESULT
 * "ERROR" for a body that cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EMRAgent.Tests
{
    /// <summary>
    /// The sample clinic: patient 1 visited 90 and 30 days ago and on M−14 (M the first Monday after
    /// today); today patients 1 (접수), 2 (준비완료) and 3 (진료중) are checked in.
    /// </summary>
    public class VisitTests : IClassFixture<EmrServer>
    {
        /// <summary>
        /// Any argument left out goes in the body as a null field.
        /// </summary>
        private static async Task<ApiResponse> Visits(string svc, string patient = null, string from = null, string to = null) =>
            (await AgentApi.Call(HttpMethod.Post, "Common/GetListOfVisitDate", new { SVC_CD = svc, PAT_ID = patient, DATE_S = from, DATE_E = to })).Reply;

        /// <summary>
        /// The second value is the number of check-ins codes 002 and 003 return for today under
        /// each program.
        /// </summary>
        [Theory]
        [InlineData("OsstemOneClick", 3)]
        [InlineData("Dentweb", 1)]
        public async Task VisitDatesForEachServiceCode(string emrProgram, int todayWaiting)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                var today = DateTime.Today;
                foreach (var svc in new[] { "001", "004" })
                {
                    // The range covers the last 60 days, so the visit 90 days ago falls outside
                    // it.
                    var history = AgentApi.Data<List<VisitList>>(await Visits(svc, "1", today.AddDays(-60).ToString("yyyy-MM-dd"), today.ToString("yyyy-MM-dd")));
                    // The range ends yesterday: today's check-in is not history.
                    Assert.Equal(new[] { today.AddDays(-30).ToString("yyyy-MM-dd") }, history.Select(v => v.VISIT_YMD).Where(d => d == today.AddDays(-30).ToString("yyyy-MM-dd")));
                    Assert.DoesNotContain(history, v => v.VISIT_YMD == today.ToString("yyyy-MM-dd") || v.VISIT_YMD == today.AddDays(-90).ToString("yyyy-MM-dd"));
                }
                foreach (var svc in new[] { "002", "003" })
                {
                    // Without a patient or dates, these codes list today's check-ins.
                    var checkIns = AgentApi.Data<List<VisitList>>(await Visits(svc));
                    Assert.Equal(todayWaiting, checkIns.Count);
                    Assert.All(checkIns, v => Assert.Equal(today.ToString("yyyy-MM-dd"), v.VISIT_YMD));
                }
                // Code 001 without a patient number is answered with this MESSAGE.
                Assert.Equal("환자번호가 유효하지 않습니다.", (await Visits("001")).MESSAGE);
            }
        }

        [Fact]
        public async Task VisitRequestsTheControllerRefuses()
        {
            EmrServer.LoadIni("OsstemOneClick");
            using (new AgentApi())
            {
                // The three refused cases are a missing service code, the unknown code 009, and a
                // start date after the end date.
                foreach (var (svc, from, to) in new[] { (null, null, null), ("009", null, null), ("001", "2026-12-02", "2026-12-01") })
                {
                    var (status, reply) = await AgentApi.Call(HttpMethod.Post, "Common/GetListOfVisitDate", new { SVC_CD = svc, PAT_ID = "1", DATE_S = from, DATE_E = to });
                    Assert.Equal(400, status);
                    Assert.Equal("EXCEPTION", reply.RESULT);
                }

                // A body that fails to parse is an internal error: the reply names no exception.
                foreach (var route in new[] { "Common/GetListOfVisitDate", "Common/GetWaitingPati" })
                {
                    // Sends "{" as is, which Call would not let through since it serializes an
                    // object.
                    var response = await AgentApi.Send(HttpMethod.Post, route, "{");
                    var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse>(await response.Content.ReadAsStringAsync());
                    // The reply must be 500 with RESULT "ERROR" and an empty MESSAGE_DEBUG.
                    Assert.Equal((500, "ERROR", ""), ((int)response.StatusCode, reply.RESULT, reply.MESSAGE_DEBUG));
                }
            }
        }

        /// <summary>
        /// The expected waitingStatus values in order: three empty strings in the first case and
        /// two named statuses in the second.
        /// </summary>
        [Theory]
        [InlineData("OsstemOneClick", new[] { "", "", "" })]
        [InlineData("Dentweb", new[] { "접수", "준비완료" })]
        public async Task WaitingListForTheClinicsNumber(string emrProgram, string[] statuses)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                var (_, reply) = await AgentApi.Call(HttpMethod.Post, "Common/GetWaitingPati", new { HOSP_ID = "31600123" });
                // Read as JSON: WaitingPati's constructor would map the names again.
                var waiting = AgentApi.Data<JObject>(reply);
                // The reply echoes the requested hospital number as hospId.
                Assert.Equal("31600123", (string)waiting["hospId"]);
                Assert.Equal(statuses, waiting["WaitingPatiList"].Select(p => (string)p["waitingStatus"]));
                Assert.Equal("홍길동", (string)waiting["WaitingPatiList"][0]["patientName"]);

                (_, reply) = await AgentApi.Call(HttpMethod.Post, "Common/GetWaitingPati", new { HOSP_ID = "11111111" });
                // A hospital number other than the clinic's gets this MESSAGE instead of a list.
                Assert.Equal("요양기관번호가 유효하지 않습니다.", reply.MESSAGE);
            }
        }
    }
}
