using System.IO;
using System.Windows.Forms;
using EMRAgent.Common;
using EMRAgent.Forms;
using EMRAgent.UC;
using Serilog;

namespace EMRAgent.Helpers
{
    public static class AppSettingHp
    {
        public static void InitializeSetting()
        {
            // 1) 환경 설정 로드
            Configs.GetConfigs();

            // 2) 사용자 컨트롤 초기화
            Program.ucEasyDeskServerSetting = new UcEasyDeskServerSetting { Dock = DockStyle.Fill }; // EasyDesk서버를 인포데스크와 통신하는 경우 EasyDesk서버 셋팅
            // These controls must exist before InitializeSerilog, because the UI sink writes into
            // ucMonitor.txtLogger.
            Program.ucWebServerSetting = new UcWebServerSetting { Dock = DockStyle.Fill };           // 웹서버
            Program.ucMonitor = new UcMonitor { Dock = DockStyle.Fill };                             // 모니터
            Program.ucCIDSetting = new UcCIDSetting { Dock = DockStyle.Fill };

            // 3) Serilog 설정 (MainForm이 만들어지며 하는 업데이트 확인도 기록되도록 먼저)
            InitializeSerilog();

            // 4) 메인폼 초기화
            Program.mainForm = new MainForm();
        }

        /// <summary>
        /// serilog 로그 설정
        /// </summary>
        /// <param name="appName"></param>
        private static void InitializeSerilog(string appName = "EMRAgent")
        {
            // Serilog is set up after the configs load, so anything logged while they load goes to
            // the default logger, not these files.
            string appPath = Configs.AppPath;
            string logPath = Path.Combine(appPath, $"Logs\\{appName}\\App_Log\\app.log");
            string logApiPath = Path.Combine(appPath, $"Logs\\{appName}\\API_Log\\api.log");
            string logErrPath = Path.Combine(appPath, $"Logs\\{appName}\\Error_Log\\err.log");
            string logDirectory = Path.GetDirectoryName(logPath);
            string logApiDirectory = Path.GetDirectoryName(logApiPath);
            string logErrDirectory = Path.GetDirectoryName(logErrPath);

            // CreateDirectory does nothing if the folder already exists, so this is safe to run on
            // every start.
            Directory.CreateDirectory(logDirectory);
            Directory.CreateDirectory(logApiDirectory);
            Directory.CreateDirectory(logErrDirectory);

            // The global minimum is Verbose so that each sink can filter on its own: app file
            // Information and up, api file Debug and up, err file Error and up. The UI sink
            // receives every level.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.File(
                path: logPath,  // 로그 파일 저장 경로
                restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Information,  // 최소 로그 레벨 (Info 이상)
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", // 로그 형식
                rollOnFileSizeLimit: true, // 1GB 초과 시 새 파일 생성
                fileSizeLimitBytes: 1073741824, // 최대 1GB 로그 유지
                rollingInterval: RollingInterval.Day, // 1일 단위 로그 분할
                retainedFileCountLimit: 31, // ✅ 31일 이후 자동 삭제
                encoding: System.Text.Encoding.Default // ✅ 한글 (Default) 인코딩 적용
                )
                .WriteTo.File(
                path: logApiPath,  // 로그 파일 저장 경로
                restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Debug,  // 최소 로그 레벨 (Debug 이상)
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", // 로그 형식
                rollOnFileSizeLimit: true, // 1GB 초과 시 새 파일 생성
                fileSizeLimitBytes: 1073741824, // ✅ 최대 1GB 로그 유지
                rollingInterval: RollingInterval.Day, // 1일 단위 로그 분할
                retainedFileCountLimit: 31, // ✅ 31일 이후 자동 삭제
                encoding: System.Text.Encoding.Default // ✅ 한글 (Default) 인코딩 적용
                )
                .WriteTo.File(
                path: logErrPath,  // 로그 파일 저장 경로
                restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Error,  // 최소 로그 레벨 (Error 이상)
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", // 로그 형식
                rollOnFileSizeLimit: true, // 1GB 초과 시 새 파일 생성
                fileSizeLimitBytes: 1073741824, // ✅ 최대 1GB 로그 유지
                rollingInterval: RollingInterval.Day, // 1일 단위 로그 분할
                retainedFileCountLimit: 31, // ✅ 31일 이후 자동 삭제
                encoding: System.Text.Encoding.Default // ✅ 한글 (Default) 인코딩 적용
                )
                .WriteTo.Sink(new LogMonitorSink(Program.ucMonitor.txtLogger)) // 🎯 UI에 전송
                .CreateLogger();
        }
    }
}
