using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace EMRAgent.Common
{
    public static class MsgBox
    {
        /// <summary>
        /// An icon of 0 shows the information icon; any other value shows the warning icon.
        /// Returns the button pressed.
        /// </summary>
        public static DialogResult Show(this IWin32Window owner, string msg, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, int icon = 0)
        {
            return XtraMessageBox.Show(owner, msg, caption
                , buttons
                , icon == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning
                , DefaultBoolean.True);
        }
    }
}
