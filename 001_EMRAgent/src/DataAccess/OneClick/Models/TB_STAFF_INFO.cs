/*
 * Holds one staff row keyed by staff_uid via the Key attribute, with name, delete flag, position
 * code, optional department and treatment part, and a reservation-staff flag.
 */
using System.ComponentModel.DataAnnotations;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class TB_STAFF_INFO
    {
        [Key]
        public string staff_uid { get; set; }
        public string staff_name { get; set; }
        public string delete_yn { get; set; }
        public int position_cd { get; set; }
        public int? department_id { get; set; }
        public int? treatment_part_id { get; set; }
        public string resv_staff_yn { get; set; }
    }
}
