using DevExpress.XtraEditors;

namespace EMRAgent.UC
{
    using System.Windows.Forms;
    using global::EMRAgent.Properties;

    public partial class UcEasyDeskServerSetting
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtHosptalInfoUpdateInterval;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtCertificatePassword;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.SimpleButton btnPath;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit txtProxyClientPath;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit txtCertificatePasswordWaitTime;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl lblRemark2;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl lblRemark1;
        private DevExpress.XtraEditors.LabelControl lblNotice;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.TextEdit txtJumin;
        private DevExpress.XtraEditors.TextEdit txtQRcode;
        private DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraEditors.TextEdit txtSanatoriumNumber;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private LabelControl labelControl20;
        private TextEdit txtWaitingListSendInterval;
        private LabelControl labelControl16;
        private LabelControl labelControl22;
        private TextEdit txtCallPatientCheckInterval;
        private LabelControl labelControl21;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcEasyDeskServerSetting));
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.txtCallPatientCheckInterval = new DevExpress.XtraEditors.TextEdit();
            this.txtWaitingListSendInterval = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.txtHosptalInfoUpdateInterval = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtCertificatePassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.btnPath = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtProxyClientPath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txtCertificatePasswordWaitTime = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.lblRemark2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.lblRemark1 = new DevExpress.XtraEditors.LabelControl();
            this.lblNotice = new DevExpress.XtraEditors.LabelControl();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.txtJumin = new DevExpress.XtraEditors.TextEdit();
            this.txtQRcode = new DevExpress.XtraEditors.TextEdit();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.txtSanatoriumNumber = new DevExpress.XtraEditors.TextEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCallPatientCheckInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWaitingListSendInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHosptalInfoUpdateInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProxyClientPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatePasswordWaitTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJumin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQRcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSanatoriumNumber.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.AutoSize = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.labelControl22);
            this.panelControl2.Controls.Add(this.labelControl20);
            this.panelControl2.Controls.Add(this.txtCallPatientCheckInterval);
            this.panelControl2.Controls.Add(this.txtWaitingListSendInterval);
            this.panelControl2.Controls.Add(this.labelControl21);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.labelControl16);
            this.panelControl2.Controls.Add(this.txtHosptalInfoUpdateInterval);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.labelControl6);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(40, 40);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panelControl2.Size = new System.Drawing.Size(738, 221);
            this.panelControl2.TabIndex = 4;
            // 
            // labelControl22
            // 
            this.labelControl22.AllowHtmlString = true;
            this.labelControl22.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl22.Appearance.Options.UseFont = true;
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl22.Location = new System.Drawing.Point(108, 186);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(438, 12);
            this.labelControl22.TabIndex = 8;
            this.labelControl22.Text = "당일 진료대기 환자 호출 유무를 체크하는 간격 정보 입니다.(설정 단위 : 초)";
            // 
            // labelControl20
            // 
            this.labelControl20.AllowHtmlString = true;
            this.labelControl20.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl20.Appearance.Options.UseFont = true;
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl20.Location = new System.Drawing.Point(108, 122);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(444, 12);
            this.labelControl20.TabIndex = 8;
            this.labelControl20.Text = "당일 진료대기 환자목록을 서버에 전송하는 간격 정보 입니다.(설정 단위 : 초)";
            // 
            // txtCallPatientCheckInterval
            // 
            this.txtCallPatientCheckInterval.EditValue = "";
            this.txtCallPatientCheckInterval.Location = new System.Drawing.Point(108, 152);
            this.txtCallPatientCheckInterval.Name = "txtCallPatientCheckInterval";
            this.txtCallPatientCheckInterval.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCallPatientCheckInterval.Properties.Appearance.Options.UseFont = true;
            this.txtCallPatientCheckInterval.Properties.AutoHeight = false;
            this.txtCallPatientCheckInterval.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtCallPatientCheckInterval.Size = new System.Drawing.Size(372, 28);
            this.txtCallPatientCheckInterval.TabIndex = 7;
            // 
            // txtWaitingListSendInterval
            // 
            this.txtWaitingListSendInterval.EditValue = "";
            this.txtWaitingListSendInterval.Location = new System.Drawing.Point(108, 88);
            this.txtWaitingListSendInterval.Name = "txtWaitingListSendInterval";
            this.txtWaitingListSendInterval.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtWaitingListSendInterval.Properties.Appearance.Options.UseFont = true;
            this.txtWaitingListSendInterval.Properties.AutoHeight = false;
            this.txtWaitingListSendInterval.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtWaitingListSendInterval.Size = new System.Drawing.Size(372, 28);
            this.txtWaitingListSendInterval.TabIndex = 7;
            // 
            // labelControl21
            // 
            this.labelControl21.AllowHtmlString = true;
            this.labelControl21.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl21.Appearance.Options.UseFont = true;
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl21.Location = new System.Drawing.Point(0, 152);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(84, 28);
            this.labelControl21.TabIndex = 6;
            this.labelControl21.Text = "대기환자호출<br>체크 간격";
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            this.labelControl1.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl1.Location = new System.Drawing.Point(108, 64);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(480, 12);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "EMR 서버의 공인IP, Port 정보를 서버에 갱신하는 간격 정보 입니다.(설정 단위 : 분)";
            // 
            // labelControl16
            // 
            this.labelControl16.AllowHtmlString = true;
            this.labelControl16.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl16.Appearance.Options.UseFont = true;
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl16.Location = new System.Drawing.Point(0, 88);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(84, 28);
            this.labelControl16.TabIndex = 6;
            this.labelControl16.Text = "대기환자목록<br>전송 간격";
            // 
            // txtHosptalInfoUpdateInterval
            // 
            this.txtHosptalInfoUpdateInterval.EditValue = "";
            this.txtHosptalInfoUpdateInterval.Location = new System.Drawing.Point(108, 30);
            this.txtHosptalInfoUpdateInterval.Name = "txtHosptalInfoUpdateInterval";
            this.txtHosptalInfoUpdateInterval.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHosptalInfoUpdateInterval.Properties.Appearance.Options.UseFont = true;
            this.txtHosptalInfoUpdateInterval.Properties.AutoHeight = false;
            this.txtHosptalInfoUpdateInterval.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHosptalInfoUpdateInterval.Size = new System.Drawing.Size(372, 28);
            this.txtHosptalInfoUpdateInterval.TabIndex = 7;
            // 
            // labelControl2
            // 
            this.labelControl2.AllowHtmlString = true;
            this.labelControl2.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl2.Location = new System.Drawing.Point(0, 30);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(91, 28);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "병원정보<br>업데이트 간격";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl6.Location = new System.Drawing.Point(0, 0);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(240, 18);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "EMR정보 업데이트 간격설정";
            // 
            // labelControl4
            // 
            this.labelControl4.AllowHtmlString = true;
            this.labelControl4.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl4.Location = new System.Drawing.Point(0, 30);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(70, 28);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "병원인증서<br>패스워드";
            // 
            // txtCertificatePassword
            // 
            this.txtCertificatePassword.EditValue = "";
            this.txtCertificatePassword.Location = new System.Drawing.Point(108, 30);
            this.txtCertificatePassword.Name = "txtCertificatePassword";
            this.txtCertificatePassword.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCertificatePassword.Properties.Appearance.Options.UseFont = true;
            this.txtCertificatePassword.Properties.AutoHeight = false;
            this.txtCertificatePassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtCertificatePassword.Properties.PasswordChar = '●';
            this.txtCertificatePassword.Size = new System.Drawing.Size(372, 28);
            this.txtCertificatePassword.TabIndex = 7;
            // 
            // labelControl5
            // 
            this.labelControl5.AllowHtmlString = true;
            this.labelControl5.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl5.Location = new System.Drawing.Point(108, 64);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(354, 12);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "QR코드 인증시 사용되는 병원인증서 패스워드를 입력해 주세요.";
            // 
            // panelControl3
            // 
            this.panelControl3.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.AutoSize = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.labelControl11);
            this.panelControl3.Controls.Add(this.labelControl8);
            this.panelControl3.Controls.Add(this.btnPath);
            this.panelControl3.Controls.Add(this.labelControl5);
            this.panelControl3.Controls.Add(this.labelControl9);
            this.panelControl3.Controls.Add(this.txtProxyClientPath);
            this.panelControl3.Controls.Add(this.labelControl10);
            this.panelControl3.Controls.Add(this.txtCertificatePasswordWaitTime);
            this.panelControl3.Controls.Add(this.labelControl7);
            this.panelControl3.Controls.Add(this.txtCertificatePassword);
            this.panelControl3.Controls.Add(this.labelControl4);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(40, 261);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panelControl3.Size = new System.Drawing.Size(738, 219);
            this.panelControl3.TabIndex = 5;
            // 
            // labelControl11
            // 
            this.labelControl11.AllowHtmlString = true;
            this.labelControl11.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl11.Appearance.Options.UseFont = true;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl11.Location = new System.Drawing.Point(108, 184);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(288, 12);
            this.labelControl11.TabIndex = 9;
            this.labelControl11.Text = "Xecure Proxy Client 실행파일 경로를 입력 하세요.";
            // 
            // labelControl8
            // 
            this.labelControl8.AllowHtmlString = true;
            this.labelControl8.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl8.Appearance.Options.UseFont = true;
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl8.Location = new System.Drawing.Point(108, 124);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(294, 12);
            this.labelControl8.TabIndex = 9;
            this.labelControl8.Text = "병원인증서 비밀번호입력 체크 대기시간(기본값 5초)";
            // 
            // btnPath
            // 
            this.btnPath.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnPath.Appearance.Options.UseFont = true;
            this.btnPath.Appearance.Options.UseTextOptions = true;
            this.btnPath.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnPath.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnPath.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnPath.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPath.ImageOptions.Image")));
            this.btnPath.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnPath.ImageOptions.ImageToTextIndent = 5;
            this.btnPath.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPath.Location = new System.Drawing.Point(486, 150);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(110, 28);
            this.btnPath.TabIndex = 4;
            this.btnPath.Text = "경로설정";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl9.Location = new System.Drawing.Point(0, 0);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(192, 18);
            this.labelControl9.TabIndex = 0;
            this.labelControl9.Text = "QR코드 본인인증 설정";
            // 
            // txtProxyClientPath
            // 
            this.txtProxyClientPath.EditValue = "";
            this.txtProxyClientPath.Location = new System.Drawing.Point(108, 150);
            this.txtProxyClientPath.Name = "txtProxyClientPath";
            this.txtProxyClientPath.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtProxyClientPath.Properties.Appearance.Options.UseFont = true;
            this.txtProxyClientPath.Properties.AutoHeight = false;
            this.txtProxyClientPath.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtProxyClientPath.Size = new System.Drawing.Size(372, 28);
            this.txtProxyClientPath.TabIndex = 7;
            // 
            // labelControl10
            // 
            this.labelControl10.AllowHtmlString = true;
            this.labelControl10.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl10.Location = new System.Drawing.Point(0, 150);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(91, 28);
            this.labelControl10.TabIndex = 6;
            this.labelControl10.Text = "Proxy Client<br>실행파일 경로";
            // 
            // txtCertificatePasswordWaitTime
            // 
            this.txtCertificatePasswordWaitTime.EditValue = "5";
            this.txtCertificatePasswordWaitTime.Location = new System.Drawing.Point(108, 90);
            this.txtCertificatePasswordWaitTime.Name = "txtCertificatePasswordWaitTime";
            this.txtCertificatePasswordWaitTime.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCertificatePasswordWaitTime.Properties.Appearance.Options.UseFont = true;
            this.txtCertificatePasswordWaitTime.Properties.AutoHeight = false;
            this.txtCertificatePasswordWaitTime.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtCertificatePasswordWaitTime.Size = new System.Drawing.Size(372, 28);
            this.txtCertificatePasswordWaitTime.TabIndex = 7;
            // 
            // labelControl7
            // 
            this.labelControl7.AllowHtmlString = true;
            this.labelControl7.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl7.Location = new System.Drawing.Point(0, 90);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(91, 28);
            this.labelControl7.TabIndex = 6;
            this.labelControl7.Text = "패스워드입력<br>확인 대기시간";
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.AutoSize = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl18);
            this.panelControl1.Controls.Add(this.labelControl19);
            this.panelControl1.Controls.Add(this.lblRemark2);
            this.panelControl1.Controls.Add(this.labelControl17);
            this.panelControl1.Controls.Add(this.lblRemark1);
            this.panelControl1.Controls.Add(this.lblNotice);
            this.panelControl1.Controls.Add(this.lblMessage);
            this.panelControl1.Controls.Add(this.labelControl14);
            this.panelControl1.Controls.Add(this.txtJumin);
            this.panelControl1.Controls.Add(this.txtQRcode);
            this.panelControl1.Controls.Add(this.btnClear);
            this.panelControl1.Controls.Add(this.btnRefresh);
            this.panelControl1.Controls.Add(this.btnTest);
            this.panelControl1.Controls.Add(this.txtSanatoriumNumber);
            this.panelControl1.Controls.Add(this.labelControl15);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl12);
            this.panelControl1.Controls.Add(this.labelControl13);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(40, 480);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panelControl1.Size = new System.Drawing.Size(738, 317);
            this.panelControl1.TabIndex = 6;
            // 
            // labelControl18
            // 
            this.labelControl18.AllowHtmlString = true;
            this.labelControl18.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.labelControl18.Appearance.Options.UseFont = true;
            this.labelControl18.Appearance.Options.UseForeColor = true;
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl18.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl18.Location = new System.Drawing.Point(22, 266);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(668, 28);
            this.labelControl18.TabIndex = 129;
            this.labelControl18.Text = "인증서가 보이지 않을 경우 설명서의 『(유형 2) 새로 발급받은 인증서가 보이지 않아요! 』를<br>참조하여 조치해 주세요.";
            // 
            // labelControl19
            // 
            this.labelControl19.AllowHtmlString = true;
            this.labelControl19.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl19.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.labelControl19.Appearance.Options.UseFont = true;
            this.labelControl19.Appearance.Options.UseForeColor = true;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl19.Location = new System.Drawing.Point(0, 266);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(16, 14);
            this.labelControl19.TabIndex = 130;
            this.labelControl19.Text = "3.";
            // 
            // lblRemark2
            // 
            this.lblRemark2.AllowHtmlString = true;
            this.lblRemark2.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemark2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.lblRemark2.Appearance.Options.UseFont = true;
            this.lblRemark2.Appearance.Options.UseForeColor = true;
            this.lblRemark2.Appearance.Options.UseTextOptions = true;
            this.lblRemark2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRemark2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRemark2.Location = new System.Drawing.Point(22, 234);
            this.lblRemark2.Name = "lblRemark2";
            this.lblRemark2.Size = new System.Drawing.Size(555, 14);
            this.lblRemark2.TabIndex = 127;
            this.lblRemark2.Text = "ClientProxy 1.4.0.1버전 이하일 경우 <u><color=49,120,246>여기를 눌러 패치 파일을 설치해 " +
    "주세요.</color></u>.";
            this.lblRemark2.Click += new System.EventHandler(this.lblRemark2_Click);
            // 
            // labelControl17
            // 
            this.labelControl17.AllowHtmlString = true;
            this.labelControl17.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl17.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.labelControl17.Appearance.Options.UseFont = true;
            this.labelControl17.Appearance.Options.UseForeColor = true;
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl17.Location = new System.Drawing.Point(0, 234);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(16, 14);
            this.labelControl17.TabIndex = 128;
            this.labelControl17.Text = "2.";
            // 
            // lblRemark1
            // 
            this.lblRemark1.AllowHtmlString = true;
            this.lblRemark1.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemark1.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.lblRemark1.Appearance.Options.UseFont = true;
            this.lblRemark1.Appearance.Options.UseForeColor = true;
            this.lblRemark1.Appearance.Options.UseTextOptions = true;
            this.lblRemark1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRemark1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRemark1.Location = new System.Drawing.Point(22, 188);
            this.lblRemark1.Name = "lblRemark1";
            this.lblRemark1.Size = new System.Drawing.Size(588, 28);
            this.lblRemark1.TabIndex = 126;
            this.lblRemark1.Text = "QR코드 본인인증을 위해서는 수진자 자격조회 인증모듈(ClientProxy)이 설치<br>되어야 하" +
    "며 1.4.0.1버전 이상이어야 합니다. <u><color=49,120,246>설명서를 보시려면 여기를 눌러 " +
    "주세요.</color></u>";
            this.lblRemark1.Click += new System.EventHandler(this.lblRemark1_Click);
            // 
            // lblNotice
            // 
            this.lblNotice.AllowHtmlString = true;
            this.lblNotice.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblNotice.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.lblNotice.Appearance.Options.UseFont = true;
            this.lblNotice.Appearance.Options.UseForeColor = true;
            this.lblNotice.Appearance.Options.UseTextOptions = true;
            this.lblNotice.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotice.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNotice.Location = new System.Drawing.Point(0, 188);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(16, 14);
            this.lblNotice.TabIndex = 125;
            this.lblNotice.Text = "1.";
            // 
            // lblMessage
            // 
            this.lblMessage.AllowHtmlString = true;
            this.lblMessage.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage.Appearance.Options.UseFont = true;
            this.lblMessage.Appearance.Options.UseTextOptions = true;
            this.lblMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblMessage.Location = new System.Drawing.Point(108, 165);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(60, 12);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "응답메시지";
            // 
            // labelControl14
            // 
            this.labelControl14.AllowHtmlString = true;
            this.labelControl14.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl14.Location = new System.Drawing.Point(108, 105);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(234, 12);
            this.labelControl14.TabIndex = 9;
            this.labelControl14.Text = "수진자본인확인용 QR코드를 입력해주세요.";
            // 
            // txtJumin
            // 
            this.txtJumin.EditValue = "";
            this.txtJumin.Location = new System.Drawing.Point(108, 131);
            this.txtJumin.Name = "txtJumin";
            this.txtJumin.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtJumin.Properties.Appearance.Options.UseFont = true;
            this.txtJumin.Properties.AutoHeight = false;
            this.txtJumin.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtJumin.Size = new System.Drawing.Size(372, 28);
            this.txtJumin.TabIndex = 8;
            // 
            // txtQRcode
            // 
            this.txtQRcode.EditValue = "";
            this.txtQRcode.Location = new System.Drawing.Point(108, 71);
            this.txtQRcode.Name = "txtQRcode";
            this.txtQRcode.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtQRcode.Properties.Appearance.Options.UseFont = true;
            this.txtQRcode.Properties.AutoHeight = false;
            this.txtQRcode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtQRcode.Size = new System.Drawing.Size(372, 28);
            this.txtQRcode.TabIndex = 8;
            this.txtQRcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQRcode_KeyPress);
            // 
            // btnClear
            // 
            this.btnClear.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.btnClear.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnClear.Appearance.Options.UseFont = true;
            this.btnClear.Appearance.Options.UseTextOptions = true;
            this.btnClear.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnClear.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnClear.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnClear.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnClear.ImageOptions.Image = global::EMRAgent.Properties.Resources.clearpivottable_16x16;
            this.btnClear.ImageOptions.ImageToTextIndent = 5;
            this.btnClear.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnClear.Location = new System.Drawing.Point(486, 131);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(110, 28);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "응답 초기화";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.btnRefresh.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnRefresh.Appearance.Options.UseFont = true;
            this.btnRefresh.Appearance.Options.UseTextOptions = true;
            this.btnRefresh.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnRefresh.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnRefresh.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnRefresh.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnRefresh.ImageOptions.Image = global::EMRAgent.Properties.Resources.refresh_16x16;
            this.btnRefresh.ImageOptions.ImageToTextIndent = 5;
            this.btnRefresh.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRefresh.Location = new System.Drawing.Point(486, 30);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(110, 28);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "새로고침";
            // 
            // btnTest
            // 
            this.btnTest.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.btnTest.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnTest.Appearance.Options.UseFont = true;
            this.btnTest.Appearance.Options.UseTextOptions = true;
            this.btnTest.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnTest.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnTest.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnTest.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.ImageOptions.Image")));
            this.btnTest.ImageOptions.ImageToTextIndent = 5;
            this.btnTest.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnTest.Location = new System.Drawing.Point(486, 71);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(110, 28);
            this.btnTest.TabIndex = 4;
            this.btnTest.Text = "본인인증";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // txtSanatoriumNumber
            // 
            this.txtSanatoriumNumber.EditValue = "";
            this.txtSanatoriumNumber.Location = new System.Drawing.Point(108, 30);
            this.txtSanatoriumNumber.Name = "txtSanatoriumNumber";
            this.txtSanatoriumNumber.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtSanatoriumNumber.Properties.Appearance.Options.UseFont = true;
            this.txtSanatoriumNumber.Properties.AutoHeight = false;
            this.txtSanatoriumNumber.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSanatoriumNumber.Size = new System.Drawing.Size(372, 28);
            this.txtSanatoriumNumber.TabIndex = 7;
            // 
            // labelControl15
            // 
            this.labelControl15.AllowHtmlString = true;
            this.labelControl15.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl15.Appearance.Options.UseFont = true;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl15.Location = new System.Drawing.Point(0, 138);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(56, 14);
            this.labelControl15.TabIndex = 6;
            this.labelControl15.Text = "응답결과";
            // 
            // labelControl3
            // 
            this.labelControl3.AllowHtmlString = true;
            this.labelControl3.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl3.Location = new System.Drawing.Point(0, 78);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(42, 14);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "QRCode";
            // 
            // labelControl12
            // 
            this.labelControl12.AllowHtmlString = true;
            this.labelControl12.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl12.Location = new System.Drawing.Point(0, 30);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(98, 28);
            this.labelControl12.TabIndex = 6;
            this.labelControl12.Text = "요양기관<br>번호(읽기전용)";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl13.Location = new System.Drawing.Point(0, 0);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(211, 18);
            this.labelControl13.TabIndex = 0;
            this.labelControl13.Text = "QR코드 본인인증 테스트";
            // 
            // UcEasyDeskServerSetting
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Name = "UcEasyDeskServerSetting";
            this.Padding = new System.Windows.Forms.Padding(40, 40, 40, 0);
            this.Size = new System.Drawing.Size(818, 855);
            this.Load += new System.EventHandler(this.UcEasyDeskServerSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCallPatientCheckInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWaitingListSendInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHosptalInfoUpdateInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProxyClientPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatePasswordWaitTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJumin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQRcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSanatoriumNumber.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
