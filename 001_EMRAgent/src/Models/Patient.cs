/*
 * Patient record with identity, contact, barcode and assigned doctor and department fields, plus
 * four child lists. Each list's item class, defined below, has the same name as its list property.
 */
using System.Collections.Generic;

namespace EMRAgent.Models
{
    // Patient 정보 매핑 클래스
    //   1) 환자 기본 정보 + 부가 정보
    //   2) 공지사항 (미확인건)
    //   3) 설문조사 (미완료건)
    //   4) 내원지정보
    //   5) 개인 일정 정보
    public class Patient
    {
        public string PAT_ID { get; set; }
        public string PAT_NM { get; set; }
        public string JUMIN_NO { get; set; }
        public string PAT_HP { get; set; }
        public string BIRTH_YMD { get; set; }
        public string EMAIL { get; set; }
        public string BARCODE_VALUE { get; set; }
        public string DR_CD { get; set; }
        public string DR_NM { get; set; }
        public string DEPT_CD { get; set; }
        public string DEPT_NM { get; set; }
        public List<NOTICE_LST> NOTICE_LST { get; set; }
        public List<SURVEY_LST> SURVEY_LST { get; set; }
        public List<TOGO_LST> TOGO_LST { get; set; }
        public List<SCHEDULE_LST> SCHEDULE_LST { get; set; }

        /// <summary>
        /// All four lists start empty, so code that builds a Patient can add to them or loop over
        /// them without a null check; the public setters can still replace them with null.
        /// </summary>
        public Patient()
        {
            NOTICE_LST = new List<NOTICE_LST>();
            SURVEY_LST = new List<SURVEY_LST>();
            TOGO_LST = new List<TOGO_LST>();
            SCHEDULE_LST = new List<SCHEDULE_LST>();
        }
    }

    /// <summary>
    /// Each of the four item classes is a plain group of string properties with no defaults.
    /// </summary>
    public class NOTICE_LST
    {
        public string CODE { get; set; }
        public string TITLE { get; set; }
        public string CONTENT { get; set; }
    }

    public class SURVEY_LST
    {
        public string PAT_ID { get; set; }
        public string SURVEY_GB { get; set; }
        public string TITLE { get; set; }
    }

    public class TOGO_LST
    {
        public string BD_NM { get; set; }
        public string FLOOR { get; set; }
        public string ROOM_NM { get; set; }
    }

    public class SCHEDULE_LST
    {
        public string SC_DT { get; set; }
        public string SC_GB { get; set; }
        public string ROOM_NM { get; set; }
    }
}
