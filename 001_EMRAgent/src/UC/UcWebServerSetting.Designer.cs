namespace EMRAgent.UC
{
    partial class UcWebServerSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panEMRAgent = new DevExpress.XtraEditors.PanelControl();
            this.btnAddFirewall = new DevExpress.XtraEditors.SimpleButton();
            this.btnAgentTest = new DevExpress.XtraEditors.SimpleButton();
            this.btnStop = new DevExpress.XtraEditors.SimpleButton();
            this.btnStart = new DevExpress.XtraEditors.SimpleButton();
            this.chkFixedIP = new DevExpress.XtraEditors.CheckEdit();
            this.txtServerPort = new DevExpress.XtraEditors.TextEdit();
            this.txtServerIP = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblAgentConnect = new DevExpress.XtraEditors.LabelControl();
            this.lblServerState = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.panHospital = new DevExpress.XtraEditors.PanelControl();
            this.btnEMRTest = new DevExpress.XtraEditors.SimpleButton();
            this.txtEMRPort = new DevExpress.XtraEditors.TextEdit();
            this.txtEMRIp = new DevExpress.XtraEditors.TextEdit();
            this.lblEMRServerPort = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.lblEMRConnect = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.cboEMRPrograms = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panEasyDesk = new DevExpress.XtraEditors.PanelControl();
            this.chkAutoStart = new DevExpress.XtraEditors.ToggleSwitch();
            this.btnCRMTest = new DevExpress.XtraEditors.SimpleButton();
            this.lblCRMConnect = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.cboCRMServices = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panEMRAgent)).BeginInit();
            this.panEMRAgent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixedIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panHospital)).BeginInit();
            this.panHospital.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEMRPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEMRIp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEMRPrograms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panEasyDesk)).BeginInit();
            this.panEasyDesk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboCRMServices.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            this.labelControl2.AllowHtmlString = true;
            this.labelControl2.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl2.Location = new System.Drawing.Point(0, 37);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(63, 14);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Server IP";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl1.Location = new System.Drawing.Point(0, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(138, 18);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "WebServer 설정";
            // 
            // panEMRAgent
            // 
            this.panEMRAgent.Appearance.BackColor = System.Drawing.Color.White;
            this.panEMRAgent.Appearance.Options.UseBackColor = true;
            this.panEMRAgent.AutoSize = true;
            this.panEMRAgent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panEMRAgent.Controls.Add(this.btnAddFirewall);
            this.panEMRAgent.Controls.Add(this.btnAgentTest);
            this.panEMRAgent.Controls.Add(this.btnStop);
            this.panEMRAgent.Controls.Add(this.btnStart);
            this.panEMRAgent.Controls.Add(this.chkFixedIP);
            this.panEMRAgent.Controls.Add(this.txtServerPort);
            this.panEMRAgent.Controls.Add(this.txtServerIP);
            this.panEMRAgent.Controls.Add(this.labelControl5);
            this.panEMRAgent.Controls.Add(this.labelControl3);
            this.panEMRAgent.Controls.Add(this.lblAgentConnect);
            this.panEMRAgent.Controls.Add(this.lblServerState);
            this.panEMRAgent.Controls.Add(this.labelControl7);
            this.panEMRAgent.Controls.Add(this.labelControl22);
            this.panEMRAgent.Controls.Add(this.labelControl6);
            this.panEMRAgent.Controls.Add(this.labelControl4);
            this.panEMRAgent.Controls.Add(this.labelControl2);
            this.panEMRAgent.Controls.Add(this.labelControl1);
            this.panEMRAgent.Dock = System.Windows.Forms.DockStyle.Top;
            this.panEMRAgent.Location = new System.Drawing.Point(40, 172);
            this.panEMRAgent.Name = "panEMRAgent";
            this.panEMRAgent.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panEMRAgent.Size = new System.Drawing.Size(738, 256);
            this.panEMRAgent.TabIndex = 1;
            // 
            // btnAddFirewall
            // 
            this.btnAddFirewall.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnAddFirewall.Appearance.Options.UseFont = true;
            this.btnAddFirewall.Appearance.Options.UseTextOptions = true;
            this.btnAddFirewall.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnAddFirewall.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnAddFirewall.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnAddFirewall.ImageOptions.Image = global::EMRAgent.Properties.Resources.bopermission_16x16;
            this.btnAddFirewall.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnAddFirewall.ImageOptions.ImageToTextIndent = 5;
            this.btnAddFirewall.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAddFirewall.Location = new System.Drawing.Point(370, 183);
            this.btnAddFirewall.Name = "btnAddFirewall";
            this.btnAddFirewall.Size = new System.Drawing.Size(110, 28);
            this.btnAddFirewall.TabIndex = 4;
            this.btnAddFirewall.Text = "방화벽허용";
            this.btnAddFirewall.Click += new System.EventHandler(this.BtnAddFirewall_Click);
            // 
            // btnAgentTest
            // 
            this.btnAgentTest.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnAgentTest.Appearance.Options.UseFont = true;
            this.btnAgentTest.Appearance.Options.UseTextOptions = true;
            this.btnAgentTest.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnAgentTest.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnAgentTest.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnAgentTest.ImageOptions.Image = global::EMRAgent.Properties.Resources.wifi_16x16;
            this.btnAgentTest.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnAgentTest.ImageOptions.ImageToTextIndent = 5;
            this.btnAgentTest.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAgentTest.Location = new System.Drawing.Point(254, 183);
            this.btnAgentTest.Name = "btnAgentTest";
            this.btnAgentTest.Size = new System.Drawing.Size(110, 28);
            this.btnAgentTest.TabIndex = 4;
            this.btnAgentTest.Text = "연결TEST";
            this.btnAgentTest.Click += new System.EventHandler(this.BtnAgentTest_Click);
            // 
            // btnStop
            // 
            this.btnStop.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnStop.Appearance.Options.UseFont = true;
            this.btnStop.Appearance.Options.UseTextOptions = true;
            this.btnStop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnStop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnStop.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStop.ImageOptions.Image = global::EMRAgent.Properties.Resources.stop_32x32;
            this.btnStop.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnStop.ImageOptions.ImageToTextIndent = 5;
            this.btnStop.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnStop.Location = new System.Drawing.Point(370, 143);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(110, 28);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnStart.Appearance.Options.UseFont = true;
            this.btnStart.Appearance.Options.UseTextOptions = true;
            this.btnStart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnStart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnStart.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStart.ImageOptions.Image = global::EMRAgent.Properties.Resources.next_32x32;
            this.btnStart.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnStart.ImageOptions.ImageToTextIndent = 5;
            this.btnStart.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnStart.Location = new System.Drawing.Point(254, 143);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(110, 28);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.BtnStart_Click);
            // 
            // chkFixedIP
            // 
            this.chkFixedIP.Location = new System.Drawing.Point(486, 35);
            this.chkFixedIP.Name = "chkFixedIP";
            this.chkFixedIP.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkFixedIP.Properties.Appearance.Options.UseFont = true;
            this.chkFixedIP.Properties.Caption = "고정아이피";
            this.chkFixedIP.Size = new System.Drawing.Size(104, 19);
            this.chkFixedIP.TabIndex = 3;
            this.chkFixedIP.CheckedChanged += new System.EventHandler(this.ChkFixedIP_CheckedChanged);
            // 
            // txtServerPort
            // 
            this.txtServerPort.EditValue = "65051";
            this.txtServerPort.Location = new System.Drawing.Point(108, 90);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtServerPort.Properties.Appearance.Options.UseFont = true;
            this.txtServerPort.Properties.AutoHeight = false;
            this.txtServerPort.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtServerPort.Size = new System.Drawing.Size(372, 28);
            this.txtServerPort.TabIndex = 2;
            // 
            // txtServerIP
            // 
            this.txtServerIP.Location = new System.Drawing.Point(108, 30);
            this.txtServerIP.Name = "txtServerIP";
            this.txtServerIP.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtServerIP.Properties.Appearance.Options.UseFont = true;
            this.txtServerIP.Properties.AutoHeight = false;
            this.txtServerIP.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtServerIP.Size = new System.Drawing.Size(372, 28);
            this.txtServerIP.TabIndex = 2;
            this.txtServerIP.EditValueChanged += new System.EventHandler(this.TxtServerIP_EditValueChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.AllowHtmlString = true;
            this.labelControl5.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl5.Location = new System.Drawing.Point(108, 124);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(246, 12);
            this.labelControl5.TabIndex = 1;
            this.labelControl5.Text = "Web Server 포트 번호입니다. 기본값(65051)";
            // 
            // labelControl3
            // 
            this.labelControl3.AllowHtmlString = true;
            this.labelControl3.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl3.Location = new System.Drawing.Point(108, 64);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(504, 12);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "현재 PC의 공인 IP 주소이며 고정 IP Or 도메인 주소가 있을 경우에만 수정이 가능합니다.";
            // 
            // lblAgentConnect
            // 
            this.lblAgentConnect.AllowHtmlString = true;
            this.lblAgentConnect.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblAgentConnect.Appearance.Options.UseFont = true;
            this.lblAgentConnect.Appearance.Options.UseTextOptions = true;
            this.lblAgentConnect.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAgentConnect.Location = new System.Drawing.Point(108, 190);
            this.lblAgentConnect.Name = "lblAgentConnect";
            this.lblAgentConnect.Size = new System.Drawing.Size(76, 14);
            this.lblAgentConnect.TabIndex = 1;
            this.lblAgentConnect.Text = "연결 안 됨";
            // 
            // lblServerState
            // 
            this.lblServerState.AllowHtmlString = true;
            this.lblServerState.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblServerState.Appearance.Options.UseFont = true;
            this.lblServerState.Appearance.Options.UseTextOptions = true;
            this.lblServerState.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblServerState.Location = new System.Drawing.Point(108, 150);
            this.lblServerState.Name = "lblServerState";
            this.lblServerState.Size = new System.Drawing.Size(45, 14);
            this.lblServerState.TabIndex = 1;
            this.lblServerState.Text = "중지됨";
            // 
            // labelControl7
            // 
            this.labelControl7.AllowHtmlString = true;
            this.labelControl7.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl7.Location = new System.Drawing.Point(0, 190);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(56, 14);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "접속상태";
            // 
            // labelControl22
            // 
            this.labelControl22.AllowHtmlString = true;
            this.labelControl22.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl22.Appearance.Options.UseFont = true;
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl22.Location = new System.Drawing.Point(0, 219);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(595, 14);
            this.labelControl22.TabIndex = 1;
            this.labelControl22.Text = "※ Server Port를 방화벽에 허용해야 하며 공유기에 포트포워딩을 설정해야 합니다.";
            // 
            // labelControl6
            // 
            this.labelControl6.AllowHtmlString = true;
            this.labelControl6.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl6.Location = new System.Drawing.Point(0, 150);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(77, 14);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Server 상태";
            // 
            // labelControl4
            // 
            this.labelControl4.AllowHtmlString = true;
            this.labelControl4.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl4.Location = new System.Drawing.Point(0, 97);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(77, 14);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Server Port";
            // 
            // panHospital
            // 
            this.panHospital.Appearance.BackColor = System.Drawing.Color.White;
            this.panHospital.Appearance.Options.UseBackColor = true;
            this.panHospital.AutoSize = true;
            this.panHospital.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panHospital.Controls.Add(this.btnEMRTest);
            this.panHospital.Controls.Add(this.txtEMRPort);
            this.panHospital.Controls.Add(this.txtEMRIp);
            this.panHospital.Controls.Add(this.lblEMRServerPort);
            this.panHospital.Controls.Add(this.labelControl8);
            this.panHospital.Controls.Add(this.lblEMRConnect);
            this.panHospital.Controls.Add(this.labelControl10);
            this.panHospital.Controls.Add(this.labelControl11);
            this.panHospital.Controls.Add(this.labelControl14);
            this.panHospital.Controls.Add(this.labelControl12);
            this.panHospital.Controls.Add(this.labelControl13);
            this.panHospital.Controls.Add(this.cboEMRPrograms);
            this.panHospital.Dock = System.Windows.Forms.DockStyle.Top;
            this.panHospital.Location = new System.Drawing.Point(40, 428);
            this.panHospital.Name = "panHospital";
            this.panHospital.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panHospital.Size = new System.Drawing.Size(738, 230);
            this.panHospital.TabIndex = 2;
            // 
            // btnEMRTest
            // 
            this.btnEMRTest.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnEMRTest.Appearance.Options.UseFont = true;
            this.btnEMRTest.Appearance.Options.UseTextOptions = true;
            this.btnEMRTest.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnEMRTest.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnEMRTest.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnEMRTest.ImageOptions.Image = global::EMRAgent.Properties.Resources.wifi_16x16;
            this.btnEMRTest.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnEMRTest.ImageOptions.ImageToTextIndent = 5;
            this.btnEMRTest.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnEMRTest.Location = new System.Drawing.Point(370, 179);
            this.btnEMRTest.Name = "btnEMRTest";
            this.btnEMRTest.Size = new System.Drawing.Size(110, 28);
            this.btnEMRTest.TabIndex = 4;
            this.btnEMRTest.Text = "연결TEST";
            this.btnEMRTest.Click += new System.EventHandler(this.BtnEMRTest_Click);
            // 
            // txtEMRPort
            // 
            this.txtEMRPort.EditValue = "";
            this.txtEMRPort.Location = new System.Drawing.Point(108, 126);
            this.txtEMRPort.Name = "txtEMRPort";
            this.txtEMRPort.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEMRPort.Properties.Appearance.Options.UseFont = true;
            this.txtEMRPort.Properties.AutoHeight = false;
            this.txtEMRPort.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtEMRPort.Size = new System.Drawing.Size(372, 28);
            this.txtEMRPort.TabIndex = 2;
            // 
            // txtEMRIp
            // 
            this.txtEMRIp.Location = new System.Drawing.Point(108, 70);
            this.txtEMRIp.Name = "txtEMRIp";
            this.txtEMRIp.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEMRIp.Properties.Appearance.Options.UseFont = true;
            this.txtEMRIp.Properties.AutoHeight = false;
            this.txtEMRIp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtEMRIp.Size = new System.Drawing.Size(372, 28);
            this.txtEMRIp.TabIndex = 2;
            // 
            // lblEMRServerPort
            // 
            this.lblEMRServerPort.AllowHtmlString = true;
            this.lblEMRServerPort.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblEMRServerPort.Appearance.Options.UseFont = true;
            this.lblEMRServerPort.Appearance.Options.UseTextOptions = true;
            this.lblEMRServerPort.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblEMRServerPort.Location = new System.Drawing.Point(108, 160);
            this.lblEMRServerPort.Name = "lblEMRServerPort";
            this.lblEMRServerPort.Size = new System.Drawing.Size(300, 12);
            this.lblEMRServerPort.TabIndex = 1;
            this.lblEMRServerPort.Text = "EMR DB서버 OR API서버의 포트 번호를 입력해 주세요.";
            // 
            // labelControl8
            // 
            this.labelControl8.AllowHtmlString = true;
            this.labelControl8.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl8.Appearance.Options.UseFont = true;
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl8.Location = new System.Drawing.Point(108, 104);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(312, 12);
            this.labelControl8.TabIndex = 1;
            this.labelControl8.Text = "EMR DB서버 OR API서버의 아이피 주소를 입력해 주세요.";
            // 
            // lblEMRConnect
            // 
            this.lblEMRConnect.AllowHtmlString = true;
            this.lblEMRConnect.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblEMRConnect.Appearance.Options.UseFont = true;
            this.lblEMRConnect.Appearance.Options.UseTextOptions = true;
            this.lblEMRConnect.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblEMRConnect.Location = new System.Drawing.Point(108, 186);
            this.lblEMRConnect.Name = "lblEMRConnect";
            this.lblEMRConnect.Size = new System.Drawing.Size(76, 14);
            this.lblEMRConnect.TabIndex = 1;
            this.lblEMRConnect.Text = "연결 안 됨";
            // 
            // labelControl10
            // 
            this.labelControl10.AllowHtmlString = true;
            this.labelControl10.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl10.Location = new System.Drawing.Point(0, 186);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(56, 14);
            this.labelControl10.TabIndex = 1;
            this.labelControl10.Text = "접속상태";
            // 
            // labelControl11
            // 
            this.labelControl11.AllowHtmlString = true;
            this.labelControl11.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl11.Appearance.Options.UseFont = true;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl11.Location = new System.Drawing.Point(0, 126);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(77, 28);
            this.labelControl11.TabIndex = 1;
            this.labelControl11.Text = "EMR<br>Server Port";
            // 
            // labelControl14
            // 
            this.labelControl14.AllowHtmlString = true;
            this.labelControl14.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl14.Location = new System.Drawing.Point(0, 37);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(84, 14);
            this.labelControl14.TabIndex = 1;
            this.labelControl14.Text = "EMR 프로그램";
            // 
            // labelControl12
            // 
            this.labelControl12.AllowHtmlString = true;
            this.labelControl12.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl12.Location = new System.Drawing.Point(0, 70);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(63, 28);
            this.labelControl12.TabIndex = 1;
            this.labelControl12.Text = "EMR<br>Server IP";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl13.Location = new System.Drawing.Point(0, 0);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(148, 18);
            this.labelControl13.TabIndex = 0;
            this.labelControl13.Text = "EMR Server 설정";
            // 
            // cboEMRPrograms
            // 
            this.cboEMRPrograms.Location = new System.Drawing.Point(108, 30);
            this.cboEMRPrograms.Name = "cboEMRPrograms";
            this.cboEMRPrograms.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboEMRPrograms.Properties.Appearance.Options.UseFont = true;
            this.cboEMRPrograms.Properties.AppearanceDropDown.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboEMRPrograms.Properties.AppearanceDropDown.Options.UseFont = true;
            this.cboEMRPrograms.Properties.AppearanceFocused.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboEMRPrograms.Properties.AppearanceFocused.Options.UseFont = true;
            this.cboEMRPrograms.Properties.AppearanceItemSelected.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboEMRPrograms.Properties.AppearanceItemSelected.Options.UseFont = true;
            this.cboEMRPrograms.Properties.AutoHeight = false;
            this.cboEMRPrograms.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.cboEMRPrograms.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboEMRPrograms.Properties.SelectedIndexChanged += new System.EventHandler(this.CboEMRPrograms_Properties_SelectedIndexChanged);
            this.cboEMRPrograms.Size = new System.Drawing.Size(372, 28);
            this.cboEMRPrograms.TabIndex = 5;
            // 
            // panEasyDesk
            // 
            this.panEasyDesk.Appearance.BackColor = System.Drawing.Color.White;
            this.panEasyDesk.Appearance.Options.UseBackColor = true;
            this.panEasyDesk.AutoSize = true;
            this.panEasyDesk.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panEasyDesk.Controls.Add(this.chkAutoStart);
            this.panEasyDesk.Controls.Add(this.btnCRMTest);
            this.panEasyDesk.Controls.Add(this.lblCRMConnect);
            this.panEasyDesk.Controls.Add(this.labelControl9);
            this.panEasyDesk.Controls.Add(this.labelControl19);
            this.panEasyDesk.Controls.Add(this.labelControl21);
            this.panEasyDesk.Controls.Add(this.cboCRMServices);
            this.panEasyDesk.Dock = System.Windows.Forms.DockStyle.Top;
            this.panEasyDesk.Location = new System.Drawing.Point(40, 40);
            this.panEasyDesk.Name = "panEasyDesk";
            this.panEasyDesk.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panEasyDesk.Size = new System.Drawing.Size(738, 132);
            this.panEasyDesk.TabIndex = 4;
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.Location = new System.Drawing.Point(106, 86);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.chkAutoStart.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkAutoStart.Properties.Appearance.Options.UseFont = true;
            this.chkAutoStart.Properties.Appearance.Options.UseForeColor = true;
            this.chkAutoStart.Properties.Appearance.Options.UseTextOptions = true;
            this.chkAutoStart.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkAutoStart.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.chkAutoStart.Properties.GlyphVerticalAlignment = DevExpress.Utils.VertAlignment.Center;
            this.chkAutoStart.Properties.LookAndFeel.SkinName = "Office 2019 Colorful";
            this.chkAutoStart.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.chkAutoStart.Properties.OffText = "자동실행 안 함";
            this.chkAutoStart.Properties.OnText = "자동실행";
            this.chkAutoStart.Size = new System.Drawing.Size(154, 18);
            this.chkAutoStart.TabIndex = 7;
            // 
            // btnCRMTest
            // 
            this.btnCRMTest.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnCRMTest.Appearance.Options.UseFont = true;
            this.btnCRMTest.Appearance.Options.UseTextOptions = true;
            this.btnCRMTest.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnCRMTest.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnCRMTest.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCRMTest.ImageOptions.Image = global::EMRAgent.Properties.Resources.wifi_16x16;
            this.btnCRMTest.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnCRMTest.ImageOptions.ImageToTextIndent = 5;
            this.btnCRMTest.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnCRMTest.Location = new System.Drawing.Point(486, 30);
            this.btnCRMTest.Name = "btnCRMTest";
            this.btnCRMTest.Size = new System.Drawing.Size(110, 28);
            this.btnCRMTest.TabIndex = 4;
            this.btnCRMTest.Text = "연결TEST";
            this.btnCRMTest.Click += new System.EventHandler(this.btnCRMTest_Click);
            // 
            // lblCRMConnect
            // 
            this.lblCRMConnect.AllowHtmlString = true;
            this.lblCRMConnect.Appearance.Font = new System.Drawing.Font("돋움체", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCRMConnect.Appearance.Options.UseFont = true;
            this.lblCRMConnect.Appearance.Options.UseTextOptions = true;
            this.lblCRMConnect.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCRMConnect.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCRMConnect.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCRMConnect.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCRMConnect.Location = new System.Drawing.Point(108, 64);
            this.lblCRMConnect.Name = "lblCRMConnect";
            this.lblCRMConnect.Size = new System.Drawing.Size(488, 14);
            this.lblCRMConnect.TabIndex = 1;
            this.lblCRMConnect.Text = "연결 안 됨";
            // 
            // labelControl9
            // 
            this.labelControl9.AllowHtmlString = true;
            this.labelControl9.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl9.Location = new System.Drawing.Point(3, 81);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(91, 28);
            this.labelControl9.TabIndex = 1;
            this.labelControl9.Text = "윈도우 시작시<br>자동실행";
            // 
            // labelControl19
            // 
            this.labelControl19.AllowHtmlString = true;
            this.labelControl19.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl19.Appearance.Options.UseFont = true;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl19.Location = new System.Drawing.Point(0, 30);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(56, 28);
            this.labelControl19.TabIndex = 1;
            this.labelControl19.Text = "EasyDesk<br>서비스";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Font = new System.Drawing.Font("돋움체", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.labelControl21.Appearance.Options.UseFont = true;
            this.labelControl21.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl21.Location = new System.Drawing.Point(0, 0);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(198, 18);
            this.labelControl21.TabIndex = 0;
            this.labelControl21.Text = "EasyDesk Server 설정";
            // 
            // cboCRMServices
            // 
            this.cboCRMServices.Location = new System.Drawing.Point(108, 30);
            this.cboCRMServices.Name = "cboCRMServices";
            this.cboCRMServices.Properties.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCRMServices.Properties.Appearance.Options.UseFont = true;
            this.cboCRMServices.Properties.AppearanceDropDown.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCRMServices.Properties.AppearanceDropDown.Options.UseFont = true;
            this.cboCRMServices.Properties.AppearanceFocused.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCRMServices.Properties.AppearanceFocused.Options.UseFont = true;
            this.cboCRMServices.Properties.AppearanceItemSelected.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCRMServices.Properties.AppearanceItemSelected.Options.UseFont = true;
            this.cboCRMServices.Properties.AutoHeight = false;
            this.cboCRMServices.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.cboCRMServices.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboCRMServices.Size = new System.Drawing.Size(372, 28);
            this.cboCRMServices.TabIndex = 5;
            this.cboCRMServices.SelectedIndexChanged += new System.EventHandler(this.cboCRMServices_SelectedIndexChanged);
            // 
            // UcWebServerSetting
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panHospital);
            this.Controls.Add(this.panEMRAgent);
            this.Controls.Add(this.panEasyDesk);
            this.Name = "UcWebServerSetting";
            this.Padding = new System.Windows.Forms.Padding(40, 40, 40, 0);
            this.Size = new System.Drawing.Size(818, 788);
            this.Load += new System.EventHandler(this.UcWebServerSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panEMRAgent)).EndInit();
            this.panEMRAgent.ResumeLayout(false);
            this.panEMRAgent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixedIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panHospital)).EndInit();
            this.panHospital.ResumeLayout(false);
            this.panHospital.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEMRPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEMRIp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEMRPrograms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panEasyDesk)).EndInit();
            this.panEasyDesk.ResumeLayout(false);
            this.panEasyDesk.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboCRMServices.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panEMRAgent;
        private DevExpress.XtraEditors.TextEdit txtServerIP;
        private DevExpress.XtraEditors.TextEdit txtServerPort;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit chkFixedIP;
        private DevExpress.XtraEditors.SimpleButton btnStop;
        private DevExpress.XtraEditors.SimpleButton btnStart;
        private DevExpress.XtraEditors.LabelControl lblServerState;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.PanelControl panHospital;
        private DevExpress.XtraEditors.TextEdit txtEMRPort;
        private DevExpress.XtraEditors.LabelControl lblEMRServerPort;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl lblEMRConnect;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtEMRIp;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.ComboBoxEdit cboEMRPrograms;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.SimpleButton btnAgentTest;
        private DevExpress.XtraEditors.SimpleButton btnEMRTest;
        private DevExpress.XtraEditors.LabelControl lblAgentConnect;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SimpleButton btnAddFirewall;
        private DevExpress.XtraEditors.PanelControl panEasyDesk;
        private DevExpress.XtraEditors.ToggleSwitch chkAutoStart;
        private DevExpress.XtraEditors.SimpleButton btnCRMTest;
        private DevExpress.XtraEditors.LabelControl lblCRMConnect;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.ComboBoxEdit cboCRMServices;
        private DevExpress.XtraEditors.LabelControl labelControl9;
    }
}
