/*
 * Holds hospital registration, name, address and contact fields, and maps hosp_div to a two-digit
 * code.
 */
using System.ComponentModel.DataAnnotations;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class TB_HOSPITAL_INFORMATION
    {
        public string rest_no { get; set; }
        public string buss_no { get; set; }
        public string lcs_no { get; set; }
        public string hosp_name { get; set; }
        public int hosp_div { get; set; }
        public string cap_name { get; set; }
        public string addr { get; set; }
        public string detail_addr { get; set; }
        public string tel { get; set; }
        /// <summary>
        /// hosp_div 1 gives "03", 2 or 3 give "05", 4 gives "01", 5 gives "02", and any other
        /// value, such as 0, falls back to "03".
        /// </summary>
        public string Get_HOSP_GB()
        {
            return hosp_div == 1 ? "03" : hosp_div == 2 ? "05" : hosp_div == 3 ? "05" : hosp_div == 4 ? "01" : hosp_div == 5 ? "02" : "03";
        }

    }

}
