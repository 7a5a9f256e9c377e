/*
 * Declares two reservation schedule table rows, each keyed by its id through the Key attribute: a
 * daily one with use, lunch, dinner and day-off flags and time terms, and a default one that adds
 * time-unit and treatment-time divisions, a Sunday flag and standby fields. Flags and time terms
 * are plain strings, left for the reading code to interpret.
 */
using System.ComponentModel.DataAnnotations;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class TB_RSV_DAILY_TIME_TABLE
    {
        [Key]
        public int rsv_daily_time_id { get; set; }
        public string use_yn { get; set; }
        public string treat_time_term { get; set; }
        public string use_lunch_time_yn { get; set; }
        public string lunch_time_term { get; set; }
        public string use_dinner_time_yn { get; set; }
        public string dinner_time_term { get; set; }
        public string dayoff_yn { get; set; }
    }
    public class TB_RSV_DEFAULT_TIME_TABLE
    {
        [Key]
        public int rsv_time_id { get; set; }
        public int rsv_time_unit_div { get; set; }
        public int treat_time_div { get; set; }
        public string rsv_time_term { get; set; }
        public string use_lunch_time_yn { get; set; }
        public string lunch_time_term { get; set; }
        public string use_dinner_time_yn { get; set; }
        public string dinner_time_term { get; set; }
        public string use_sunday_yn { get; set; }
        public string stanby_isdecide { get; set; }
        public string stanby_decide_doctor_uid { get; set; }
    }
}
