// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// XtraMessageBox.Show — a small modal XtraForm of its own (icon, a Label with the text, the buttons),
// shown with ShowDialog so that it is listed in Application.OpenForms while it is open.

using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows the box modally and returns the button pressed. With allowHtmlText True, &lt;br&gt; becomes
        /// a new line and other tags are dropped. Called off the owner's thread, it runs on that thread.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DefaultBoolean allowHtmlText)
        {
            Control ownerControl = owner as Control;
            Control uiThread = ownerControl != null && !ownerControl.IsDisposed && ownerControl.IsHandleCreated
                ? ownerControl
                : FirstOpenForm();
            if (uiThread != null && uiThread.InvokeRequired)
            {
                return (DialogResult)uiThread.Invoke(new Func<DialogResult>(
                    () => Show(owner, text, caption, buttons, icon, allowHtmlText)));
            }

            string shown = allowHtmlText == DefaultBoolean.True ? HtmlText.ToPlain(text) : text;

            // A page inside the main window gives its form as owner; a hidden owner gives none.
            IWin32Window dialogOwner = owner;
            if (ownerControl != null)
            {
                Form form = ownerControl as Form ?? ownerControl.FindForm();
                dialogOwner = form != null && form.Visible && !form.IsDisposed ? form : null;
            }

            using (XtraMessageBoxForm box = new XtraMessageBoxForm(shown ?? string.Empty, caption ?? string.Empty, buttons, icon))
            {
                if (dialogOwner == null)
                {
                    box.StartPosition = FormStartPosition.CenterScreen;
                    box.TopMost = true;
                    return box.ShowDialog();
                }
                box.StartPosition = FormStartPosition.CenterParent;
                return box.ShowDialog(dialogOwner);
            }
        }

        /// <summary>An open form of the program, to reach its UI thread when no owner is given.</summary>
        private static Control FirstOpenForm()
        {
            try
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.IsDisposed && form.IsHandleCreated)
                    {
                        return form;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // The list changed while it was read; go on without marshalling.
            }
            return null;
        }
    }

    /// <summary>
    /// The message box window: Name "XtraMessageBoxForm", the text in Label "lblMessage", buttons named
    /// "btnOK" and "btnCancel".
    /// </summary>
    internal sealed class XtraMessageBoxForm : XtraForm
    {
        private readonly MessageBoxButtons buttons;
        private int footerTop;

        public XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            this.buttons = buttons;
            Name = "XtraMessageBoxForm";
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Font = new Font(FontFamily.GenericSansSerif, 9F);

            const int margin = 16;
            int x = margin;

            Image iconImage = IconImage(icon);
            PictureBox picture = null;
            if (iconImage != null)
            {
                picture = new PictureBox
                {
                    Name = "picIcon",
                    Image = iconImage,
                    SizeMode = PictureBoxSizeMode.CenterImage,
                    Size = new Size(36, 36),
                    Location = new Point(margin, margin)
                };
                Controls.Add(picture);
                x += picture.Width + 12;
            }

            Label label = new Label
            {
                Name = "lblMessage",
                AutoSize = true,
                MaximumSize = new Size(560, 0),
                Text = text,
                Location = new Point(x, margin)
            };
            Controls.Add(label);
            Size textSize = label.PreferredSize;

            DialogResult[] results = Results(buttons);
            const int buttonWidth = 88, buttonHeight = 28, gap = 8;
            int buttonsWidth = results.Length * buttonWidth + (results.Length - 1) * gap;

            int contentHeight = Math.Max(textSize.Height, picture != null ? picture.Height : 0);
            int clientWidth = Math.Max(x + textSize.Width + margin, buttonsWidth + 2 * margin);
            clientWidth = Math.Max(clientWidth, 240);
            int buttonTop = margin + contentHeight + 20;
            footerTop = buttonTop - 10;
            ClientSize = new Size(clientWidth, buttonTop + buttonHeight + margin);

            if (picture != null && textSize.Height < picture.Height)
            {
                label.Top = margin + (picture.Height - textSize.Height) / 2;
            }

            int bx = clientWidth - margin - buttonsWidth;
            foreach (DialogResult result in results)
            {
                Button button = new Button
                {
                    Name = "btn" + result,
                    Text = result.ToString(),
                    DialogResult = result,
                    Size = new Size(buttonWidth, buttonHeight),
                    Location = new Point(bx, buttonTop),
                    UseVisualStyleBackColor = true
                };
                Controls.Add(button);
                bx += buttonWidth + gap;

                if (AcceptButton == null)
                {
                    AcceptButton = button;
                }
                if (result == DialogResult.Cancel)
                {
                    CancelButton = button;
                }
            }
            if (CancelButton == null && results.Length == 1)
            {
                CancelButton = (IButtonControl)AcceptButton;
            }
        }

        /// <summary>A grey button band and a thin frame, so the box stands out even without a window manager.</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            using (SolidBrush band = new SolidBrush(Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.FillRectangle(band, 0, footerTop, ClientSize.Width, ClientSize.Height - footerTop);
            }
            using (Pen frame = new Pen(Color.FromArgb(120, 120, 120)))
            {
                e.Graphics.DrawRectangle(frame, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Activate();
            Control accept = AcceptButton as Control;
            accept?.Focus();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closed by the window's close box: OK for an OK-only box, Cancel otherwise (as WinForms does).
            if (buttons == MessageBoxButtons.OK && DialogResult != DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
            }
            base.OnFormClosing(e);
        }

        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            return buttons == MessageBoxButtons.OKCancel
                ? new[] { DialogResult.OK, DialogResult.Cancel }
                : new[] { DialogResult.OK };
        }

        private static Image IconImage(MessageBoxIcon icon)
        {
            try
            {
                return (icon == MessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
