/*
 * Maps one patient record with identity, contact, consent and visit fields. Dates and times stay
 * strings, and the assigned doctor is held as a byte, unlike the int used in AcceptDentweb.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{
    public class TB_환자정보
    {
        public int n환자ID { get; set; }
        public string sz차트번호 { get; set; }
        public bool b성별 { get; set; }
        public string sz생년월일 { get; set; }
        public byte n담당의사 { get; set; }
        public string sz휴대폰번호 { get; set; }
        public string sz보호자휴대폰 { get; set; }
        public string sz전화번호 { get; set; }
        public string sz우편번호 { get; set; }
        public string sz주소 { get; set; }
        public bool b개인정보동의 { get; set; }
        public string sz최종내원일 { get; set; }
        public string sz등록시각 { get; set; }
    }

}
