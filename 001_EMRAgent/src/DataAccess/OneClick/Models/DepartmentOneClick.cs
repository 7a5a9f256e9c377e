/*
 * Declares a department table row keyed by department_id through the data-annotation Key
 * attribute, and a smaller shape with only Id, Name and DisplayOrderId.
 */
using System.ComponentModel.DataAnnotations;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class TB_DEPARTMENT
    {
        [Key]
        public int department_id { get; set; }
        public string department_name { get; set; }
        public char to_treatment { get; set; }
        public int display_order_id { get; set; }
    }

    public class DepartmentOneClick
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DisplayOrderId { get; set; }
    }
}
