using System;
using System.IO;
using EMRAgent.Helpers;
using EMRAgentCommon.Helpers;
using Xunit;

namespace EMRAgent.Tests
{
    public class NHISTests : IDisposable
    {
        private static readonly string Proxy = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClientProxy", "ClientProxy.exe");

        [Fact]
        public void QrCodeVerificationAnswersOnlyAKnownNumericResident()
        {
            TestIni.Load("NHISLink:XecureProxyClientPath=" + Proxy);
            var nhis = new NHISLinkageHp("31600123");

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
            TestIni.Load("NHISLink:XecureProxyClientPath=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoProxy", "NoProxy.exe"));
            Assert.Null(new NHISLinkageHp("31600123").QRCodeVerification("QR-TEST-0001"));
        }

        public void Dispose()
        {
            OperateHp.KillApp("ClientProxy");
        }
    }
}
