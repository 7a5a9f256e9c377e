/*
 * Flat message shape made only of string properties, with no constructor or defaults, so any field
 * not set stays null. It holds patient identity and qualification fields, four numbered ykiho and
 * yoyangNm properties, and a message code, text, type and client info.
 */
namespace EMRAgent.Models
{

    public class NHISMessage
    {
        public string sujinjaJuminNo { get; set; }
        public string sujinjaJuminNm { get; set; }
        public string ykiho { get; set; }
        public string qlfType { get; set; }
        public string qlfChwidukDt { get; set; }
        public string sedaejuNm { get; set; }
        public string protAdminSym { get; set; }
        public string asylmSym { get; set; }
        public string payRestricDt { get; set; }
        public string sbrdnType { get; set; }
        public string cfhcRem { get; set; }
        public string ykiho1 { get; set; }
        public string ykiho2 { get; set; }
        public string ykiho3 { get; set; }
        public string ykiho4 { get; set; }
        public string yoyangNm1 { get; set; }
        public string yoyangNm2 { get; set; }
        public string yoyangNm3 { get; set; }
        public string yoyangNm4 { get; set; }
        public string messagecode { get; set; }
        public string message { get; set; }
        public string msgType { get; set; }
        public string clientInfo { get; set; }
    }
}
