namespace EMRAgent.DataAccess.DentWeb.Models
{
    // 클래스 네이밍이 Dentweb이 아닌 오타가 존재함을 주의!
    // DB 그대로 따름. 차후 수정 가능하나, 데이타 맵핑 클래스로 혼선 방지 차원에서 그대로 유지.
    public class Departmententweb
    {
        /// <summary>
        /// Property names must match the database columns for the mapping to work.
        /// </summary>
        public int nID { get; set; }
        public string sz부서 { get; set; }
        public int n순서 { get; set; }
    }

}
