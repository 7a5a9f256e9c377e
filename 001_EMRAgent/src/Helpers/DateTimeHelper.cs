using System;
using EMRAgentCIDLibs.Helpers;

namespace EMRAgent.Helpers
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// 날짜 문자열 여부 (yyyy-MM-dd, yyyyMMdd, yyyyMMddHHmmss 등)
        /// </summary>
        public static bool IsDate(this string value)
        {
            return ApproveParse(value).HasValue;
        }

        /// <summary>
        /// 날짜 문자열을 DateTime으로 변환 (변환할 수 없으면 DateTime.MinValue)
        /// </summary>
        public static DateTime GetDate(string value)
        {
            return ApproveParse(value) ?? DateTime.MinValue;
        }

        /// <summary>
        /// date가 속한 달에서 week번째 주의 dayOfWeek 요일 (0:일요일 ~ 6:토요일).
        /// week가 0이면 date가 속한 주의 그 요일 (매주).
        /// </summary>
        public static DateTime GetDate(DateTime date, int week, int dayOfWeek)
        {
            if (week == 0)
                return date.Date.AddDays(dayOfWeek - (int)date.DayOfWeek);

            var firstDay = new DateTime(date.Year, date.Month, 1);
            var first = firstDay.AddDays((dayOfWeek - (int)firstDay.DayOfWeek + 7) % 7);
            return first.AddDays((week - 1) * 7);
        }

        /// <summary>
        /// 검색 범위용 날짜: 날짜만 있으면 시작은 00:00:00, 끝은 23:59:59,
        /// 시각까지 있으면 시작은 그 시각, 끝은 그 분의 59초. 변환할 수 없으면 null.
        /// </summary>
        public static DateTime? CastDate(string value, bool isStart = true)
        {
            var date = ApproveParse(value);
            if (!date.HasValue) return null;

            if (isStart) return date;

            return date.Value.TimeOfDay == TimeSpan.Zero
                ? date.Value.AddDays(1).AddSeconds(-1)
                : date.Value.AddMinutes(1).AddSeconds(-1);
        }

        /// <summary>
        /// 해당 월의 마지막 날
        /// </summary>
        public static DateTime GetLastDay(string value)
        {
            return GetLastDay(GetDate(value));
        }

        public static DateTime GetLastDay(DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>
        /// 생년월일(yyyyMMdd)로 만 나이 계산 (변환할 수 없으면 빈 문자열)
        /// </summary>
        public static string CalculateAge(string birthDay)
        {
            var birth = ApproveParse(birthDay);
            if (!birth.HasValue) return string.Empty;

            var today = DateTime.Today;
            int age = today.Year - birth.Value.Year;
            if (birth.Value.Date > today.AddYears(-age)) age--;
            return age.ToString();
        }

        /// <summary>
        /// 일반 날짜 형식과 yyMMdd, yyyyMMdd, yyMMddHHmmss, yyyyMMddHHmmss 형식을 변환 (실패시 null)
        /// </summary>
        public static DateTime? ApproveParse(string value)
        {
            return value?.Trim().DateParse();
        }

        /// <summary>
        /// 지정 시각부터 지금까지 지난 시간
        /// </summary>
        public static TimeSpan GetOverTime(DateTime from)
        {
            return DateTime.Now - from;
        }
    }
}
