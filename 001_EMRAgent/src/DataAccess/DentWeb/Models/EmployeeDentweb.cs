/*
 * Maps one employee row: numeric id, name and department id.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{
    public class EmployeeDentweb
    {
        public int nID { get; set; }
        public string sz이름 { get; set; }
        public int n소속부서 { get; set; }
    }
}
