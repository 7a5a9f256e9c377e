/*
 * Exercises QR code verification through a proxy executable in the test output folder. It does so
 * first directly through NHISLinkageHp, then through the agent's check-in route. xUnit disposes
 * the class after each test, so Dispose stops the proxy and each test begins without one running.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.Helpers;
using EMRAgentCommon.Helpers;
using Xunit;

namespace EMRAgent.Tests
{
    public class NHISTests : IClassFixture<EmrServer>, IDisposable
    {
        /// <summary>
        /// Tests write this path into the ini before creating NHISLinkageHp.
        /// </summary>
        private static readonly string Proxy = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClientProxy", "ClientProxy.exe");

        [Fact]
        public void QrCodeVerificationAnswersOnlyAKnownNumericResident()
        {
            TestIni.Load("NHISLink:XecureProxyClientPath=" + Proxy);
            var nhis = new NHISLinkageHp("31600123");

            // A known token yields the resident number, the name and the hospital number passed to
            // the constructor.
            var message = nhis.QRCodeVerification("QR-TEST-0001");
            Assert.Equal("8503151234567", message.sujinjaJuminNo);
            Assert.Equal("홍길동", message.sujinjaJuminNm);
            Assert.Equal("31600123", message.ykiho);

            // An unknown token is answered with itself; a resident number that is not all digits
            // is refused too.
            Assert.Null(nhis.QRCodeVerification("QR-UNKNOWN"));
            Assert.Null(nhis.QRCodeVerification("QR-TEST-BAD"));
        }

        [Fact]
        public void QrCodeVerificationNeedsTheProxyRunning()
        {
            // With a proxy path that does not exist, verification returns null rather than
            // throwing.
            TestIni.Load("NHISLink:XecureProxyClientPath=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoProxy", "NoProxy.exe"));
            Assert.Null(new NHISLinkageHp("31600123").QRCodeVerification("QR-TEST-0001"));
        }

        [Fact]
        public async Task DentWebChecksInThePatientAQrCodeBelongsTo()
        {
            EmrServer.LoadIni("Dentweb", "NHISLink:XecureProxyClientPath=" + Proxy);
            // The SQL helper is created after LoadIni, and the hospital is read and stored in
            // Configs.MyHospital before the web server starts.
            Program.emrSQL = new SQLHp();
            Configs.MyHospital = await new EMRHp().GetHospitalAsync();
            using (new AgentApi())
            {
                // The token is encrypted as the route expects, and the business number matches the
                // sample hospital's.
                var body = new { PAT_ID = EncryptionHp.Encrypt("QR-TEST-0004"), ID_GB = "QR", HOSP_CRN = "123-45-67890" };
                // The first post checks the patient in; the same body sent again is refused with
                // the duplicate title.
                Assert.Equal("OK", (await AgentApi.Call(HttpMethod.Post, "Patient/AddRetreatmentFromToss", body)).Reply.RESULT);
                // Patient 4 (resident number 0102284567890) is now checked in today.
                Assert.Equal("중복접수", (await AgentApi.Call(HttpMethod.Post, "Patient/AddRetreatmentFromToss", body)).Reply.TITLE);
            }
        }

        public void Dispose()
        {
            // Stops the proxy process the test may have started.
            OperateHp.KillApp("ClientProxy");
        }
    }
}
