/*
 * Holds one staff off-day entry and renders it as a one-line label chosen by offday_div_cd.
 */
namespace EMRAgent.DataAccess.OneClick.Models
{
    public class TB_RSV_OFFDAY_MANAGE
    {          
        public string staff_uid { get; set; }
        public int offday_div_cd { get; set; }
        public string offday_div_nm { get; set; }
        public string begin_date { get; set; }
        public string end_date { get; set; }
        public int offday_listvalue { get; set; }
        public string begin_time { get; set; }
        public string end_time { get; set; }
        public string remark { get; set; }

        /// <summary>
        /// ToString ignores begin_date, end_date and offday_listvalue and reads only the code, the
        /// times and the remark.
        /// </summary>
        public override string ToString()
        {
            var value = string.Empty;
            // Codes 3 to 8 put begin_time and end_time before a fixed word; 2 and every unlisted
            // code, including 1, give a fixed word and the remark only. A null time or remark
            // becomes empty text inside the string.
            switch(offday_div_cd)
            {
                case 2:
                    value = $"연차 {remark}";
                    break;
                case 3:
                    value = $"{begin_time}부터{end_time}까지 비번 {remark}";
                    break;
                case 4:
                    value = $"{begin_time}부터{end_time}까지 반차 {remark}";
                    break;
                case 5:
                    value = $"{begin_time}부터{end_time}까지 강의 {remark}";
                    break;
                case 6:
                    value = $"{begin_time}부터{end_time}까지 학회 {remark}";
                    break;
                case 7:
                    value = $"{begin_time}부터{end_time}까지 검진 {remark}";
                    break;
                case 8:
                    value = $"{begin_time}부터{end_time}까지 기타 {remark}";
                    break;
                default:
                    value = $"휴가 {remark}";
                    break;

            }
            // Trim drops the trailing space left when remark is null or empty, so code 2 with no
            // remark yields its fixed word alone.
            return value.Trim();
        }

    }
}
