using System;
using System.Diagnostics;
using System.IO;
using Serilog;

namespace EMRAgentCommon.Helpers
{
    /// <summary>
    /// Starts, finds, kills and opens other programs. A missing file or a failed start is logged,
    /// never thrown.
    /// </summary>
    public static class OperateHp
    {
        /// <summary>
        /// Ends every process with the given name (file name without extension).
        /// </summary>
        public static void KillApp(string name)
        {
            foreach (var process in Process.GetProcessesByName(name))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(3000);
                    Log.Information($"{name} 종료");
                }
                catch (Exception ex)
                {
                    Log.Error(ex, $"{name} 종료 실패");
                }
            }
        }

        /// <summary>
        /// Starts the program unless it is already running; restart ends a running one first.
        /// </summary>
        public static void RunApp(string path, bool restart = false, string args = "")
        {
            try
            {
                if (!File.Exists(path))
                {
                    Log.Warning($"실행파일이 없습니다 : {path}");
                    return;
                }

                var name = Path.GetFileNameWithoutExtension(path);
                if (IsRunApp(name))
                {
                    if (!restart) return;
                    KillApp(name);
                }

                Process.Start(new ProcessStartInfo(path, args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(path))
                });
                Log.Information($"{name} 실행");
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"실행 실패 : {path}");
            }
        }

        public static bool IsRunApp(string name)
        {
            return Process.GetProcessesByName(name).Length > 0;
        }

        /// <summary>
        /// Opens a document with the program the system associates with it.
        /// </summary>
        public static void RunFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    Log.Warning($"파일이 없습니다 : {path}");
                    return;
                }
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"파일 열기 실패 : {path}");
            }
        }
    }
}
