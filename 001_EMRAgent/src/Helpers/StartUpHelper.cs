/*
 * Turns start-with-Windows on or off for the current user by writing or removing a value under the
 * Run key, named after the product name. IsRegistered checks for the same value.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// 윈도우 시작시 자동실행 (HKCU\...\Run 레지스트리)
    /// </summary>
    public class StartUpHelper
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private readonly string appName = Application.ProductName;

        public void SetWindowsStartProgram(bool isStart)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The executable path is quoted so that a path containing spaces starts as one
                // command.
                if (isStart)
                    key.SetValue(appName, "\"" + Application.ExecutablePath + "\"");
                else if (key.GetValue(appName) != null)
                    key.DeleteValue(appName);
            }
        }

        /// <summary>
        /// 이 프로그램이 자동실행으로 등록되어 있는지 여부
        /// </summary>
        public bool IsRegistered()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                // The Run key may be absent, in which case OpenSubKey returns null and the program
                // counts as not registered.
                return key?.GetValue(appName) != null;
            }
        }
    }
}
