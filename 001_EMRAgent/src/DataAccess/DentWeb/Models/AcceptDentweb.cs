/*
 * Holds one DentWeb reception entry as plain properties: patient identity and contact fields, the
 * reception, reservation and treatment times kept as strings, and numeric ids for the doctor, the
 * staff member and the chair. The class has no logic, so the string formats are whatever the data
 * source supplies.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{
    public class AcceptDentweb
    {
        public int n상태 { get; set; }
        public string sz차트번호 { get; set; }
        public string sz이름 { get; set; }
        public bool b신환여부 { get; set; }
        public string sz접수시각 { get; set; }
        public string sz예약시각 { get; set; }
        public int n담당의사 { get; set; }
        public string sz전화번호 { get; set; }
        public string sz휴대폰번호 { get; set; }
        public string sz예약내용 { get; set; }
        public string sz진료시작시각 { get; set; }
        public string sz진료종료시각 { get; set; }
        public int n환자ID { get; set; }
        public int n담당직원 { get; set; }
        public int n체어ID { get; set; }
        public bool b성별 { get; set; }
        public string sz생년월일 { get; set; }
        public int n보험구분 { get; set; }
        public string sz정렬시각 { get; set; }

    }
}
