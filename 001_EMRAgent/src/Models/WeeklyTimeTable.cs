/*
 * Pairs a weekday number, marked [Key], with that day's hospital time table.
 */
using System.ComponentModel.DataAnnotations;

namespace EMRAgent.Models
{ 
    public class WeeklyTimeTable
    {
        [Key]
        public int DayOfWeek { get; set; }
        public HospitalTimeTable TimeTable { get; set; }
    }
}
