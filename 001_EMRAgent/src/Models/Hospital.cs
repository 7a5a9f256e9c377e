/*
 * Hospital data shapes: a holiday entry, the hospital record with its contact and connection
 * fields, and one day's time table. A new Hospital has no time table (HOSP_TIME_INFO is null) and
 * an operating status of "00".
 */
using System;

namespace EMRAgent.Models
{
    public class HospitalHoliday
    {
        /// <summary>
        /// Unlike the string time fields elsewhere in these models, the holiday date is a DateTime.
        /// </summary>
        public DateTime HolidayDate { get; set; }
        public string HolidayName { get; set; } //휴진 사유
    }

    public class Hospital
    {
        public string HOSP_ID { get; set; }
        public string HOSP_CRN { get; set; }
        public string HOSP_GB { get; set; }
        public string HOSP_NM { get; set; }
        public string CEO_NM { get; set; }
        public string CEO_E_NM { get; set; }
        public string HOSP_ADDR { get; set; }
        public string HOSP_TEL { get; set; }
        public string COMP_ID { get; set; }
        public string HOSP_MEMO { get; set; }
        public string HOSP_IP { get; set; }
        public string HOSP_PORT { get; set; }

        public HospitalTimeTable HOSP_TIME_INFO { get; set; }

        public string HOSP_OP_ST { get; set; } = "00"; // 운영상태 (00:무료)
    }

    public class HospitalTimeTable
    {
        // 당일 진료시간
        public string HOLIDAY_YN { get; set; }
        public string HOLIDAY_NM { get; set; }
        public string HOSP_OPEN_TM { get; set; }
        public string HOSP_CLOSE_TM { get; set; }
        public string LUNCH_YN { get; set; }
        public string LUNCH_STM { get; set; }
        public string LUNCH_ETM { get; set; }
        public string DINNER_YN { get; set; }
        public string DINNER_STM { get; set; }
        public string DINNER_ETM { get; set; }
        public string RSV_TERM { get; set; }
        public string RSV_OPEN_TM { get; set; }
        public string RSV_CLOSE_TM { get; set; }

        /// <summary>
        /// The defaults describe a holiday open 00:00 to 23:59, with no lunch or dinner break and a
        /// reservation term of "30". A table that is never filled in therefore reads as a closed
        /// day.
        /// </summary>
        public HospitalTimeTable()
        {
            HOLIDAY_YN = "Y";
            HOLIDAY_NM = "휴진";
            LUNCH_YN = "N";
            DINNER_YN = "N";
            RSV_TERM = "30";
            HOSP_OPEN_TM = "00:00";
            HOSP_CLOSE_TM = "23:59";
        }
    }
}
