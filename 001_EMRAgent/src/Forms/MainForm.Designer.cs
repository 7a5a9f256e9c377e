namespace EMRAgent.Forms
{
	partial class MainForm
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.fdContainer = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer();
			this.panSaveZone = new DevExpress.XtraEditors.PanelControl();
			this.btnExit = new DevExpress.XtraEditors.SimpleButton();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.acccMainForm = new DevExpress.XtraBars.Navigation.AccordionControl();
			this.acceMonitor = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.acceWebServer = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.acceUcEasyDeskServer = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.acceCID = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.fluentDesignFormControl1 = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl();
			((System.ComponentModel.ISupportInitialize)(this.panSaveZone)).BeginInit();
			this.panSaveZone.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.acccMainForm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// fdContainer
			// 
			this.fdContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fdContainer.Location = new System.Drawing.Point(254, 27);
			this.fdContainer.Name = "fdContainer";
			this.fdContainer.Size = new System.Drawing.Size(760, 680);
			this.fdContainer.TabIndex = 0;
			// 
			// panSaveZone
			// 
			this.panSaveZone.Appearance.BackColor = System.Drawing.Color.White;
			this.panSaveZone.Appearance.BackColor2 = System.Drawing.Color.White;
			this.panSaveZone.Appearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.panSaveZone.Appearance.Options.UseBackColor = true;
			this.panSaveZone.Appearance.Options.UseBorderColor = true;
			this.panSaveZone.AutoSize = true;
			this.panSaveZone.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panSaveZone.Controls.Add(this.btnExit);
			this.panSaveZone.Controls.Add(this.btnSave);
			this.panSaveZone.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panSaveZone.Location = new System.Drawing.Point(254, 707);
			this.panSaveZone.Name = "panSaveZone";
			this.panSaveZone.Padding = new System.Windows.Forms.Padding(0, 0, 40, 5);
			this.panSaveZone.Size = new System.Drawing.Size(760, 56);
			this.panSaveZone.TabIndex = 3;
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.btnExit.Appearance.Options.UseFont = true;
			this.btnExit.Appearance.Options.UseTextOptions = true;
			this.btnExit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.btnExit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.btnExit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.btnExit.ImageOptions.Image = global::EMRAgent.Properties.Resources.cancel_32x321;
			this.btnExit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.btnExit.Location = new System.Drawing.Point(595, 11);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(122, 37);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "종  료";
			this.btnExit.Click += new System.EventHandler(this.BtnExit_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Appearance.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.btnSave.Appearance.Options.UseFont = true;
			this.btnSave.Appearance.Options.UseTextOptions = true;
			this.btnSave.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.btnSave.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.btnSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.btnSave.ImageOptions.Image = global::EMRAgent.Properties.Resources.save_32x32;
			this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.btnSave.Location = new System.Drawing.Point(467, 11);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(122, 37);
			this.btnSave.TabIndex = 6;
			this.btnSave.Text = "저  장";
			this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// acccMainForm
			// 
			this.acccMainForm.AllowItemSelection = true;
			this.acccMainForm.Appearance.AccordionControl.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.acccMainForm.Appearance.AccordionControl.Options.UseFont = true;
			this.acccMainForm.Appearance.Item.Disabled.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.acccMainForm.Appearance.Item.Disabled.Options.UseFont = true;
			this.acccMainForm.Appearance.Item.Hovered.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.acccMainForm.Appearance.Item.Hovered.Options.UseFont = true;
			this.acccMainForm.Appearance.Item.Normal.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.acccMainForm.Appearance.Item.Normal.Options.UseFont = true;
			this.acccMainForm.Appearance.Item.Pressed.Font = new System.Drawing.Font("돋움체", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.acccMainForm.Appearance.Item.Pressed.Options.UseFont = true;
			this.acccMainForm.Dock = System.Windows.Forms.DockStyle.Left;
			this.acccMainForm.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
			this.acceMonitor,
			this.acceWebServer,
			this.acceUcEasyDeskServer,
			this.acceCID});
			this.acccMainForm.Location = new System.Drawing.Point(0, 27);
			this.acccMainForm.Name = "acccMainForm";
			this.acccMainForm.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
			this.acccMainForm.Size = new System.Drawing.Size(254, 736);
			this.acccMainForm.TabIndex = 1;
			this.acccMainForm.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
			this.acccMainForm.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.AcccMainForm_SelectedElementChanged);
			// 
			// acceMonitor
			// 
			this.acceMonitor.Height = 50;
			this.acceMonitor.Name = "acceMonitor";
			this.acceMonitor.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.acceMonitor.Tag = "UcMonitor";
			this.acceMonitor.Text = "API 모니터";
			// 
			// acceWebServer
			// 
			this.acceWebServer.Height = 50;
			this.acceWebServer.Name = "acceWebServer";
			this.acceWebServer.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.acceWebServer.Tag = "UcWebServerSetting";
			this.acceWebServer.Text = "Server 설정";
			// 
			// acceUcEasyDeskServer
			// 
			this.acceUcEasyDeskServer.Height = 50;
			this.acceUcEasyDeskServer.Name = "acceUcEasyDeskServer";
			this.acceUcEasyDeskServer.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.acceUcEasyDeskServer.Tag = "UcEasyDeskServerSetting";
			this.acceUcEasyDeskServer.Text = "일반 설정";
			this.acceUcEasyDeskServer.Click += new System.EventHandler(this.acceUcEasyDeskServer_Click);
			// 
			// acceCID
			// 
			this.acceCID.Height = 50;
			this.acceCID.Name = "acceCID";
			this.acceCID.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.acceCID.Tag = "UcCIDSetting";
			this.acceCID.Text = "발신번호표시(CID) 설정";
			this.acceCID.Visible = false;
			// 
			// fluentDesignFormControl1
			// 
			this.fluentDesignFormControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fluentDesignFormControl1.FluentDesignForm = this;
			this.fluentDesignFormControl1.Location = new System.Drawing.Point(0, 0);
			this.fluentDesignFormControl1.Name = "fluentDesignFormControl1";
			this.fluentDesignFormControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fluentDesignFormControl1.Size = new System.Drawing.Size(1014, 27);
			this.fluentDesignFormControl1.TabIndex = 2;
			this.fluentDesignFormControl1.TabStop = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1014, 763);
			this.ControlContainer = this.fdContainer;
			this.Controls.Add(this.fdContainer);
			this.Controls.Add(this.panSaveZone);
			this.Controls.Add(this.acccMainForm);
			this.Controls.Add(this.fluentDesignFormControl1);
			this.FluentDesignFormControl = this.fluentDesignFormControl1;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.NavigationControl = this.acccMainForm;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "m";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.panSaveZone)).EndInit();
			this.panSaveZone.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.acccMainForm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer fdContainer;
		private DevExpress.XtraBars.Navigation.AccordionControl acccMainForm;
		private DevExpress.XtraBars.Navigation.AccordionControlElement acceMonitor;
		private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl fluentDesignFormControl1;
		private DevExpress.XtraBars.Navigation.AccordionControlElement acceWebServer;
		private DevExpress.XtraBars.Navigation.AccordionControlElement acceCID;
		private DevExpress.XtraBars.Navigation.AccordionControlElement acceUcEasyDeskServer;
		private DevExpress.XtraEditors.PanelControl panSaveZone;
		private DevExpress.XtraEditors.SimpleButton btnExit;
		private DevExpress.XtraEditors.SimpleButton btnSave;
	}
}
