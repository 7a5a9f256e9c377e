namespace EMRAgent.UC
{
    partial class UcCIDSetting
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
            this.lvCalls = new System.Windows.Forms.ListView();
            this.colKind = new System.Windows.Forms.ColumnHeader();
            this.colPhone = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.colMemoDate = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvCalls
            // 
            this.lvCalls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colKind,
            this.colPhone,
            this.colDate,
            this.colMemoDate});
            this.lvCalls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvCalls.FullRowSelect = true;
            this.lvCalls.Name = "lvCalls";
            this.lvCalls.View = System.Windows.Forms.View.Details;
            // 
            // colKind
            // 
            this.colKind.Text = "구분";
            this.colKind.Width = 120;
            // 
            // colPhone
            // 
            this.colPhone.Text = "상대방 번호";
            this.colPhone.Width = 160;
            // 
            // colDate
            // 
            this.colDate.Text = "일시";
            this.colDate.Width = 180;
            // 
            // colMemoDate
            // 
            this.colMemoDate.Text = "메모 일시";
            this.colMemoDate.Width = 220;
            // 
            // UcCIDSetting
            // 
            this.Controls.Add(this.lvCalls);
            this.Name = "UcCIDSetting";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView lvCalls;
        private System.Windows.Forms.ColumnHeader colKind;
        private System.Windows.Forms.ColumnHeader colPhone;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colMemoDate;
    }
}
