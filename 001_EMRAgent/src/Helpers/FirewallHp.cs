/*
 * Adds a Windows Firewall rule that lets inbound TCP traffic reach the web server port. It runs
 * netsh without a window and waits for it to exit; failures are logged rather than thrown.
 */
using System;
using System.Diagnostics;
using Serilog;

namespace EMRAgent.Helpers
{
    public static class FirewallHp
    {
        /// <summary>
        /// WebServer 포트의 인바운드 허용 규칙을 윈도우 방화벽에 추가한다. (netsh)
        /// </summary>
        public static void AddFirewallRule(int port)
        {
            var args = $"advfirewall firewall add rule name=\"EMRAgent {port}\" dir=in action=allow protocol=TCP localport={port}";
            try
            {
                using (var p = Process.Start(new ProcessStartInfo("netsh", args) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    p.WaitForExit();
                    // An exit code of 0 is logged as success; any other code is logged with its
                    // value.
                    Log.Information($"방화벽 규칙 추가 (포트 {port}) : {(p.ExitCode == 0 ? "성공" : "실패 " + p.ExitCode)}");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"방화벽 규칙 추가 실패 (포트 {port})");
            }
        }
    }
}
