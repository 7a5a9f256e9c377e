/*
 * Checks that Configs reads each ini section written by TestIni. It also checks that missing or
 * invalid entries fall back to defaults instead of failing.
 */
using EMRAgent.Common;
using EMRAgent.Helpers;
using Xunit;

namespace EMRAgent.Tests
{
    public class ConfigsTests
    {
        [Fact]
        public void ReadsTheIniFile()
        {
            // The certificate password is written AES-encrypted and comes back from Configs as
            // plain text. The other entries are written as plain values.
            TestIni.Load("Hosptal:EMRProgram=Dentweb", "Hosptal:CRMService=Torvevo",
                         "EMRAgent:Port=65100", "EMRAgent:IsFixedIP=YES", "EMRAgent:IP=10.0.0.5",
                         "EMRServer:IP=127.0.0.1", "EMRServer:Port=1436",
                         "NHISLink:PCP=" + CryptoHp.AESEncrypt("secret"), "NHISLink:PublicCertificatePasswordWaitTime=20");

            Assert.Equal(EMRProgram.Dentweb, Configs.EMRProgram);
            Assert.Equal(EasyDeskService.Torvevo, Configs.CRMService);
            // A fixed IP with its port formats as the IP, a colon, then the port.
            Assert.Equal("10.0.0.5:65100", Configs.EMRAgent.ToString());
            Assert.True(Configs.EMRAgent.IsFixedIP);
            Assert.Equal("127.0.0.1:1436", Configs.EMRServer.ToString());
            Assert.Equal("secret", Configs.NHISLinkCfg.PublicCertificatePassword);
            Assert.Equal(20, Configs.NHISLinkCfg.PublicCertificatePasswordWaitTime);
        }

        [Fact]
        public void FallsBackWhenEntriesAreMissingOrInvalid()
        {
            // Port "abc" is not a number and lowercase "yes" is not "YES", so both settings fall
            // back to their defaults.
            TestIni.Load("Hosptal:EMRProgram=Unknown", "EMRAgent:Port=abc", "EMRAgent:IsFixedIP=yes", "EMRAgent:IP=10.0.0.5",
                         "OperatingOption:HosptalInfoUpdateInterval=0", "OperatingOption:WaitingListSendInterval=301",
                         "OperatingOption:CallPatientCheckInterval=300", "NHISLink:PublicCertificatePasswordWaitTime=1001");

            Assert.Equal(EMRProgram.None, Configs.EMRProgram);
            Assert.Equal(EasyDeskService.None, Configs.CRMService);
            // Only the exact text "YES" fixes the IP; otherwise the agent stays on loopback.
            Assert.False(Configs.EMRAgent.IsFixedIP);
            // With no fixed IP and an invalid port, the address becomes loopback with the default
            // port 65051.
            Assert.Equal("127.0.0.1:65051", Configs.EMRAgent.ToString());
            Assert.Equal("", Configs.EMRServer.Port);
            // Out-of-range intervals take each setting's default: 0 gives 5 and 301 gives 10. A
            // value of 300 for the call check is kept as is.
            Assert.Equal(5, Configs.OperatingOption.HosptalInfoUpdateInterval);
            Assert.Equal(10, Configs.OperatingOption.WaitingListSendInterval);
            Assert.Equal(300, Configs.OperatingOption.CallPatientCheckInterval);
            // A wait time of 1001 becomes 0. A missing password reads as an empty string, and the
            // proxy path has a built-in default.
            Assert.Equal(0, Configs.NHISLinkCfg.PublicCertificatePasswordWaitTime);
            Assert.Equal("", Configs.NHISLinkCfg.PublicCertificatePassword);
            Assert.Equal(@"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe", Configs.NHISLinkCfg.XecureProxyClientPath);
        }
    }
}
