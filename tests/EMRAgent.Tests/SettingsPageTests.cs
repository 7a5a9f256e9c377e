/*
 * Opens two settings pages through SettingsPage, sets their designer controls by field name and
 * captures the message box each Save raises. Each test first writes a fresh EMRAgent.ini with
 * TestIni.Load, which reloads Configs, so the page opens on exactly those values. The assertions
 * then read the file back through IniHp and check Configs and Program.wsEMR. The last test sets
 * and clears the start-with-Windows registration.
 */
using System.IO;
using DevExpress.XtraEditors;
using EMRAgent.Common;
using EMRAgent.Helpers;
using EMRAgent.UC;
using EMRAgentCommon.Helpers;
using Xunit;

namespace EMRAgent.Tests
{
    /// <summary>
    /// There is no EmrServer fixture, since only the pages and the ini file are exercised.
    /// </summary>
    public class SettingsPageTests
    {
        [Fact]
        public void ServerPageSaveChecksItsFieldsThenWritesAndRestarts()
        {
            // The agent port is set to AgentApi.Port, so restoring that value at 366 passes the
            // port check.
            TestIni.Load("Hosptal:EMRProgram=OsstemOneClick", "Hosptal:CRMService=Torvevo", "EMRAgent:Port=" + AgentApi.Port,
                         "EMRServer:IP=127.0.0.1", "EMRServer:Port=8081");
            // A fresh WebServiceHp makes IsRunning at 384 reflect the restart done by this Save.
            Program.wsEMR = new WebServiceHp();
            using (var ui = new SettingsPage<UcWebServerSetting>())
            {
                // Kept for 372, to show that refused saves write nothing.
                var before = File.ReadAllText(TestIni.PathOf());
                var port = ui.Control<TextEdit>("txtServerPort");
                var programs = ui.Control<ComboBoxEdit>("cboEMRPrograms");
                Assert.Equal(EMRProgram.OsstemOneClick, programs.GetComboBoxEditEnum<EMRProgram>().Value);

                port.Text = "8080";
                // Port 8080 is refused, while AgentApi.Port passes.
                Assert.StartsWith("WebServer Port가 유효하지 않습니다.", SettingsPage<UcWebServerSetting>.MessageOf(ui.Page.Save));
                port.Text = AgentApi.Port.ToString();
                // Index 0 counts as no program selected.
                programs.SelectedIndex = 0;
                Assert.StartsWith("EMR 프로그램을 선택하지 않았습니다.", SettingsPage<UcWebServerSetting>.MessageOf(ui.Page.Save));
                // Once the IP is fixed, an empty IP field is refused.
                ui.Control<CheckEdit>("chkFixedIP").Checked = true;
                ui.Control<TextEdit>("txtServerIP").Text = "";
                Assert.Equal("WebServer IP주소가 입력되지 않았습니다.", SettingsPage<UcWebServerSetting>.MessageOf(ui.Page.Save));
                // All three refused saves must leave the file byte for byte as it was.
                Assert.Equal(before, File.ReadAllText(TestIni.PathOf()));

                ui.Control<TextEdit>("txtServerIP").Text = "127.0.0.1";
                programs.FindComboBoxEdit(EMRProgram.Dentweb);
                ui.Control<TextEdit>("txtEMRPort").Text = "1436";
                // A null result means Save raised no message box.
                Assert.Null(SettingsPage<UcWebServerSetting>.MessageOf(ui.Page.Save));

                var ini = new IniHp();
                Assert.Equal("Dentweb", ini.Get("Hosptal", "EMRProgram", ""));
                Assert.Equal("1436", ini.Get("EMRServer", "Port", ""));
                Assert.Equal(EMRProgram.Dentweb, Configs.EMRProgram);
                Assert.True(Configs.EMRAgent.IsFixedIP);
                // The saved values reach the file, Configs and a running web server in one Save.
                Assert.True(Program.wsEMR.IsRunning);

                // Turning the service off asks first; Cancel leaves the server running.
                ui.Control<ComboBoxEdit>("cboCRMServices").FindComboBoxEdit(EasyDeskService.None);
                Assert.StartsWith("EasyDesk서비스를 사용 안 함으로", SettingsPage<UcWebServerSetting>.MessageOf(ui.Page.Save));
                Assert.True(Program.wsEMR.IsRunning);
                // Stopping here frees the agent port for the following tests.
                Program.wsEMR.StopWebServer();
            }
        }

        [Fact]
        public void GeneralPageSaveWritesIntervalsAndTheEncryptedPassword()
        {
            // Only this key is written, so the other fields start from whatever Configs supplies
            // when the key is absent.
            TestIni.Load("OperatingOption:WaitingListSendInterval=10");
            using (var ui = new SettingsPage<UcEasyDeskServerSetting>())
            {
                Assert.Equal("10", ui.Control<TextEdit>("txtWaitingListSendInterval").Text);
                // A non-numeric interval is saved as 5, checked at 409.
                ui.Control<TextEdit>("txtHosptalInfoUpdateInterval").Text = "abc";
                ui.Control<TextEdit>("txtWaitingListSendInterval").Text = "20";
                ui.Control<TextEdit>("txtCallPatientCheckInterval").Text = "7";
                ui.Control<TextEdit>("txtCertificatePassword").Text = "비밀번호";
                // A path that does not exist is replaced by the default path checked at 411.
                ui.Control<TextEdit>("txtProxyClientPath").Text = "/no/such/ClientProxy.exe";
                ui.Page.Save();

                var ini = new IniHp();
                Assert.Equal("5", ini.Get("OperatingOption", "HosptalInfoUpdateInterval", ""));
                // The ini holds the password in a form other than the typed text, while Configs
                // keeps the plain text, checked at 414.
                Assert.NotEqual("비밀번호", ini.Get("NHISLink", "PCP", ""));
                Assert.Equal(@"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe", ui.Control<TextEdit>("txtProxyClientPath").Text);
                Assert.Equal(20, Configs.OperatingOption.WaitingListSendInterval);
                Assert.Equal(7, Configs.OperatingOption.CallPatientCheckInterval);
                Assert.Equal("비밀번호", Configs.NHISLinkCfg.PublicCertificatePassword);
            }
        }

        [Fact]
        public void QrTestNeedsACodeAndAHospitalNumber()
        {
            TestIni.Load();
            using (var ui = new SettingsPage<UcEasyDeskServerSetting>())
            {
                // The QR code is checked before the hospital number. With both empty, the QR
                // message comes first.
                Assert.Equal("QR코드가 입력되지 않았습니다.", SettingsPage<UcEasyDeskServerSetting>.MessageOf(() => ui.Invoke("btnTest_Click")));
                ui.Control<TextEdit>("txtQRcode").Text = "QR-TEST-0001";
                Assert.StartsWith("요양기관번호가 입력되지 않았습니다.", SettingsPage<UcEasyDeskServerSetting>.MessageOf(() => ui.Invoke("btnTest_Click")));
            }
        }

        [Fact]
        public void StartWithWindowsRegistersAndClears()
        {
            var startUp = new StartUpHelper();
            // Registering and clearing are each checked through IsRegistered right after the call.
            startUp.SetWindowsStartProgram(true);
            Assert.True(startUp.IsRegistered());
            startUp.SetWindowsStartProgram(false);
            Assert.False(startUp.IsRegistered());
        }
    }
}
