using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace EMRAgent.Tests
{
    /// <summary>
    /// The clinic's EMR server stand-in (stubs/EMRServer: SQL Server on 1436 with the browser on
    /// 1434, the chart's REST server and the front-desk service on 8081), started with fresh sample
    /// data for a test class; DentWebMedia.exe is put where DentWeb.cs looks for it.
    /// </summary>
    public sealed class EmrServer : IDisposable
    {
        public static readonly string Root = FindRoot();
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "EMRServer-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public EmrServer()
        {
            var server = Path.Combine(Root, "stubs", "EMRServer", "bin", "Debug", "net10.0", "EMRServer.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" --quiet --data \"{DataDir}\"") { UseShellExecute = false });
            WaitForPort(1436);
            WaitForPort(8081);

            // DentWeb.cs checks "C:\Program Files (x86)\DentWeb\DentWebMedia.exe" as one file name in
            // the current folder, and Mono starts it as /Program Files (x86)/DentWeb/DentWebMedia.exe.
            var from = Path.Combine(Root, "stubs", "DentWebMedia", "bin", "Debug", "net48");
            File.Copy(Path.Combine(from, "DentWebMedia.exe"), "C:\\Program Files (x86)\\DentWeb\\DentWebMedia.exe", true);
            Directory.CreateDirectory("/Program Files (x86)");
            Process.Start("ln", $"-sfn \"{from}\" \"/Program Files (x86)/DentWeb\"").WaitForExit();
        }

        /// <summary>
        /// The ini of a chart kind with the stand-in as its EMR server, and the web server on.
        /// </summary>
        public static void LoadIni(string emrProgram, params string[] more)
        {
            var entries = new[] { "Hosptal:EMRProgram=" + emrProgram, "Hosptal:CRMService=Torvevo", "EMRAgent:Port=" + AgentApi.Port,
                                  "EMRServer:IP=127.0.0.1", "EMRServer:Port=" + (emrProgram == "Dentweb" ? "1436" : "8081"),
                                  "CRMServer:IP=http://127.0.0.1:8081/api" };
            TestIni.Load(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(entries, more)));
        }

        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException($"EMRServer did not open port {port}");
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "EMRAgent.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            // Pooled connections to this server are dead now.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
