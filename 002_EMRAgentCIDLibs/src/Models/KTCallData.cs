/*
 * Raw call record as received, holding caller and callee numbers, a numeric Kind that CallData
 * maps to its own codes, and the attached memo.
 */
namespace EMRAgentCIDLibs.Models
{
    public class KTCallData
    {
        public string DBID { get; set; }
        public string LogicID { get; set; }
        public string Caller { get; set; }    // 발신번호
        public string Callee { get; set; }    // 수신번호
        public string Result { get; set; }
        public string Date { get; set; }    // 시간정보
        public short Kind { get; set; }
        public KTCallMemo KTCallMemo { get; set; }

        public KTCallData()
        {

        }

    }
}
