/*
 * Shows whether the web server is running and, when it is, the address built from the settings.
 */
using System;
using EMRAgent.Common;

namespace EMRAgent.UC
{
    /// <summary>
    /// 모니터: WebServer 실행상태와 실시간 로그
    /// </summary>
    public partial class UcMonitor : DevExpress.XtraEditors.XtraUserControl
    {
        public UcMonitor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WebServer 실행상태 표시
        /// </summary>
        public void DisplayWebServerSetting()
        {
            // This may be called from a non-UI thread; BeginInvoke reschedules it on the UI thread
            // and returns at once.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(DisplayWebServerSetting));
                return;
            }

            // A web server that has not been created counts as stopped.
            var isRunning = Program.wsEMR?.IsRunning ?? false;
            lblServerState.Text = isRunning
                ? $"WebServer 실행 중 : http://{Configs.EMRAgent.IP}:{Configs.EMRAgent.Port}/api/"
                : "WebServer 중지됨";
        }
    }
}
