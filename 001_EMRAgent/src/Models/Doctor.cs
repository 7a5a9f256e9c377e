/*
 * Shapes for doctor data: a doctor tied to a department code, a per-day schedule entry and a
 * per-time reservation slot, all held as strings.
 */
namespace EMRAgent.Models
{
    // EasyPass 기본 API
    // OPD_GetDoctorsByDept
    public class Doctor
    {
        public string DR_CD { get; set; }
        public string DR_NM { get; set; }
        public string DEPT_CD { get; set; }
    }

    /// <summary>
    /// 의료진 스케줄(휴무일정 등)
    /// </summary>
    public class DoctorSchedule
    {
        public string DR_CD { get; set; }
        public string DAY { get; set; }
        /// <summary>
        /// Stored as a string flag, not a bool, like ISRESERVE_YN below.
        /// </summary>
        public string TREATMENT_YN { get; set; }
        public string SCH_MEMO { get; set; }
    }

    /// <summary>
    /// 의사 예약시간 스케줄 (오픈시간, 마감시간)
    /// </summary>
    public class DoctorTimeSchedule
    {
        public string DR_CD { get; set; }
        public string TIME { get; set; }
        public string ISRESERVE_YN { get; set; }
        public string SCH_MEMO { get; set; }
        public string TRSTART_TM { get; set; }
        public string TREND_TM { get; set; }
    }
}
