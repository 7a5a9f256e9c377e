/*
 * Compares the running assembly's version with the Update/Version value of EMRAgent_Update.ini and
 * only logs the outcome; any exception is logged rather than thrown.
 */
using System;
using System.Reflection;
using EMRAgentCommon.Helpers;
using Serilog;

namespace EMRAgentCommon.Modules
{
    /// <summary>
    /// Compares the running program's version with the one the update file (EMRAgent_Update.ini)
    /// announces, and logs the result.
    /// </summary>
    public class AppUpdate
    {
        private readonly ILogger _logger;

        public AppUpdate(ILogger logger)
        {
            _logger = logger;
        }

        public void AutoAppUpdate()
        {
            try
            {
                // GetEntryAssembly can be null, for example when called from unmanaged code, so
                // the executing assembly's version is used then.
                var current = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                var announced = new IniHp("EMRAgent_Update.ini").Get("Update", "Version", "");

                // An empty or malformed value takes the first branch. Version compares part by
                // part, so 1.2.10 is newer than 1.2.9, while an announced 1.2 counts as older than
                // a running 1.2.0.0.
                if (!Version.TryParse(announced, out Version latest))
                    _logger.Information($"업데이트 정보 없음 (현재 버전 {current})");
                else if (latest > current)
                    _logger.Information($"새 버전 {latest} 이(가) 있습니다. (현재 버전 {current})");
                else
                    _logger.Information($"최신 버전입니다. (현재 버전 {current})");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "업데이트 확인 실패");
            }
        }
    }
}
