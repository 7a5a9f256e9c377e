/*
 * Loads the agent's settings from an ini file into static state that the rest of the program
 * reads. GetConfigs builds host settings for the local agent, the EMR server and the CRM server,
 * and fills the operating intervals and NHIS link options. It must run before those static
 * properties are read, because until then they are null. GeneralPrinter reads its printer names
 * from its own ini section when it is constructed.
 */
using EMRAgent.Helpers;
using EMRAgent.Models;
using EMRAgentCommon.Helpers;

namespace EMRAgent.Common
{
    public static class Configs
    {
        /// <summary>
        /// Set from the ini's Hosptal/EMRProgram key; any text GetEnum can't match to a defined
        /// member leaves None.
        /// </summary>
        public static EMRProgram EMRProgram;

        public static string AppPath
        {
            get => Config.Instance.AppPath;
        }

        public static string AppName => Config.Instance.AppName;
        public static string SecretKey => Config.Instance.SecretKey;
        public static string SecretIV => Config.Instance.SecretIV;

        public static HostSettings EMRAgent { get; set; }

        public static HostSettings EMRServer { get; set; }


        public static EasyDeskService CRMService;

        public static HostSettings CRMServer { get; set; }

        #region == 환경 설정 ==
        public static KioskInfo Kiosk { get; set; }
        public static OperatingOption OperatingOption { get; set; }
        public static NHISLink NHISLinkCfg { get; set; }


        /// <summary>
        /// Not assigned in GetConfigs; it stays null until other code sets it.
        /// </summary>
        public static Hospital MyHospital { get; set; }
        #endregion

        /// <summary>
        /// Builds every setting from a new IniHp on each call, replacing the earlier EMRAgent,
        /// Kiosk, OperatingOption, EMRServer, CRMServer and NHISLinkCfg objects.
        /// </summary>
        public static void GetConfigs()
        {
            IniHp ini = new IniHp();

            // GetEnum accepts a member name or the number of a defined member, so "Dentweb" or "4"
            // both give Dentweb, while "9" gives None.
            EMRProgram = ini.Get("Hosptal", "EMRProgram", "").GetEnum<EMRProgram>();

            var port = Helpers.InputHelper.GetNum(ini.Get("EMRAgent", "Port", "65051"), 0, 65535);
            // A result of 0 falls back to the default 65051.
            if (port == 0) port = 65051;

            
            var isfixed = ini.Get("EMRAgent", "IsFixedIP", "NO").Equals("YES");
            var emrAgentIP = string.Empty;

            if (isfixed)
            {
                emrAgentIP =  ini.Get("EMRAgent", "IP", "");
            }
            else
            {
                emrAgentIP = "127.0.0.1";
            }



            EMRAgent = new HostSettings
            {
                IP = emrAgentIP,
                Port = port.ToString(),
                IsFixedIP = isfixed
            };

            // The kiosk number is fixed here, not read from the ini.
            Kiosk = new KioskInfo()
            {
                KioskNo = "kiosk0010"
            };

            // OperatingOption must be created here, because the interval settings below are
            // written into this object.
            OperatingOption = new OperatingOption()
            {
                IsResvMemo = true
            };

            port = Helpers.InputHelper.GetNum(ini.Get("EMRServer", "Port", ""), 0, 65535);
            // Unlike the agent port, an EMR server port of 0 gives an empty Port string, so
            // ToString yields the IP followed by a bare colon.
            string emrServerPort = port == 0 ? "" : port.ToString();

            EMRServer = new HostSettings()
            {
                IP = ini.Get("EMRServer", "IP", ""),
                Port = emrServerPort
            };

            CRMService = ini.Get("Hosptal", "CRMService", "").GetEnum<EasyDeskService>();
            // The CRM host URL is chosen by the HostSettings constructor from the service value,
            // unless the ini's CRMServer IP names another address; no port is set.
            CRMServer = new HostSettings(CRMService);
            CRMServer.IP = ini.Get("CRMServer", "IP", CRMServer.IP);
            

            // Each interval falls back to its default when the result is 0; e.g. a missing or 0
            // HosptalInfoUpdateInterval becomes 5, WaitingListSendInterval becomes 10 and
            // CallPatientCheckInterval becomes 5.
            OperatingOption.HosptalInfoUpdateInterval = InputHelper.GetNum(ini.Get("OperatingOption", "HosptalInfoUpdateInterval", "5"), 0, 300);
            if (OperatingOption.HosptalInfoUpdateInterval == 0) OperatingOption.HosptalInfoUpdateInterval = 5;

            OperatingOption.WaitingListSendInterval = InputHelper.GetNum(ini.Get("OperatingOption", "WaitingListSendInterval", "10"), 0, 300);
            if (OperatingOption.WaitingListSendInterval == 0) OperatingOption.WaitingListSendInterval = 10;
            
            OperatingOption.CallPatientCheckInterval = InputHelper.GetNum(ini.Get("OperatingOption", "CallPatientCheckInterval", "5"), 0, 300);
            if (OperatingOption.CallPatientCheckInterval == 0) OperatingOption.CallPatientCheckInterval = 5;

            NHISLinkCfg = new NHISLink();
            var nhissection = "NHISLink";
            // The PCP value is kept encrypted in the ini and decrypted with AESDecrypt before it
            // is stored.
            NHISLinkCfg.PublicCertificatePassword = ini.IniFile_WR(nhissection, "PCP", "", "R", "").AESDecrypt();

            NHISLinkCfg.PublicCertificatePasswordWaitTime = InputHelper.GetNum(ini.IniFile_WR(nhissection, "PublicCertificatePasswordWaitTime", "", "R", "5"), 1, 1000);
            NHISLinkCfg.XecureProxyClientPath = ini.IniFile_WR(nhissection, "XecureProxyClientPath", "", "R", @"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe");
        }
    }

    /// <summary>
    /// Each construction opens the ini again, so a new instance picks up edits made since the
    /// previous one.
    /// </summary>
    public class GeneralPrinter
    {
        public GeneralPrinter()
        {
            IniHp ini = new IniHp();
            var section = "GeneralPrinter";

            // An empty printer name falls back to DeviceHelper's default printer, for both the
            // receipt and the prescription printer.
            ReceiptPrinter = ini.IniFile_WR(section, "ReceiptPrinter", "", "R", "");
            if (string.IsNullOrEmpty(ReceiptPrinter))
                ReceiptPrinter = Helpers.DeviceHelper.GetDefaultPrinter();

            PrescriptionPrinter = ini.IniFile_WR(section, "PrescriptionPrinter", "", "R", "");
            if (string.IsNullOrEmpty(PrescriptionPrinter))
                PrescriptionPrinter = Helpers.DeviceHelper.GetDefaultPrinter();


            // A value that doesn't parse as an int leaves result at 0, so PrintStatusCheckLimit
            // becomes 0 rather than 30.
            int.TryParse(ini.IniFile_WR(section, "PrintingCheckLimit", "", "R", "30"), out int result);
            PrintStatusCheckLimit = result;
        }

        public string ReceiptPrinter { get; set; }
        public string PrescriptionPrinter { get; set; }
        public int PrintStatusCheckLimit { get; set; }
    }


    /// <summary>
    /// 키오스크 정보
    /// </summary>
    public class KioskInfo
    {
        /// <summary>
        /// 키오스크 번호
        /// </summary>
        public string KioskNo { get; set; }

    }

    /// <summary>
    /// 운영 옵션
    /// </summary>
    public class OperatingOption
    {
        /// <summary>
        /// 진료계 추가 의료비 준비 화면 노출 여부
        /// </summary>
        public bool IsMedicalReceiptPrint { get; set; }

        /// <summary>
        /// 예약 메모 노출 여부
        /// </summary>
        public bool IsResvMemo { get; set; }

        /// <summary>
        /// 도우미 호출 보류 기능 노출 여부
        /// </summary>
        public bool IsBarrierFree { get; set; }

        /// <summary>
        /// 응급도우미 호출 보류 시 대기 시간 (하지 않음 : 0)
        /// </summary>
        public int StaffCallHoldingTime { get; set; }

        /// <summary>
        /// 병원정보 갱신 시간(초)
        /// </summary>
        public int HosptalInfoUpdateInterval { get; set; }

        /// <summary>
        /// 대기환자목록 전송(DataProvider → EMRAgent) 간격
        /// </summary>
        public int WaitingListSendInterval { get; set; }

        /// <summary>
        /// 도우미 도착승인 대기 시간
        /// </summary>
        public int CallPatientCheckInterval { get; set; }


    }

    public class NHISLink
    {
        public string PublicCertificatePassword { get; set; }
        public int PublicCertificatePasswordWaitTime { get; set; }
        public string XecureProxyClientPath { get; set; }
    }
}
