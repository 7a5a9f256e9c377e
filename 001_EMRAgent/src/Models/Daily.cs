/*
 * Holds one day as a date string, a label and an integer weekday.
 */
using System;

namespace EMRAgent.Models
{ 
    public class Daily
    {
        public string DateDay { get; set; }
        public string StrDay { get; set; }
        public int DayOfWeek { get; set; }
    }
}
