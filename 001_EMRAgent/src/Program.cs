/*
 * Starts the WinForms app. AppSettingHp.InitializeSetting has to run before Application.Run,
 * because Application.Run uses Program.mainForm and nothing in Main assigns it.
 */
using System;
using System.Windows.Forms;
using EMRAgent.Forms;
using EMRAgent.Helpers;
using EMRAgent.UC;

namespace EMRAgent
{
    internal static class Program
    {
        /// <summary>
        /// These static fields let other classes reach the main form, the user controls, the web
        /// server, the database helper and the caller-ID socket through Program.
        /// </summary>
        public static MainForm mainForm;
        public static UcMonitor ucMonitor;
        public static UcWebServerSetting ucWebServerSetting;
        public static UcEasyDeskServerSetting ucEasyDeskServerSetting;
        public static UcCIDSetting ucCIDSetting;

        public static WebServiceHp wsEMR;
        public static SQLHp emrSQL;
        public static WebSocketHp cidWebSocket;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppSettingHp.InitializeSetting();
            Application.Run(Program.mainForm);
        }
    }
}
