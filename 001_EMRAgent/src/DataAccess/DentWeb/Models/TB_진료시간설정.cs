/*
 * Holds the clinic's opening-hours settings. These are a slot interval, default treatment, lunch
 * and evening times, the same three times for each weekday from Sunday to Saturday, the regular
 * closing days, a 12-hour display flag and the hours shown on the reservation table. Every time
 * value is kept as a string, so parsing is left to the code that reads this object.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{
    public class TB_진료시간설정
    {
        public int n시간간격 { get; set; }
        public string sz진료시간 { get; set; }
        public string sz점심시간 { get; set; }
        public string sz일요일진료시간 { get; set; }
        public string sz일요일점심시간 { get; set; }
        public string sz월요일진료시간 { get; set; }
        public string sz월요일점심시간 { get; set; }
        public string sz화요일진료시간 { get; set; }
        public string sz화요일점심시간 { get; set; }
        public string sz수요일진료시간 { get; set; }
        public string sz수요일점심시간 { get; set; }
        public string sz목요일진료시간 { get; set; }
        public string sz목요일점심시간 { get; set; }
        public string sz금요일진료시간 { get; set; }
        public string sz금요일점심시간 { get; set; }
        public string sz토요일진료시간 { get; set; }
        public string sz토요일점심시간 { get; set; }
        public string sz정기휴무일 { get; set; }
        public bool b12시간제표시 { get; set; }
        public string sz예약표표시시간 { get; set; }
        public string sz저녁시간 { get; set; }
        public string sz일요일저녁시간 { get; set; }
        public string sz월요일저녁시간 { get; set; }
        public string sz화요일저녁시간 { get; set; }
        public string sz수요일저녁시간 { get; set; }
        public string sz목요일저녁시간 { get; set; }
        public string sz금요일저녁시간 { get; set; }
        public string sz토요일저녁시간 { get; set; }
    }
}
