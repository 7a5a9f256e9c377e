using System.Text;

namespace EMRAgent.Helpers
{
    public static class HangulHelper
    {
        private const string ChoSung = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";

        /// <summary>
        /// 한글 음절을 초성으로 변환 (예: "길동" → "ㄱㄷ"); 한글 음절이 아닌 문자는 그대로 둔다.
        /// </summary>
        public static string CastFirstVoiceString(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c >= '가' && c <= '힣')
                    sb.Append(ChoSung[(c - '가') / (21 * 28)]);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
