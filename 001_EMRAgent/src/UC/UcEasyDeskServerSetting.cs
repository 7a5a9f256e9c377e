/*
 * Settings panel that shows interval, certificate and client-path options from Configs, writes
 * them back on Save, and runs a QR-code identity check as a test. FormClear fills the fields from
 * Configs, putting in defaults where stored values are zero (or not positive, for the wait time).
 * Save limits and falls back on the numeric inputs, writes them through IniHp with the password
 * encrypted, then updates Configs and reloads it. SanatoriumNumberRefresh fetches the hospital
 * record and shows its HOSP_ID, which btnTest_Click needs before it sends a QR code through
 * NHISLinkageHp. FormClear and SanatoriumNumberRefresh both re-post themselves to the UI thread
 * when called from another thread.
 */
namespace EMRAgent.UC
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using EMRAgent.Common;
    using EMRAgent.Helpers;
    using EMRAgentCommon.Helpers;
    using Serilog;

    using DevExpress.XtraEditors;

    public partial class UcEasyDeskServerSetting : XtraUserControl
    {
        public UcEasyDeskServerSetting()
        {
            InitializeComponent();
        }

        public void Save()
        {
            IniHp iniHp = new IniHp();
            // Numeric text goes through InputHelper.GetNum with the bounds 0 and 300, and
            // non-numeric text is saved as 5, which matches FormClear's default for this field.
            iniHp.Set("OperatingOption", "HosptalInfoUpdateInterval", (InputHelper.IsNumeric(this.txtHosptalInfoUpdateInterval.Text) == true ? InputHelper.GetNum(this.txtHosptalInfoUpdateInterval.Text, 0, 300) : 5).ToString());

            // The fallback here is 10, which matches the default FormClear shows for a stored
            // zero.
            iniHp.Set("OperatingOption", "WaitingListSendInterval", (InputHelper.IsNumeric(this.txtWaitingListSendInterval.Text) == true ? InputHelper.GetNum(this.txtWaitingListSendInterval.Text, 0, 300) : 10).ToString());

            // Non-numeric input falls back to 5, FormClear's default for this field.
            iniHp.Set("OperatingOption", "CallPatientCheckInterval", (InputHelper.IsNumeric(this.txtCallPatientCheckInterval.Text) == true ? InputHelper.GetNum(this.txtCallPatientCheckInterval.Text, 0, 300) : 5).ToString());

            //암호화
            iniHp.IniFile_WR("NHISLink", "PCP", CryptoHp.AESEncrypt(txtCertificatePassword.Text), "W");

            //인증서 패스워드 입력 대기시간
            iniHp.IniFile_WR("NHISLink", "PublicCertificatePasswordWaitTime", txtCertificatePasswordWaitTime.Text, "W");

            //Client Proxy 실행 경로
            if (!File.Exists(this.txtProxyClientPath.Text))
            {
                // If the entered path is not an existing file, the text box is overwritten with
                // this fixed path, so the INI entry and Configs both get it.
                this.txtProxyClientPath.Text = @"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe";
            }
            iniHp.IniFile_WR("NHISLink", "XecureProxyClientPath", this.txtProxyClientPath.Text, "W");

            // Configs keeps the plain password in memory, while only the encrypted form was
            // written to the file.
            Configs.NHISLinkCfg.PublicCertificatePassword = this.txtCertificatePassword.Text;
            Configs.NHISLinkCfg.XecureProxyClientPath = this.txtProxyClientPath.Text;

            // This runs after every write above, so any reload it does sees this save.
            Configs.GetConfigs();
        }

        private async void FormClear()
        {
            // BeginInvoke queues the call on the control's own thread and returns at once, so the
            // text updates below run only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(FormClear));
                return;
            }

            // A stored zero is shown as the default. For example, HosptalInfoUpdateInterval 0
            // shows "5" and 12 shows "12"; the next two lines use defaults of 10 and 5.
            this.txtHosptalInfoUpdateInterval.Text = (Configs.OperatingOption.HosptalInfoUpdateInterval == 0 ? 5 : Configs.OperatingOption.HosptalInfoUpdateInterval).ToString();
            this.txtWaitingListSendInterval.Text = (Configs.OperatingOption.WaitingListSendInterval == 0 ? 10 : Configs.OperatingOption.WaitingListSendInterval).ToString();
            this.txtCallPatientCheckInterval.Text = (Configs.OperatingOption.CallPatientCheckInterval == 0 ? 5 : Configs.OperatingOption.CallPatientCheckInterval).ToString();
            this.txtCertificatePassword.Text = Configs.NHISLinkCfg.PublicCertificatePassword;
            // This test is <= 0 rather than == 0, so a negative wait time also shows as 5.
            this.txtCertificatePasswordWaitTime.Text = (Configs.NHISLinkCfg.PublicCertificatePasswordWaitTime <= 0 ? 5 : Configs.NHISLinkCfg.PublicCertificatePasswordWaitTime).ToString();
            // The test section starts empty, and the institution number is filled only by
            // SanatoriumNumberRefresh.
            this.txtSanatoriumNumber.ResetText();
            this.txtProxyClientPath.Text = Configs.NHISLinkCfg.XecureProxyClientPath;
            this.txtQRcode.ResetText();
            this.txtJumin.ResetText();
            this.lblMessage.ResetText();
        }

        /// <summary>
        /// EMR 측 WebService 서버를 종료한다. (현재 사용하지 않음)
        /// </summary>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            Program.wsEMR.StopWebServer();
        }

        /// <summary>
        /// EMR 측 WebService 서버를 시작한다.
        /// </summary>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            Program.wsEMR.StartWebServer();
        }

        /// <summary>
        /// 화면 로드 이벤트
        /// </summary>
        private void UcEasyDeskServerSetting_Load(object sender, EventArgs e)
        {
            this.FormClear();
        }

        /// <summary>
        /// 요양기관번호 변경 메소드
        /// </summary>
        public async void SanatoriumNumberRefresh()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(SanatoriumNumberRefresh));
                return;
            }

            EMRHp emrHp = new EMRHp();

            // The fetched hospital is stored in the shared Configs.MyHospital. A null result
            // leaves the box empty, and btnTest_Click then refuses to run.
            Configs.MyHospital = await emrHp.GetHospitalAsync();

            this.txtSanatoriumNumber.Text = Configs.MyHospital?.HOSP_ID ?? string.Empty;
        }

        /// <summary>
        /// ClientProxy 설명서를 여는 링크 텍스트..
        /// </summary>
        private void lblRemark1_Click(object sender, EventArgs e)
        {
            // The guide image is resolved under the NHIS folder beside the application executable.
            OperateHp.RunFile(Application.StartupPath + @"\NHIS\ProxyClientNewversionpatchguide1.jpg");
        }

        /// <summary>
        /// ClientProxy 1.4.0.1버전 이하일 경우 패치 파일을 실행하는 링크 텍스트..
        /// </summary>
        private void lblRemark2_Click(object sender, EventArgs e)
        {
            OperateHp.RunApp(Application.StartupPath + @"\NHIS\XecureCPS.exe", false, "");
        }

        /// <summary>
        /// QR코드 본인확인 인증 요청
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The QR code is checked before the institution number, so an empty QR box gets
                // the prompt and the focus first.
                if (string.IsNullOrEmpty(this.txtQRcode.Text))
                {
                    MsgBox.Show(this, "QR코드가 입력되지 않았습니다.", "필수입력", MessageBoxButtons.OK);
                    this.txtQRcode.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(this.txtSanatoriumNumber.Text))
                {
                    MsgBox.Show(this, "요양기관번호가 입력되지 않았습니다.<br>기초설정에서 요양기관번호를 입력해 주세요.", "필수입력", MessageBoxButtons.OK);
                    return;
                }

                // The value is taken, then the box is cleared and focused, so it is ready for the
                // next entry whatever the result.
                string qrVal = this.txtQRcode.Text;
                this.txtQRcode.ResetText();
                this.txtQRcode.Focus();

                // Both the institution number and the QR value are trimmed before they are passed
                // on.
                NHISLinkageHp nHISLinkageHp = new NHISLinkageHp(this.txtSanatoriumNumber.Text.Trim());
                EMRAgent.Models.NHISMessage message = nHISLinkageHp.QRCodeVerification(qrVal.Trim());
                // A null result counts as a failure, so a stale ID from an earlier check is
                // cleared.
                if (message == null)
                {
                    this.txtJumin.ResetText();
                    this.lblMessage.Text = "QR코드 본인확인 인증 요청작업 실패!!";
                }
                else
                {
                    this.txtJumin.Text = message.sujinjaJuminNo;
                    this.lblMessage.Text = message.message;
                }
            }
            catch (Exception ex)
            {
                // A failed request clears the previous ID and says so, as a null result does.
                Log.Error(ex.ToString());
                this.txtJumin.ResetText();
                this.lblMessage.Text = "QR코드 본인확인 인증 요청작업 실패!!";
            }
        }

        /// <summary>
        /// Only the returned ID is cleared, and lblMessage keeps the last response text.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtJumin.ResetText();
            this.txtQRcode.Focus();
        }

        private void txtQRcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the QR box takes the same path as clicking the test button.
            if (e.KeyChar == '\r')
            {
                this.btnTest.PerformClick();
                return;
            }
        }
    }
}
