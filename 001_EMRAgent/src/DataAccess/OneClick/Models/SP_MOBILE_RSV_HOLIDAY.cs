/*
 * Holds one reservation holiday: id, description and nullable start and end dates.
 */
using System;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class SP_MOBILE_RSV_HOLIDAY
    {
        public int HolidayId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Description { get; set; }
    }
}
