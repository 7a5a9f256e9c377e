/*
 * Declares P/Invoke entry points of a native WebService.dll. Parameters are added as key/value
 * pairs, the qualify, approval and cancel calls take a URL, and results are read by sequence and
 * key.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace EMRAgent.Helpers
{
    public static class ClsWebServiceDLL
    {
        [DllImport("WebService.dll")]
        public static extern short WS_Qualify(string sURL);
        [DllImport("WebService.dll")]
        public static extern short WS_Approval(string sURL);
        [DllImport("WebService.dll")]
        public static extern short WS_Cancel(string sURL);
        [DllImport("WebService.dll")]
        public static extern short WS_AddParam(string sKey, string sValue);
        /// <summary>
        /// The caller must give the StringBuilder enough capacity for the native code to write the
        /// value into it.
        /// </summary>
        [DllImport("WebService.dll")]
        public static extern int WS_GetValue(int nSeq, string sKey, StringBuilder sValue);
        [DllImport("WebService.dll")]
        public static extern short WS_Close();
    }
}
