/*
 * Extends string with a parse into a nullable DateTime. It tries a current-culture TryParse first,
 * then fixed compact digit layouts chosen by length, and returns null instead of throwing on any
 * failure.
 */
using System;
using System.Globalization;

namespace EMRAgentCIDLibs.Helpers
{
    public static class DateTimeHp
    {
        public static DateTime? DateParse(this string dateValue)
        {
            DateTime? result = null;
            try
            {
                if (string.IsNullOrEmpty(dateValue))
                    return result;

                DateTime dt;
                if (DateTime.TryParse(dateValue, out dt))
                    return dt;

                // Six- and twelve-digit values get a 20 century prefix, so "240315" becomes
                // 2024-03-15; other lengths stay null.
                switch (dateValue.Length)
                {
                    case 6:
                        result = DateTime.ParseExact($"20{dateValue}", "yyyyMMdd", CultureInfo.InvariantCulture);
                        break;
                    case 8:
                        result = DateTime.ParseExact($"{dateValue}", "yyyyMMdd", CultureInfo.InvariantCulture);
                        break;
                    case 12:
                        result = DateTime.ParseExact($"20{dateValue}", "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        break;
                    case 14:
                        result = DateTime.ParseExact($"{dateValue}", "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        break;
                }

            }
            catch { }

            return result;
        }
    }
}
