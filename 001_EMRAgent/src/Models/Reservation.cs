/*
 * Reservation record with patient, date and time, department, doctor and start and end time
 * fields. All are strings with no defaults, so unset ones stay null.
 */
namespace EMRAgent.Models
{
    public class Reservation
    {
        public string RSV_ID { get; set; }
        public string PAT_ID { get; set; }
        public string REG_YMD { get; set; }
        public string REG_TIME { get; set; }
        public string DEPT_CD { get; set; }
        public string DEPT_NM { get; set; }
        public string DR_CD { get; set; }
        public string DR_NM { get; set; }
        public string AMPMFLAG_NM { get; set; }
        public string RSVSTART_TM { get; set; }
        public string RSVEND_TM { get; set; }
        public string CUSTOM1 { get; set; }
    }
}
