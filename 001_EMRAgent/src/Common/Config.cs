/*
 * Collects process-wide settings: the folder and base file name of the running assembly, computed
 * once in the constructor, plus two fixed secret strings exposed read-only through one lazily
 * created shared instance.
 */
namespace EMRAgent.Common
{
    [System.Reflection.Obfuscation(Feature = "encrypt strings;rename", ApplyToMembers = true)]
    public class Config
    {
        private static Config _Instance;

        private readonly string _appPath;
        private readonly string _appName;

        private readonly string _secretKey = "YOUR_SECRET_KEY";
        private readonly string _secretIV = "YOUR_SECRET_IV";

        public static Config Instance
        {
            get
            {
                // Built on first access; later reads return the same object, so the path work runs
                // once.
                if (_Instance == null)
                {
                    _Instance = new Config();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// 현재 프로세스 경로
        /// </summary>
        public string AppPath { get { return _appPath; } }

        /// <summary>
        /// 현재 프로세스 명
        /// </summary>
        public string AppName { get { return _appName; } }

        public string SecretKey { get { return _secretKey; } }
        public string SecretIV { get { return _secretIV; } }

        public Config()
        {
            // For an assembly at C:\App\EMRAgent.exe, this yields C:\App and the next line yields
            // EMRAgent.
            this._appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this._appName = System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }
    }


}
