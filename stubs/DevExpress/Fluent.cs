// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.XtraBars.FluentDesignSystem — FluentDesignForm (a Form), FluentDesignFormContainer (the
// panel the pages are added to) and FluentDesignFormControl (a thin title bar showing the form's text).

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.FluentDesignSystem
{
    /// <summary>The form; the parts it is given are kept only, the designer places them itself.</summary>
    public class FluentDesignForm : XtraForm
    {
        public FluentDesignFormContainer ControlContainer { get; set; }

        public AccordionControl NavigationControl { get; set; }

        public FluentDesignFormControl FluentDesignFormControl { get; set; }
    }

    /// <summary>The pages' panel. A page added with Dock None is docked to fill it.</summary>
    public class FluentDesignFormContainer : Panel
    {
        public FluentDesignFormContainer()
        {
            BackColor = Color.White;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (e.Control.Dock == DockStyle.None)
            {
                e.Control.Dock = DockStyle.Fill;
            }
            base.OnControlAdded(e);
        }
    }

    /// <summary>The title bar stand-in: a thin strip that shows the form's Text.</summary>
    public class FluentDesignFormControl : Control, ISupportInitialize
    {
        private FluentDesignForm form;

        public FluentDesignFormControl()
        {
            BackColor = Color.FromArgb(0, 120, 215);
            ForeColor = Color.White;
            Height = 27;
            TabStop = false;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>The form whose Text is shown; the designer sets it once.</summary>
        public FluentDesignForm FluentDesignForm
        {
            get { return form; }
            set
            {
                form = value;
                form.TextChanged += FormTextChanged;
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void FormTextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            string title = form != null ? form.Text : Text;
            Rectangle rect = new Rectangle(10, 0, Math.Max(0, Width - 20), Height);
            TextRenderer.DrawText(e.Graphics, title, Font, rect, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }
}
