using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.Helpers;
using EMRAgent.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EMRAgent.Tests
{
    public class FrontDeskTests : IClassFixture<EmrServer>
    {
        private static readonly HttpClient Client = new HttpClient();

        private static async Task<JArray> Received(string name) =>
            JArray.Parse(await Client.GetStringAsync("http://127.0.0.1:8081/api/easydesk/received/" + name));

        [Fact]
        public async Task EachSendReachesTheServiceOnlyWhileItIsUsed()
        {
            EmrServer.LoadIni("Dentweb");
            Program.emrSQL = new SQLHp();
            var emr = new EMRHp();
            var easyDesk = new EasyDeskHp();

            var hospital = await emr.GetHospitalAsync();
            Assert.Equal("병원정보 수신 완료", (await easyDesk.UpdateHospital(hospital)).MESSAGE);
            // Sent reshaped for the service (HospitalTorveVo).
            Assert.Contains("햇살치과의원", (await Received("updateHospital")).Last["body"].ToString());

            // Configs.MyHospital is set before the waiting list is sent, and the asserted hospId
            // matches the hospital read above.
            Configs.MyHospital = hospital;
            Assert.Equal("OK", (await easyDesk.UpdateWaiting(await emr.GetWaitingPatients())).RESULT);
            Assert.Equal("31600123", (string)(await Received("updateWaitingPati")).Last["body"]["hospId"]);

            var call = new CallPati { hospId = "31600123", callPatiInfo = new CallPatiInfo("1", "보존과", "김영희") };
            Assert.Equal("OK", (await easyDesk.UpdateCallPati(call)).RESULT);
            Assert.Equal("김영희", (string)(await Received("updateCallPati")).Last["body"]["callPatiInfo"]["patientName"]);

            EmrServer.LoadIni("Dentweb", "Hosptal:CRMService=None");
            Assert.Equal("EXCEPTION", (await easyDesk.UpdateCallPati(call)).RESULT);
            Assert.Single(await Received("updateCallPati"));
        }

        [Fact]
        public void CalledPatientsArePickedOnceUntilTheyGoBackToReception()
        {
            EmrServer.LoadIni("Dentweb", "Hosptal:CRMService=None");
            // Settings are initialised before Program.mainForm is read and its private method
            // invoked.
            AppSettingHp.InitializeSetting();
            var form = Program.mainForm;
            try
            {
                var pick = typeof(Forms.MainForm).GetMethod("GetCallPatients", BindingFlags.Instance | BindingFlags.NonPublic);
                // Builds a waiting list from chart and status pairs, with every other field fixed.
                // It returns the chart numbers that GetCallPatients picks from it.
                List<string> Pick(params (string Chart, string Status)[] patients) =>
                    ((List<WaitingPati>)pick.Invoke(form, new object[] { patients.Select(p => new WaitingPati(1, "1", "보존과", p.Status, "김태양", "09:40:00", p.Chart, "환자" + p.Chart, "남", "", "", "")).ToList() }))
                    .Select(p => p.chartNo).ToList();

                // Trace: status 1 is picked the first time. Repeating it, or moving to status 2,
                // gives nothing. Status 0 clears the mark, so the next status 1 is picked again.
                Assert.Equal(new[] { "2" }, Pick(("1", "0"), ("2", "1")));
                Assert.Empty(Pick(("2", "1")));
                Assert.Empty(Pick(("2", "2")));
                Assert.Empty(Pick(("2", "1")));
                Assert.Empty(Pick(("2", "0")));
                Assert.Equal(new[] { "2" }, Pick(("2", "1")));
            }
            finally
            {
                // The form's three timers are disposed by reflection before the form itself, so
                // none of them fires after the test.
                foreach (var timer in new[] { "tmAutoClose", "tmEzDeskWaitingSender", "tmEzDeskCallPatientSender" })
                    ((System.Timers.Timer)typeof(Forms.MainForm).GetField(timer, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Dispose();
                form.Dispose();
            }
        }
    }
}
