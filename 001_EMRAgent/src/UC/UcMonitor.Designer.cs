namespace EMRAgent.UC
{
    partial class UcMonitor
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
            this.lblServerState = new DevExpress.XtraEditors.LabelControl();
            this.txtLogger = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lblServerState
            // 
            this.lblServerState.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblServerState.Name = "lblServerState";
            this.lblServerState.Padding = new System.Windows.Forms.Padding(10);
            this.lblServerState.Size = new System.Drawing.Size(800, 40);
            this.lblServerState.Text = "WebServer 중지됨";
            // 
            // txtLogger
            // 
            this.txtLogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogger.Name = "txtLogger";
            this.txtLogger.ReadOnly = true;
            this.txtLogger.Text = "";
            // 
            // UcMonitor
            // 
            this.Controls.Add(this.txtLogger);
            this.Controls.Add(this.lblServerState);
            this.Name = "UcMonitor";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblServerState;
        public System.Windows.Forms.RichTextBox txtLogger;
    }
}
