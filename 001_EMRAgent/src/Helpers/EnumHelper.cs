namespace EMRAgent.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// 목록 항목의 선택 여부
        /// </summary>
        public enum CheckFlag
        {
            UnChecked = 0,
            Checked = 1
        }
    }
}
