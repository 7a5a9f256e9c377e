/*
 * Loads saved configuration into three groups of controls (EasyDesk service, EMR server and the
 * local web server), checks them on Save, writes them to the INI file and reloads Configs. After
 * the reload, Save either stops the web server and removes Windows auto-start, or restarts the
 * server, sets auto-start from the toggle and launches the watcher executable. The test buttons
 * run async round trips and put the outcome in status labels. Program.wsEMR is the shared web
 * server object, and every UI update is moved to the UI thread with BeginInvoke before any control
 * is touched.
 */
using System;
using System.Windows.Forms;
using EMRAgent.Common;
using EMRAgent.Helpers;
using Newtonsoft.Json.Linq;
using Serilog;

namespace EMRAgent.UC
{
    public partial class UcWebServerSetting : DevExpress.XtraEditors.XtraUserControl
    {


        public UcWebServerSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WebServer 실행상태 표시
        /// </summary>
        public void DisplayWebServerState()
        {
            // Callers on another thread re-post this method to the UI thread and return, so the
            // body below runs only where controls may be changed.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(DisplayWebServerState));
                return;
            }

            // Start is enabled only while the server is stopped; Stop, the connection test and the
            // firewall button are enabled only while it runs.
            lblServerState.Text = Program.wsEMR.IsRunning ? "실행 중" : "중지됨";
            btnStart.Enabled = !Program.wsEMR.IsRunning;
            btnStop.Enabled = Program.wsEMR.IsRunning;
            btnAgentTest.Enabled = Program.wsEMR.IsRunning;
            btnAddFirewall.Enabled = Program.wsEMR.IsRunning;
        }

        /// <summary>
        /// EasyDesk 서버 와 EMR Server 접속테스트
        /// </summary>
        public void ConnectTest()
        {
            // Both handlers are async void, so this returns before either test finishes and the
            // two tests run at the same time; each one catches its own errors and reports them in
            // its own label.
            btnCRMTest_Click(btnCRMTest, new EventArgs());
            BtnEMRTest_Click(btnEMRTest, new EventArgs());
        }

        /// <summary>
        /// 설정 저장
        /// </summary>
        public void Save()
        {
            
            // Each check shows a message, focuses the field and returns before anything is
            // written, so a failed check saves nothing. The IP is required only when the fixed IP
            // box is checked.
            if (chkFixedIP.Checked)
            {
                if (string.IsNullOrWhiteSpace(txtServerIP.Text))
                {
                    MsgBox.Show(this, "WebServer IP주소가 입력되지 않았습니다.", "필수입력");
                    txtServerIP.Focus();
                    return;
                }
            }

            //포트번호입력확인
            {
                // A result of 0 counts as invalid; the message tells the user the accepted range
                // is 49152 to 65535.
                if(0 == InputHelper.GetNum(txtServerPort.Text,49152, 65535))
                {
                    MsgBox.Show(this, "WebServer Port가 유효하지 않습니다.<br>WebServer Port범위는 49152 ~ 65535입니다.<br>Port번호를 입력해 주세요.", "필수입력");
                    txtServerPort.Focus();
                    return;
                }
            }

            {
                // Index 0, the first item the combo was filled with, counts as no program
                // selected.
                if (cboEMRPrograms.SelectedIndex == 0)
                {
                    MsgBox.Show(this, "EMR 프로그램을 선택하지 않았습니다.<br>EMR 프로그램을 선택해 주세요.", "필수선택");
                    cboEMRPrograms.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtEMRIp.Text))
                {
                    MsgBox.Show(this, "EMR Server IP주소가 입력되지 않았습니다.", "필수입력");
                    txtEMRIp.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtEMRPort.Text))
                {
                    MsgBox.Show(this, "EMR Server Port가 입력되지 않았습니다.", "필수입력");
                    txtEMRPort.Focus();
                    return;
                }
            }

            // Writing starts only after every check has passed. The port is stored as trimmed
            // text, not as the parsed number.
            var ini = new EMRAgentCommon.Helpers.IniHp();

            ini.Set("EMRAgent", "IsFixedIP", chkFixedIP.Checked ? "YES" : "NO");
            ini.Set("EMRAgent", "Ip", txtServerIP.Text.Trim());
            ini.Set("EMRAgent", "Port", txtServerPort.Text.Trim());

            ini.Set("EMRServer", "Ip", txtEMRIp.Text.Trim());
            ini.Set("EMRServer", "Port", txtEMRPort.Text.Trim());

            #region EMR 프로그램 설정 

            //EMR 프로그램명
            var emrProgram = cboEMRPrograms.GetComboBoxEditEnum<EMRProgram>();
            // The selected item's enum value is stored by name under the "Hosptal" section.
            ini.Set("Hosptal", "EMRProgram", emrProgram.Value.ToString());

            #endregion

            #region EasyDesk 서비스 설정 

            //EasyDesk 서비스여부
            var crmService = cboCRMServices.GetComboBoxEditEnum<EasyDeskService>();
            ini.Set("Hosptal", "CRMService", crmService.Value.ToString());

            // Reloading right after the writes lets later readers, such as BtnStart_Click checking
            // Configs.CRMService, see the new values.
            Configs.GetConfigs();

            // One helper serves both branches and the final read of the registration state.
            var runUtil = new Helpers.StartUpHelper();

            //stop web server
            if (cboCRMServices.SelectedIndex == 0)
            {
                // Only OK stops the server and clears auto-start; Cancel leaves both as they are.
                if (MsgBox.Show(Program.mainForm, "EasyDesk서비스를 사용 안 함으로 설정하였습니다.<br><br>" +
                                               "WebServer가 중단되며, 윈도우시작시 자동실행옵션도 해제 됩니다.", "EasyDesk사용확인", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    Program.wsEMR.StopWebServer();
                    runUtil.SetWindowsStartProgram(false); //윈도우 시작시 실행
                }
              
            }
            else
            {
                // Any service other than index 0 restarts the web server after the reload, and
                // Windows auto-start follows the toggle.
                Program.wsEMR.ReStartWebServer();
                runUtil.SetWindowsStartProgram(chkAutoStart.IsOn); //윈도우 시작시 실행

                // The watcher executable is expected to sit next to the application under
                // Configs.AppPath.
                var exe = System.IO.Path.Combine(Configs.AppPath, "EMRAgentWatcher.exe");

                // 프로세스를 생성하고 실행합니다.
                EMRAgentCommon.Helpers.OperateHp.RunApp(exe);


            }

            //윈도우 시작시 자동실행 등록상태
            chkAutoStart.IsOn = runUtil.IsRegistered();
            #endregion


        }


        /// <summary>
        /// WebServer 강제중지
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            // Stops the server without checking the service setting, unlike BtnStart_Click.
            Program.wsEMR.StopWebServer();
        }

        /// <summary>
        /// WebServer 시작
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            //EasyDesk 서비스 사용안함 설정시
            if (Configs.CRMService == EasyDeskService.None)
            {
                // The check reads the saved Configs.CRMService, not the combo, so a changed but
                // unsaved selection has no effect until Save reloads the configuration.
                MsgBox.Show(Program.mainForm, "EasyDesk 서비스가 사용 안 함 상태 입니다.<br><br>" +
                    "서비스 사용상태를 확인하세요.", "상태확인");
                return;
            }

            Program.wsEMR.StartWebServer();
        }

        private void UcWebServerSetting_Load(object sender, EventArgs e)
        {
            DisplaySettings();
        }

        private void DisplaySettings()
        {
            // Called from Load on the UI thread; each display method still checks InvokeRequired
            // itself.
            DisplayEasyDeskSetting();
            DisplayEMRSetting();
            DisplayWebServerSetting();

        }

        /// <summary>
        /// EasyDesk 설정값 표시
        /// </summary>
        private void DisplayEasyDeskSetting()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(DisplayEasyDeskSetting));
                return;
            }

            // The combo is filled from the EasyDeskService type and positioned on the saved value;
            // Save later reads it back and treats index 0 as service off.
            cboCRMServices.AddComboBoxEditEnum<EasyDeskService>();
            cboCRMServices.FindComboBoxEdit(Configs.CRMService);

            //연결테스트 상태표시
            lblCRMConnect.Text = "연결 안 됨";

            // The toggle shows the actual registration state from StartUpHelper, not a value from
            // the INI file.
            var runUtil = new Helpers.StartUpHelper();

            //윈도우 시작시 자동실행 등록상태
            chkAutoStart.IsOn = runUtil.IsRegistered();
        }

        /// <summary>
        /// WebServer설정값 표시
        /// </summary>
        private void DisplayWebServerSetting()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(DisplayWebServerSetting));
                return;
            }

            // Setting Checked raises ChkFixedIP_CheckedChanged, which enables the IP box only for
            // a fixed IP.
            chkFixedIP.Checked = Configs.EMRAgent.IsFixedIP;
            // Setting Checked above has already set whether the IP box can be edited before its
            // text is filled here.
            txtServerPort.Text = Configs.EMRAgent.Port.ToString();

            //== 서비스 IP주소
            if (Configs.EMRAgent.IsFixedIP) //고정IP사용시
            {
                txtServerIP.Text = Configs.EMRAgent.IP;
            }
            else//고정IP 미사용시 공인IP주소 사용
            {
                // Without a fixed IP the box shows the detected external address, and Save still
                // writes whatever text the box holds under "Ip".
                txtServerIP.Text = Helpers.IPHelper.GetExternalIPAddress();
            }      
        }

        /// <summary>
        /// EMR 설정값 표시
        /// </summary>
        private void DisplayEMRSetting()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(DisplayEMRSetting));
                return;
            }

            //==EMR 주소정보
            cboEMRPrograms.AddComboBoxEditEnum<EMRProgram>();
            // The EMR combo is filled and positioned the same way as the EasyDesk combo, using the
            // saved Configs.EMRProgram.
            cboEMRPrograms.FindComboBoxEdit(Configs.EMRProgram);

            txtEMRIp.Text = Configs.EMRServer.IP;
            txtEMRPort.Text = Configs.EMRServer.Port.ToString();


            // Both status labels are reset on load; only the test handlers change them afterwards.
            lblAgentConnect.Text = "연결 안 됨";
            lblEMRConnect.Text = "연결 안 됨";
        }




        private void cboCRMServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // The title uses the display text of the saved Configs.CRMService rather than the item
            // just selected, so it matches the selection only after Save reloads Configs.
            this.Text = System.Windows.Forms.Application.ProductName + " Ver. " + System.Windows.Forms.Application.ProductVersion +
                " EasyDesk [" + Enums.GetEnumDisplay<EasyDeskService>(Configs.CRMService) + "]";
        }


        private void ChkFixedIP_CheckedChanged(object sender, EventArgs e)
        {
            // If the event is raised by a control that is not a CheckEdit, the cast gives null and
            // nothing changes.
            var chk = sender as DevExpress.XtraEditors.CheckEdit;
            if(chk != null)
            {
                txtServerIP.Enabled = chk.Checked;
            }
        }

        private void TxtServerIP_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void CboEMRPrograms_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbo = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if(cbo != null)
            {
                // The selected item's enum description becomes the hint under the EMR port box.
                var select = cbo.SelectedItem as ComboItem<EMRProgram>;
                lblEMRServerPort.Text = Enums.GetEnumDescription<EMRProgram>(select.Value);
            }
        }

        private void BtnAddFirewall_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-posts the click with the same arguments to the UI thread.
                this.BeginInvoke(new Action(() => BtnAddFirewall_Click( sender,  e)));
                return;
            }

            // Uses the same range check and message as Save, so an invalid port never reaches the
            // firewall helper.
            if (0 == InputHelper.GetNum(txtServerPort.Text, 49152, 65535)) 
            {
                MsgBox.Show(this, "WebServer Port가 유효하지 않습니다.<br>WebServer Port범위는 49152 ~ 65535입니다.<br>Port번호를 입력해 주세요.", "필수입력");
                txtServerPort.Focus();
                return;
            }

            // Reads the port with the same range as the check above, which has just passed.
            FirewallHp.AddFirewallRule(InputHelper.GetNum(txtServerPort.Text, 49152, 65535));

        }

        private async void BtnAgentTest_Click(object sender, EventArgs e)
        {
            try
            {
                // A re-posted call runs through its own try block, so errors on the UI thread are
                // still caught and shown.
                if (InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => BtnAgentTest_Click(sender, e)));
                    return;
                }

                // The label shows the in-progress text until the await ends; every exception goes
                // to the catch, because an async void handler would otherwise throw with no caller
                // to catch it.
                lblAgentConnect.Text = "연결중";

                Log.Information("WebServer 접속테스트중...");

                // The Echo reply string goes straight into the label, with fallback text when the
                // reply is null.
                var hp = new EMRHp(EMRProgram.None);
                var value = await hp.Echo();

                //접속테스트성공
                lblAgentConnect.Text = value ?? "응답없음";

                Log.Information($"WebServer 접속테스트성공 : {value}");
            
            }
            catch (Exception ex)
            {
                lblAgentConnect.Text = "연결 실패";
                Log.Error(ex, "Agent WebServer 연결오류");
                Log.Information($"WebServer 접속테스트 실패 : {ex.Message}");
            }


        }

        private async void BtnEMRTest_Click(object sender, EventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => BtnEMRTest_Click(sender, e)));
                    return;
                }

                lblEMRConnect.Text = "연결중";
                Log.Information("EMR Server 접속테스트중...");
                var host = new EMRHp();
                var res = await host.Echo();
                // The reply must be a JSON object. If the "Result" property is missing, the
                // indexer returns null, ToString throws, and the catch shows the failure text.
                var json = JObject.Parse(res);
                var result = json["Result"].ToString();

                //접속테스트성공
                lblEMRConnect.Text = result ?? "응답없음";

                Log.Information($"EMR Server  접속테스트성공 : {result}");
            }
            catch (Exception ex)
            {
                lblEMRConnect.Text = "연결 실패";
                Log.Error(ex, "EMR Server  연결오류");
                Log.Information($"EMR Server  접속테스트 실패 : {ex.Message}");

            }

        }

        private async void btnCRMTest_Click(object sender, EventArgs e)
        {
            try
            {


                if (InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => btnCRMTest_Click(sender, e)));
                    return;
                }

                lblCRMConnect.Text = "연결중";
                Log.Information("EasyDesk 서버 접속테스트중...");

                //EMRServer - hospital 조회
                var host = new EMRHp();
                // Tests both servers in sequence: the hospital is read from the EMR server and
                // then sent to the EasyDesk server, and a failure at either step ends in the
                // catch.
                var model = await host.GetHospitalAsync();

                //EasyDesk Server - hospital 
                var easyDeskHp = new EasyDeskHp();

                var result = await easyDeskHp.UpdateHospital(model);
                
                // The label shows the server's MESSAGE, while the log records RESULT.
                lblCRMConnect.Text = result.MESSAGE ?? "응답없음";

                Log.Information($"EasyDesk 서버 접속테스트성공 : {result.RESULT}");
            }
            catch (Exception ex)
            {
                lblCRMConnect.Text = "연결 실패";
                Log.Error(ex, "CRM Test 오류");
                Log.Information($"EasyDesk 서버 접속테스트 실패 : {ex.Message}");

            }
        }
    }
}
