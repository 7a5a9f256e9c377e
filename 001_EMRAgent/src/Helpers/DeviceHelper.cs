using System.Drawing.Printing;

namespace EMRAgent.Helpers
{
    public static class DeviceHelper
    {
        /// <summary>
        /// 기본 프린터 이름 (없으면 빈 문자열)
        /// </summary>
        public static string GetDefaultPrinter()
        {
            var settings = new PrinterSettings();
            return settings.IsDefaultPrinter ? settings.PrinterName : string.Empty;
        }
    }
}
