using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EMRAgent.Tests
{
    /// <summary>
    /// Shows a settings page in a window (so its Load handler fills it, as in the main window),
    /// reaches its designer controls by name and reads and closes the message boxes it raises.
    /// </summary>
    public sealed class SettingsPage<T> : IDisposable where T : UserControl, new()
    {
        private readonly Form host = new Form();
        public T Page { get; } = new T { Dock = DockStyle.Fill };

        public SettingsPage()
        {
            host.Controls.Add(Page);
            host.Show();
            Application.DoEvents();
        }

        public TControl Control<TControl>(string name) =>
            (TControl)typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Page);

        public void Invoke(string method) =>
            typeof(T).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(Page, method.EndsWith("_Click") ? new object[] { Page, EventArgs.Empty } : null);

        /// <summary>
        /// Runs the action and returns the text of the message box it shows (closed at once), or
        /// null when none is shown.
        /// </summary>
        public static string MessageOf(Action action)
        {
            string text = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "XtraMessageBoxForm");
                    if (box == null) return;
                    text = box.Controls.Find("lblMessage", true)[0].Text;
                    box.Close();
                };
                timer.Start();
                action();
            }
            return text;
        }

        public void Dispose()
        {
            host.Close();
            host.Dispose();
        }
    }
}
