namespace EMRAgent.Models
{
    // EasyPass 기본 API
    // OPD_GetDepartments
    public class Department
    {
        /// <summary>
        /// Mapped from the department list reply. The codes are compared as strings elsewhere.
        /// </summary>
        public string DEPT_CD { get; set; }
        public string DEPT_NM { get; set; }
    }
}
