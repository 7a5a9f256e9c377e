using EMRAgentCommon.Helpers;
using EMRAgent.Common;
using EMRAgent.Models;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Serilog;


namespace EMRAgent.Helpers
{
    /// <summary>
    /// 국민건강보험 인터페이스를 연결하는 클래스
    /// </summary>
    public class NHISLinkageHp
    {
        #region 필드
        /// <summary>
        /// Public and mutable, so the URL can be appended to after construction. SendDataMsg sends
        /// whatever it holds.
        /// </summary>
        public StringBuilder _Url = new StringBuilder(1024);
        public string SanatoriumNumber { get; set; }

        #endregion
        #region 생성자
        /// <summary>
        /// 기본 생성자
        /// </summary>
        public NHISLinkageHp()
        {
            _Url.Append(@"http://api.nhic.or.kr:1443/services/nhic?WSDL");
            SanatoriumNumber = Configs.MyHospital.HOSP_ID;
        }

        /// <summary>
        /// 요양기관번호를 지정하여 생성하는 생성자
        /// </summary>
        /// <param name="sanatoriumNumber">요양기관번호</param>
        public NHISLinkageHp(string sanatoriumNumber)
        {
            _Url.Append(@"http://api.nhic.or.kr:1443/services/nhic?WSDL");
            SanatoriumNumber = sanatoriumNumber;
        }
        #endregion
        #region 사용자 함수

        /// <summary>
        /// Starts the proxy and the sign checker, then sends an M1 message with the QR code as
        /// sujinjaJuminNo. Returns null when the proxy is not running, the send fails, or the
        /// returned sujinjaJuminNo is the QR code itself or not all digits. An exception is logged
        /// and also gives null.
        /// </summary>
        public NHISMessage QRCodeVerification(string qrCode)
        {
            NHISMessage qrIssueResult = new NHISMessage();

            // The local IPv4 is sent as clientInfo. This call is outside the try block, so a
            // missing IPv4 throws to the caller.
            string internalIPAddress = IPHelper.GetInternalIPAddress();
            // A blank path means the default install path, as in RunProxy.
            var appPath = string.IsNullOrWhiteSpace(Configs.NHISLinkCfg.XecureProxyClientPath) ? @"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe" : Configs.NHISLinkCfg.XecureProxyClientPath;
            try
            {
                OperateHp.RunApp(appPath);
                OperateHp.RunApp($@"{Application.StartupPath}\EMRAgentSignChecker.exe", true);

                // The check uses the process name from the configured path, so it must match the
                // executable's file name.
                if (!OperateHp.IsRunApp(Path.GetFileNameWithoutExtension(appPath)))
                {
                    Log.Debug("ClientProxy가 실행되지 않았습니다.");
                    return null;
                }

                //전자증명서 가져오기
                //전달받는 xml 문서에서 인증내역 확인
                if (SendDataMsg("M1", qrCode, SanatoriumNumber, internalIPAddress) > 0)
                {
                    StringBuilder value = new StringBuilder(1024);

                    qrIssueResult = new NHISMessage();

                    // All values are read into one reused buffer, and each result is taken with
                    // ToString before the next read.
                    ClsWebServiceDLL.WS_GetValue(1, "sujinjaJuminNo", value);
                    qrIssueResult.sujinjaJuminNo = value.ToString().Trim(); //수진인 주민번호

                    ClsWebServiceDLL.WS_GetValue(1, "sujinjaJuminNm", value);
                    qrIssueResult.sujinjaJuminNm = value.ToString().Trim(); //수진인 주민 성명

                    ClsWebServiceDLL.WS_GetValue(1, "ykiho", value);
                    qrIssueResult.ykiho = value.ToString().Trim(); //암호화 요양기관번호

                    ClsWebServiceDLL.WS_GetValue(1, "messagecode", value);
                    qrIssueResult.messagecode = value.ToString().Trim(); //메시지 코드

                    ClsWebServiceDLL.WS_GetValue(1, "message", value);
                    qrIssueResult.message = value.ToString().Trim(); //메시지 내용

                    ClsWebServiceDLL.WS_GetValue(1, "msgType", value);
                    qrIssueResult.msgType = value.ToString().Trim(); //전문 구분


                    ClsWebServiceDLL.WS_GetValue(1, "clientInfo", value);
                    qrIssueResult.clientInfo = value.ToString().Trim(); //전송시간_요양기관번호_전송자IP_고유값 순으로 '_' 로 표시

                    ClsWebServiceDLL.WS_GetValue(1, "msgType", value);
                    qrIssueResult.msgType = value.ToString().Trim(); //전문 구분

                    if (qrIssueResult.sujinjaJuminNo == qrCode)//오류 코드만 나오면 오류 처리
                    {
                        qrIssueResult = null;
                    }
                    else if (!qrIssueResult.sujinjaJuminNo.IsNumeric())
                    {
                        qrIssueResult = null;
                    }

                }
                else
                {
                    qrIssueResult = null;
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                qrIssueResult = null;
            }
            finally
            {
                // This runs on every path, including the early null return, so the service session
                // is closed and the sign checker is stopped each time.
                ClsWebServiceDLL.WS_Close();
                OperateHp.KillApp(@"EMRAgentSignChecker");
            }

            return qrIssueResult;
        }

        /// <summary>
        /// 국민건강보험 전자증명서 인터페이스로 자격조회 메세지를 보내는 함수
        /// </summary>
        /// <param name="stMsg"></param>
        /// <param name="stJumin"></param>
        /// <param name="stYkiho"></param>
        /// <param name="stClientInfo"></param>
        /// <returns></returns>
        private short SendDataMsg(string stMsg, string stJumin, string stYkiho, string stClientInfo)
        {
            short n = -1;
            try
            {
                //Http 파라미터 초기화
                n = ClsWebServiceDLL.WS_AddParam("sujinjaJuminNo", stJumin);      //수진인 주민번호
                n = ClsWebServiceDLL.WS_AddParam("msgType", stMsg);         //전문구분
                n = ClsWebServiceDLL.WS_AddParam("ykiho", stYkiho);           //요양기관 기호
                n = ClsWebServiceDLL.WS_AddParam("clientInfo", stClientInfo);     //사용자정보(옵셔널,필요시 사용)

                //Http 통신시작
                n = ClsWebServiceDLL.WS_Qualify(_Url.ToString());
            }
            catch (Exception ex)
            {
                n = -1;
                Log.Error(ex.ToString());
            }

            return n;
        }
        

        /// <summary>
        /// 국민건강보험 인터페이스 프록시를 실행하는 함수
        /// </summary>
        public static void RunProxy()
        {
            if(string.IsNullOrWhiteSpace(Configs.NHISLinkCfg.XecureProxyClientPath))
            {
                OperateHp.RunApp(@"C:\Program Files (x86)\SoftForum\ClientProxy\ClientProxy.exe");
            }
            else
            {
                OperateHp.RunApp(Configs.NHISLinkCfg.XecureProxyClientPath);
            }

        }
        #endregion
    }
}
