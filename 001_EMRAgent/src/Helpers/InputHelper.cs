/*
 * Extension helpers for form input and display text. They cover numeric parsing with range checks
 * on strings and WinForms controls, and byte-length and code-page string handling. They mask and
 * format jumin values, names, phone numbers, business numbers and auth codes. They also build SQL
 * conditions for Hangul initial-consonant search and spell numbers in Hangul. The IsNumeric
 * overloads share one pattern: strip commas, TryParse, and reject values outside [min, max] by
 * returning false with result 0. The GetNum overloads wrap them and return only that value.
 * JuminMask and JuminFormat build on JuminFrontMask and JuminRearMask. The class holds no state
 * between calls.
 */
using EMRAgent.Common;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EMRAgent.Helpers
{
    public static class InputHelper
    {
        /// <summary>
        /// 지정한 문자열(inData)이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this string inData, out int result, int min = int.MinValue, int max = int.MaxValue)
        {
            var rtn = false;
            try
            {
                // Commas are removed first, so "1,234" parses as 1234. A null inData throws on
                // Replace and lands in the catch, which gives false and 0.
                if (int.TryParse(inData.Replace(",", ""), out result))
                {
                    // A value outside the inclusive [min, max] range counts as a failure. result
                    // is reset to 0 and rtn stays false, the same outcome as unparsable text.
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception )
            {
                result = 0;
            }
            return rtn;
        }

        /// <summary>
        /// 지정한 문자열(inData)이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this string inData, out long result, long min = long.MinValue, long max = long.MaxValue)
        {
            var rtn = false;
            try
            {
                // Unlike the int overload, null and empty input are rejected here before parsing
                // rather than through the catch. result is 0 either way.
                if (string.IsNullOrEmpty(inData))
                {
                    result = 0;
                    return false;
                }

                if (long.TryParse(inData.Replace(",", ""), out result))
                {
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception  )
            {
                result = 0;
            }
            return rtn;
        }
        /// <summary>
        /// 문자열이 숫자인지 여부를 판별한다.
        /// </summary>
        /// <param name="inData"></param>
        /// <returns></returns>
        public static bool IsNumeric(this string inData)
        {
            try
            {
                // True only when no character falls outside 0-9, so an empty string returns true.
                // Signs, commas, decimal points and spaces make it false. A null string makes
                // Match throw, which returns false.
                Regex regex = new Regex(@"[^0-9]");
                return !regex.Match(inData).Success;
            }
            catch (Exception  )
            {
                return false;
            }
        }
        /// <summary>
        /// 지정한 문자열(inData)이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this string inData, out decimal result, decimal min = decimal.MinValue, decimal max = decimal.MaxValue)
        {
            var rtn = false;
            try
            {
                // Same comma stripping and range rule, parsed as decimal, so "1,234.5" becomes
                // 1234.5. The decimal separator follows the current culture.
                if (decimal.TryParse(inData.Replace(",", ""), out result))
                {
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception  )
            {
                result = 0;
            }
            return rtn;
        }
        /// <summary>
        /// 지정한 컨트롤이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this Control c, out int result, int min = int.MinValue, int max = int.MaxValue)
        {
            var rtn = false;
            try
            {
                // Reads the control's Text and applies the same comma and range rule as the string
                // overload. A null control or null Text is caught and gives false with 0.
                if (int.TryParse(c.Text.Replace(",", ""), out result))
                {
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception  )
            {
                result = 0;
            }
            return rtn;
        }
        /// <summary>
        /// 지정한 컨트롤이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this Control c, out long result, long min = long.MinValue, long max = long.MaxValue)
        {
            var rtn = false;
            try
            {
                // Parses into long, so values beyond the int range are accepted unless min or max
                // exclude them.
                if (long.TryParse(c.Text.Replace(",", ""), out result))
                {
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception  )
            {
                result = 0;
            }
            return rtn;
        }
        /// <summary>
        /// 지정한 컨트롤이 숫자인지를 판별한다.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="result"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static bool IsNumeric(this Control c, out long result, int min = int.MinValue, int max = int.MaxValue)
        {
            var rtn = false;
            try
            {
                // This overload takes int bounds for a long result. The bounds are widened to long
                // in the comparison, so with the defaults any value above int.MaxValue or below
                // int.MinValue is rejected.
                if (long.TryParse(c.Text.Replace(",", ""), out result))
                {
                    if (result < min || result > max)
                    {
                        result = 0;
                    }
                    else
                    {
                        rtn = true;
                    }
                }
            }
            catch (Exception  )
            {
                result = 0;
            }
            return rtn;
        }
        /// <summary>
        /// 숫자인지 여부 확인 반환
        /// </summary>
        /// <param name="c"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static long GetNum(this Control c, long min = int.MinValue, long max = int.MaxValue)
        {
            try
            {
                // The long bounds are cast to int, which selects the int-bounded Control overload
                // above. Its bool result is discarded, and the value, 0 on any failure, is
                // returned.
                c.IsNumeric(out long result, (int)min, (int)max);
                return result;
            }
            catch (Exception  )
            {
                return 0;
            }
        }
        /// <summary>
        /// 숫자인지 여부 확인 반환
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetNum(this string inData, int min = int.MinValue, int max = int.MaxValue)
        {
            try
            {
                // Bounds are widened to long and the long string overload does the parsing. A
                // successful result lies within [min, max], both int values, so the cast back to
                // int on the next line keeps every digit.
                inData.IsNumeric(out long result, (long)min, (long)max);
                return (int)result;
            }
            catch (Exception  )
            {
                return 0;
            }
        }
        /// <summary>
        /// 숫자인지 여부 확인 반환
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static long GetNum(this string inData, long min = long.MinValue, long max = long.MaxValue)
        {
            try
            {
                // Returns 0 both when parsing fails and when the value is out of range, so a real
                // 0 and a rejection look the same to the caller.
                inData.IsNumeric(out long result, min, max);
                return result;
            }
            catch (Exception  )
            {
                return 0;
            }
        }
        /// <summary>
        /// 소수점 숫자인지 여부 확인 반환
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static decimal GetNum(this string inData, decimal min = decimal.MinValue, decimal max = decimal.MaxValue)
        {
            try
            {
                // Same as the long version with decimal parsing; rejected input yields 0.
                inData.IsNumeric(out decimal result, min, max);
                return result;
            }
            catch (Exception  )
            {
                return 0;
            }
        }
        /// <summary>
        /// 문자열의 Blank여부를 판단한다. (Null-yes, "" - yes, " " - yes) 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        /// <remarks>문자열이 blank인지를 확인한다.(Null, , " ")</remarks>
        public static bool IsBlank(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// VBA의 StrConv의 내용만 구현한 함수 제한된 부분만 구현하였음
        /// </summary>
        /// <param name="str"></param>
        /// <param name="Conversion"></param>
        /// <returns></returns>
        public static string StrConv(this string str, VbStrConvEnum Conversion)
        {
            string cstr;

            switch (Conversion)
            {
                case VbStrConvEnum.vbUnicode:
                    // The string's UTF-16 bytes are decoded as if they were in Encoding.Default's
                    // code page and re-encoded as UTF-16. The next line turns the resulting bytes
                    // back into a string.
                    byte[] bytes = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Unicode.GetBytes(str));
                    cstr = Encoding.Unicode.GetString(bytes);
                    break;

                case VbStrConvEnum.vbFromUnicode:
                    // The ANSI bytes are re-read as UTF-16, packing two ANSI bytes into each char;
                    // an odd last byte is paired with the terminating zero. The unmanaged buffer is
                    // freed right after the copy.
                    IntPtr pnt = Marshal.StringToHGlobalAnsi(str);
                    cstr = Marshal.PtrToStringUni(pnt, (Encoding.Default.GetByteCount(str) + 1) / 2);
                    Marshal.FreeHGlobal(pnt);
                    break;

                default:
                    // Any other conversion value returns the input unchanged.
                    cstr = str;
                    break;
            }

            return cstr;
        }

        /// <summary>
        /// 바이트 단위로 주어진 문자열의 길이를 반환
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int LenB(this string str)
        {
            // Encoding.Default depends on the runtime and system settings, so the count can differ
            // between machines. StrCut instead fixes the Korean code page.
            return Encoding.Default.GetByteCount(str);
        }

        /// <summary>
        /// 주어진 문자열의 바이트 단위로 자름 한글을 처리하기 때문에 코드 페이지를 KOR로 바꿈
        /// </summary>
        /// <param name="str"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static string StrCut(this string str, int byteCount)
        {
            // Byte counts use the fixed Korean code page ks_c_5601-1987, in which a Hangul
            // syllable takes two bytes and an ASCII character one.
            Encoding koreaCP = Encoding.GetEncoding("ks_c_5601-1987");
            byte[] bArr = koreaCP.GetBytes(str);

            // A string that already fits within byteCount is returned as is.
            if (bArr.Length <= byteCount)
                return str;

            // A two-byte character that the cut would split is left out whole.
            int length = str.Length;
            // Shortens one character at a time and re-encodes the prefix on each pass. For
            // example, three Hangul syllables take 6 bytes. With byteCount 5, length 3 gives 6 > 5
            // and length 2 gives 4, so two syllables are returned.
            while (koreaCP.GetByteCount(str.Substring(0, length)) > byteCount)
                length--;
            return str.Substring(0, length);
        }

        /// <summary>
        /// 주민번호1 주민번호1 + 주민번호2를 이용해서 날짜로 반환함 yyyy년 mm월 dd일
        /// </summary>
        /// <param name="jumin1"></param>
        /// <param name="jumin2"></param>
        /// <returns></returns>
        public static string JuminFormat(this string jumin1, string jumin2)
        {
            string rtn;
            // Only a 6-character front part is turned into a date. Any other length goes to
            // JuminFrontMask, so the output is masked rather than a date.
            if (jumin1.Length == 6)
            {
                string tmp;
                // A rear part starting with 3 or 4 puts the year in the 2000s; anything else,
                // including an empty rear part, gives the 1900s. For example, "990101" with a rear
                // part starting "1" becomes "19990101".
                if (jumin2.StartsWith("3") || jumin2.StartsWith("4"))
                {
                    tmp = "20" + jumin1.Substring(0, 6);
                }
                else
                {
                    tmp = "19" + jumin1.Substring(0, 6);
                }

                // When IsDate accepts the eight-digit string, it is reformatted, e.g. "19990101"
                // becomes "1999년 01월 01일". Otherwise the six digits are split two by two without a
                // century.
                if (tmp.IsDate())
                {
                    rtn = DateTime.ParseExact(tmp, "yyyyMMdd", null).ToString("yyyy년 MM월 dd일");
                }
                else
                {
                    rtn = jumin1.Substring(0, 2) + "년 " + jumin1.Substring(2, 2) + "월 " + jumin1.Substring(4, 2) + "일";
                }

            }
            else
            {
                rtn = JuminFrontMask(jumin1);
            }

            return rtn;
        }


        /// <summary>
        /// 주민번호1 주민번호1 + 주민번호2를 이용해서 날짜로 반환함 yyyy-mm-dd
        /// </summary>
        /// <param name="jumin1"></param>
        /// <param name="jumin2"></param>
        /// <returns></returns>
        public static string JuminToDate(this string jumin1, string jumin2)
        {
            string rtn;
            // Same century rule as JuminFormat, with output as yyyy-MM-dd, e.g. "1999-01-01". A
            // front part whose length isn't 6 is returned unmasked, unlike JuminFormat.
            if (jumin1.Length == 6)
            {
                string tmp;
                if (jumin2.StartsWith("3") || jumin2.StartsWith("4"))
                {
                    tmp = "20" + jumin1.Substring(0, 6);
                }
                else
                {
                    tmp = "19" + jumin1.Substring(0, 6);
                }

                if (tmp.IsDate())
                {
                    rtn = DateTime.ParseExact(tmp, "yyyyMMdd", null).ToString("yyyy-MM-dd");
                }
                else
                {
                    // An invalid date keeps two-digit fields only, e.g. "991399" becomes
                    // "99-13-99".
                    rtn = jumin1.Substring(0, 2) + "-" + jumin1.Substring(2, 2) + "-" + jumin1.Substring(4, 2);
                }

            }
            else
            {
                rtn = jumin1;
            }

            return rtn;
        }

        /// <summary>
        /// jumin이 7글자 미만일때 처리
        /// </summary>
        /// <param name="jumin"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string JuminMask(this string jumin)
        {
            string rtn;
            // Input shorter than 7 characters is treated as a front part only. Longer input splits
            // at index 6, e.g. "9001011234567" becomes "90***1-1*****7".
            if (jumin.Length < 7)
            {
                rtn = JuminFrontMask(jumin);
            }
            else
            {
                string frontJumin = jumin.Substring(0, 6);
                string backJumin = jumin.Substring(6);
                rtn = JuminFrontMask(frontJumin) + "-" + JuminRearMask(backJumin);
            }

            return rtn;
        }

        /// <summary>
        /// 주민번호 뒷자리 마스킹
        /// </summary>
        /// <param name="jumin"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string JuminRearMask(this string jumin)
        {

            // Keeps the first and last characters and stars everything between, e.g. "1234567"
            // becomes "1*****7". Length 2 keeps only the first, so "12" becomes "1*". Lengths 0
            // and 1 come back unchanged.
            switch (jumin.Length)
            {
                case 0:
                    return jumin;
                case 1:
                    return jumin;
                case 2:
                    {
                        string sFront = jumin.Substring(0, 1);
                        string sMask = new string('*', jumin.Length - sFront.Length);
                        string sEnd = "";
                        return sFront + sMask + sEnd;
                    }
                default:
                    {
                        string sFront = jumin.Substring(0, 1);
                        // Subtracting the kept first and last characters from the length gives the
                        // star count.
                        string sMask = new string('*', jumin.Length - sFront.Length - 1);
                        string sEnd = jumin.Substring(jumin.Length - 1, 1);
                        return sFront + sMask + sEnd;
                    }
            }
        }

        /// <summary>
        /// 주민번호 앞자리 마스킹
        /// </summary>
        /// <param name="jumin"></param>
        /// <returns></returns>
        public static string JuminFrontMask(this string jumin)
        {
            // How many characters stay visible depends on the length, e.g. "12345" becomes "12**5"
            // and "900101" becomes "90***1". Lengths 0 and 1 are returned unchanged.
            switch (jumin.Length)
            {
                case 0:
                    return jumin;
                case 1:
                    return jumin;
                case 2:
                    return jumin.Substring(0, 1) + "*";
                case 3:
                    {
                        string sFront = jumin.Substring(0, 1);
                        string sMask = "*";
                        string sEnd = jumin.Substring(2, 1);
                        return sFront + sMask + sEnd;
                    }
                case 4:
                    {
                        string sFront = jumin.Substring(0, 1);
                        string sMask = "**";
                        string sEnd = jumin.Substring(3, 1);
                        return sFront + sMask + sEnd;
                    }
                case 5:
                    {
                        string sFront = jumin.Substring(0, 2);
                        string sMask = "**";
                        string sEnd = jumin.Substring(4, 1);
                        return sFront + sMask + sEnd;
                    }
                case 6:
                    {
                        string sFront = jumin.Substring(0, 2);
                        string sMask = "***";
                        string sEnd = jumin.Substring(5, 1);
                        return sFront + sMask + sEnd;
                    }
                default:
                    {
                        // From 7 characters on, only the first three stay visible, e.g. "9001011"
                        // becomes "900****".
                        string sFront = jumin.Substring(0, 3);
                        string sMask = new string('*', jumin.Length - sFront.Length);
                        string sEnd = "";
                        return sFront + sMask + sEnd;
                    }
            }
        }

        /// <summary>
        /// 주민번호에서 앞주민번호 하이픈 뺀 주민번호 6자리를 얻어온다..
        /// </summary>
        /// <param name="jumin"></param>
        /// <returns></returns>
        public static string GetJuminFront(this string jumin, out string juminRear)
        {
            juminRear = string.Empty;
            // Hyphens are removed wherever they are. The first six characters are then the front
            // and the rest goes to juminRear, so "900101-1234567" gives "900101" and "1234567".
            // With six or fewer characters, juminRear stays empty.
            jumin = jumin.Replace("-", "");

            if (jumin.Length <= 6)
                return jumin;

            string frontJumin = jumin.Substring(0, 6);
            juminRear = jumin.Substring(6);

            return frontJumin;
        }

        /// <summary>
        /// 생년일자 주민번호로 변환를 얻어온다..
        /// </summary>
        /// <param name="birthDate"></param>
        /// <returns></returns>
        public static string BirthdayToJumin(this string birthDate, bool isFemale)
        {
            // Hyphens are stripped, so "1990-01-01" and "19900101" both work. Anything that isn't
            // 8 characters long and accepted by IsDate gives an empty string.
            birthDate = birthDate.Replace("-", "");

            if (birthDate.Length == 8 && birthDate.IsDate())
            {
                DateTime birthday = DateTime.ParseExact(birthDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                // The year picks the digit after the date: 1 or 2 before 2000, 3 or 4 from 2000,
                // with isFemale taking the even one. For example, 1990-01-01 with isFemale gives
                // "9001012******".
                if (birthday.Year < 2000)
                    return birthday.ToString("yyMMdd") + (isFemale ? "2" : "1") + "******";
                else
                    return birthday.ToString("yyMMdd") + (isFemale ? "4" : "3") + "******";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// 이름을 마스킹
        /// </summary>
        /// <param name="name"></param>
        /// <param name="firstVoice">마스킹 대신 초성으로 표시</param>
        /// <returns></returns>
        public static string NameMasking(this string name, bool firstVoice = false)
        {
            // Two-character names keep the first character; three-character names keep the first
            // and last. Longer names keep everything but the last three, mask two and keep the
            // final one, e.g. "ABCDE" becomes "AB**E". With firstVoice, the masked part is
            // CastFirstVoiceString's result instead of stars.
            switch (name.Length)
            {
                case 0:
                    return name;
                case 1:
                    return name;
                case 2:
                    {
                        string sFront = name.Substring(0, 1);
                        string sMask = firstVoice ? name.Substring(1).CastFirstVoiceString() : "*";
                        string sEnd = "";
                        return sFront + sMask + sEnd;
                    }
                case 3:
                    {
                        string sFront = name.Substring(0, 1);
                        string sMask = firstVoice ? name.Substring(1, 1).CastFirstVoiceString() : "*";
                        string sEnd = name.Substring(2, 1);
                        return sFront + sMask + sEnd;
                    }
                default:
                    {

                        const int MASK_COUNT = 2;

                        // With MASK_COUNT 2, the two characters before the last are masked, so a
                        // four-character name keeps one leading character.
                        string sFront = name.Substring(0, name.Length - MASK_COUNT - 1);
                        string sMask = (firstVoice) ? name.Substring(name.Length - MASK_COUNT - 1, MASK_COUNT).CastFirstVoiceString() : new string('*', MASK_COUNT);
                        string sEnd = name.Substring(name.Length - 1, 1);
                        return sFront + sMask + sEnd;
                    }
            }
        }

        /// <summary>
        /// 보안 매세지 4,4
        /// </summary>
        /// <param name="auth"></param>
        /// <returns></returns>
        public static string AuthNumberBlank(this string auth)
        {
            string part1, part2, part3, rtn;

            // Only lengths 8, 9 and 10 are split with spaces, as 4+4, 3+3+3 and 4+4+2, e.g.
            // "1234567890" becomes "1234 5678 90". Other lengths are returned unchanged.
            switch (auth.Length)
            {
                case 8:
                    part1 = auth.Substring(0, 4);
                    part2 = auth.Substring(4, 4);
                    rtn = part1 + " " + part2;
                    break;
                case 9:
                    part1 = auth.Substring(0, 3);
                    part2 = auth.Substring(3, 3);
                    part3 = auth.Substring(6, 3);
                    rtn = part1 + " " + part2 + " " + part3;
                    break;
                case 10:
                    part1 = auth.Substring(0, 4);
                    part2 = auth.Substring(4, 4);
                    part3 = auth.Substring(8, 2);
                    rtn = part1 + " " + part2 + " " + part3;
                    break;
                default:
                    rtn = auth;
                    break;
            }

            return rtn;
        }

        /// <summary>
        /// 전화번호 표시
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static string PhoneNumber(this string phone, bool mask = true, string seperator = "-")
        {
            string part1, part2, part3, rtn;

            // Hyphens, parentheses and spaces are removed before the length picks the layout, so
            // formatted and bare input give the same result.
            string phone2 = phone.Replace("-", "").Replace("(", "").Replace(")", "").Replace(" ", ""); ;

            switch (phone2.Length)
            {
                case 7: // XXXXXXX -> XXX-XXXX
                    part1 = phone2.Substring(0, 3);
                    part2 = phone2.Substring(3, 4);
                    // Only the first digit of the last group is starred here, e.g. "1234567"
                    // becomes "123-*567".
                    if (mask)
                        part2 = "*" + part2.Substring(1);
                    rtn = part1 + seperator + part2;
                    break;

                case 8: // XXXXXXXX -> XXXX-XXXX
                    part1 = phone2.Substring(0, 4);
                    part2 = phone2.Substring(4, 4);
                    if (mask)
                        part2 = "*" + part2.Substring(1);

                    rtn = part1 + seperator + part2;
                    break;

                case 9:  // XXXXXXXXX -> XX-XXX-XXXX
                    part1 = phone2.Substring(0, 2);
                    part2 = phone2.Substring(2, 3);
                    part3 = phone2.Substring(5, 4);
                    if (mask)
                        part2 = part2.Replace(part2, new string('*', part2.Length));

                    rtn = part1 + seperator + part2 + seperator + part3;
                    break;

                case 10:
                    // A leading 02 takes a two-digit first group and a four-digit middle, e.g.
                    // "0212345678" becomes "02-****-5678". Other 10-digit numbers split 3-3-4.
                    if (phone2.StartsWith("02")) // 02-XXXX-XXXX
                    {
                        part1 = phone2.Substring(0, 2);
                        part2 = phone2.Substring(2, 4);
                        part3 = phone2.Substring(6, 4);
                    }
                    else // XXX-XXX-XXXX
                    {
                        part1 = phone2.Substring(0, 3);
                        part2 = phone2.Substring(3, 3);
                        part3 = phone2.Substring(6, 4);
                    }

                    if (mask)
                        part2 = part2.Replace(part2, new string('*', part2.Length));

                    rtn = part1 + seperator + part2 + seperator + part3;
                    break;

                case 11: // XXXXXXXXXXX -> XXX-XXXX-XXXX
                    part1 = phone2.Substring(0, 3);
                    part2 = phone2.Substring(3, 4);
                    part3 = phone2.Substring(7, 4);
                    if (mask)
                        part2 = part2.Replace(part2, new string('*', part2.Length));
                    rtn = part1 + seperator + part2 + seperator + part3;
                    break;

                default:
                    // Numbers of 12 to 15 digits keep the 3-4 split and put all remaining digits
                    // in the last group. Lengths below 7 return the original phone with its
                    // separators intact.
                    if (phone2.Length > 11 && phone2.Length < 16)
                    {
                        part1 = phone2.Substring(0, 3);
                        part2 = phone2.Substring(3, 4);
                        // For example, "123456789012" becomes "123-****-89012" when mask is true.
                        part3 = phone2.Substring(7);
                        if (mask)
                            part2 = part2.Replace(part2, new string('*', part2.Length));

                        rtn = part1 + seperator + part2 + seperator + part3;
                    }
                    else if (phone2.Length >= 16)
                    {
                        part1 = phone2.Substring(0, 3);
                        part2 = phone2.Substring(3, 4);
                        part3 = phone2.Substring(7, 4);
                        if (mask)
                            part3 = part3.Replace(part3, new string('*', part3.Length));
                        // From 16 digits on, the third four-digit group is masked instead and the
                        // rest is appended as a fourth group. For example, "12345678901234567"
                        // becomes "123-4567-****-234567".
                        rtn = part1 + seperator + part2 + seperator + part3 + seperator + phone2.Substring(11);
                    }
                    else
                    {
                        rtn = phone;
                    }

                    break;
            }

            return rtn;
        }

        /// <summary>
        /// 사업자 등록번호 표시
        /// </summary>
        /// <param name="bizNo"></param>
        /// <returns></returns>
        public static string BizNumber(this string bizNo)
        {
            // Hyphens and spaces are removed. Only a 10-character all-digit value is reformatted
            // 3-2-5, e.g. "1234567890" becomes "123-45-67890". Anything else comes back stripped.
            var bizNumber = bizNo.Replace("-", "").Replace(" ", "");

            try
            {
                if (bizNumber.IsNumeric() && bizNumber.Length == 10)
                {
                    bizNumber = bizNumber.Substring(0, 3) + "-" + bizNumber.Substring(3, 2) + "-" + bizNumber.Substring(5, 5);
                }
            }
            catch
            {
                // If a step above throws, the original bizNo is returned with its hyphens and
                // spaces.
                bizNumber = bizNo;
            }
            return bizNumber;
        }

        /// <summary>
        /// Html[{  }] => 숫자를 이용해
        /// </summary>
        /// <param name="sHTML"></param>
        /// <returns></returns>
        public static string HtmlInJson(string sHTML)
        {
            // Takes the text from the first "[{" through the last "}]"; the + 2 below keeps the
            // closing bracket pair. Returns an empty string when either marker is missing.
            var startIndex = sHTML.IndexOf("[{");
            var endIndex = sHTML.LastIndexOf("}]");

            if (startIndex < 0 || endIndex < 0)
                return "";

            return sHTML.Substring(startIndex, endIndex + 2 - startIndex);
        }

        /// <summary>
        /// Parsing 할 문자열을 Char로 변환
        /// </summary>
        /// <param name="decValues"></param>
        /// <returns></returns>
        public static string DecToChar(params string[] decValues)
        {
            var rt = string.Empty;

            // Entries are converted in order and concatenated; an empty array gives an empty
            // string.
            foreach (var cd in decValues)
            {
                // An entry that doesn't parse leaves decI at 0 and appends a NUL character rather
                // than being skipped. For example, ("65", "66") gives "AB".
                int.TryParse(cd, out int decI);
                rt += Convert.ToString((char)decI);
            }

            return rt;
        }

        /// <summary>
        /// int To Char
        /// </summary>
        /// <param name="decValue"></param>
        /// <returns></returns>
        public static string DecToChar(this int decValue)
        {
            return string.Empty + Convert.ToString((char)decValue);
        }

        /// <summary>
        /// ean13 코드 체크
        /// </summary>
        /// <param name="source">12자리 숫자 문자열</param>
        /// <returns></returns>
        public static string GetEAN13(this string source)
        {
            int sum = 0;
            // Only a 12-character source gets a check digit appended; any other length is returned
            // as passed.
            if (source.Length != 12)
                return source;

            // Positions are counted from 1 on the left: even positions weigh 3 and odd positions
            // 1. For "400638133393", the odd-position digits sum to 20 and the even-position
            // digits to 23, times 3 is 69, for a total of 89.
            for (int i = source.Length; i >= 1; i--)
            {
                int cdata = Convert.ToInt32(source.Substring(i - 1, 1));
                if (i % 2 == 0)
                    sum += cdata * 3;
                else
                    sum += cdata;
            }

            // The check digit raises the sum to the next multiple of 10, and the outer % 10 turns
            // a 10 into 0. For 89 it is 1, giving "4006381333931".
            int res = ((10 - (sum % 10)) % 10);
            return string.Format("{0}{1}", source, res);
        }

        /// <summary>
        /// 초성값으로 찾기
        /// </summary>
        /// <param name="choSung"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string ChoSungSearch(string choSung, string fieldName)
        {
            string str;

            // Each initial consonant maps to a half-open range of syllables, from the first
            // syllable with that consonant up to the first with the next. For example, ("ㄱ",
            // "NAME") gives "NAME >= '가' AND NAME < '나'". fieldName is placed into the SQL text as
            // passed.
            switch (choSung)
            {
                case "ㄱ":
                    str = fieldName + " >= '가' AND " + fieldName + " < '나'";
                    break;
                case "ㄴ":
                    str = fieldName + " >= '나' AND " + fieldName + " < '다'";
                    break;
                case "ㄷ":
                    str = fieldName + " >= '다' AND " + fieldName + " < '라'";
                    break;
                case "ㄹ":
                    str = fieldName + " >= '라' AND " + fieldName + " < '마'";
                    break;
                case "ㅁ":
                    str = fieldName + " >= '마' AND " + fieldName + " < '바'";
                    break;
                case "ㅂ":
                    str = fieldName + " >= '바' AND " + fieldName + " < '사'";
                    break;
                case "ㅅ":
                    str = fieldName + " >= '사' AND " + fieldName + " < '아'";
                    break;
                case "ㅇ":
                    str = fieldName + " >= '아' AND " + fieldName + " < '자'";
                    break;
                case "ㅈ":
                    str = fieldName + " >= '자' AND " + fieldName + " < '차'";
                    break;
                case "ㅊ":
                    str = fieldName + " >= '차' AND " + fieldName + " < '카'";
                    break;
                case "ㅋ":
                    str = fieldName + " >= '카' AND " + fieldName + " < '타'";
                    break;
                case "ㅌ":
                    str = fieldName + " >= '타' AND " + fieldName + " < '파'";
                    break;
                case "ㅍ":
                    str = fieldName + " >= '파' AND " + fieldName + " < '하'";
                    break;
                case "ㅎ":
                    str = fieldName + " >= '하' AND " + fieldName + " < '힣'";
                    break;
                default:
                    // Any other input becomes a LIKE '%…%' condition. Single quotes are doubled to
                    // keep the literal closed, and null counts as empty, giving '%%', which
                    // matches any non-null value.
                    str = fieldName + " LIKE " + "'%" + (choSung ?? string.Empty).Replace("'", "''") + "%'";
                    break;
            }

            return str;
        }

        /// <summary>
        /// HTML 공백 처리
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static string ReplaceNbps(this string html)
        {
            // Every single space becomes &nbsp;, so runs of spaces keep their width in HTML.
            return html.Replace(" ", "&nbsp;");
        }

        /// <summary>
        /// html 줄바꿈 처리
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static string ReplaceBreakLine(this string html)
        {
            // Only CRLF pairs are converted; a lone \n or \r is left as it is.
            return html.Replace("\r\n", "<br>");
        }

        /// <summary>
        /// 줄바꿈 처리 HTML 문자열 + 줄바꿈 처리
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static string BreakLineTag(this string html)
        {
            return html + "<br>";
        }

        /// <summary>
        /// 해당 클래스의 첫번째 속성값을 가져온다.
        /// </summary>
        /// <returns></returns>
        public static object GetFirstProperty<T>(this T classObject)
        {
            object rt = null;

            // Reads whichever public property GetProperties lists first; a type with no public
            // properties gives null.
            var properties = classObject.GetType().GetProperties();
            if (properties.Length == 0)
                return rt;
            return properties[0].GetValue(classObject);
        }

        /// <summary>
        /// 숫자를 한글로 변환
        /// 10단위로 만, 억, 조, 경 (한자릿수의 10단위 X,나머지는 네자리 단위 변환 10,000의 배수가 되는 숫자까지만 가능)
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string NumberToKorean(this long number)
        {
            if (number == 0)
                return "영";

            // The number is cut into four-digit groups from the right. Each nonzero group is
            // spelled digit by digit and followed by its group unit, and zero groups add nothing.
            string[] unitWords = { "", "만", "억", "조", "경" };
            var splitUnit = 10000;
            string[] txtNumber = { "영", "일", "이", "삼", "사", "오", "육", "칠", "팔", "구" };
            string[] txtDigit = { "", "십", "백", "천" };

            string retStr = "";
            int unitCnt = 0;

            // A negative number skips this loop and returns an empty string.
            while (number > 0)
            {
                // For example, 12345: the first pass takes 2345, spelled "이천삼백사십오", and the second
                // takes 1, spelled "일만", giving "일만이천삼백사십오". 100000000 gives "일억".
                var subNum = (int)(number % splitUnit);
                number /= splitUnit;

                if (subNum > 0)
                {
                    var tempStr = "";
                    for (var i = 0; i < 4; i++)
                    {
                        var digit = subNum % 10;
                        subNum /= 10;

                        // Zero digits add nothing, and a 1 is still spelled out, so 10 gives "일십"
                        // rather than the unit alone.
                        if (digit > 0)
                        {
                            tempStr = txtNumber[digit] + txtDigit[i] + tempStr;
                        }
                    }

                    // Groups are produced from least significant upward, so each group's text goes
                    // in front. unitCnt advances even for zero groups, which keeps later units
                    // aligned.
                    retStr = tempStr + unitWords[unitCnt] + retStr;
                }
                unitCnt++;
            }

            return retStr;
        }

        /// <summary>
        /// Spells a count with native Korean numerals in the ones place and appends suffix. 0
        /// returns "영번째" without the suffix, and a negative number returns the suffix alone.
        /// </summary>
        public static string NumberToKoreanOrdinal(this int number, string suffix = "건")
        {
            if (number == 0)
                return "영번째";

            string[] txtNumber = { "영", "한", "두", "세", "네", "다섯", "여섯", "일곱", "여덟", "아홉" };
            string[] txtDigit = { "", "십", "백", "천" };

            var retStr = "";
            int unitCnt = 0;

            while (number > 0)
            {
                var digit = number % 10;
                if (digit > 0)
                {
                    // In the ones place, 1-4 use 한, 두, 세, 네 and 5-9 use the longer native words.
                    // At higher places only a 1 changes, from 한 to 일. For example, 11 becomes
                    // "일십한" and 25 becomes "두십다섯".
                    retStr = ((unitCnt == 0 && digit <= 4) ? txtNumber[digit] : txtNumber[digit].Replace("한", "일")) + txtDigit[unitCnt] + retStr;
                }
                unitCnt++;
                number /= 10;
            }

            // A leading "일십" becomes "열", so 11 gives "열한건" and 15 gives "열다섯건".
            if (retStr.StartsWith("일십"))
                retStr = retStr.Replace("일십", "열");

            retStr += suffix; //이 뒤에 "건"을 붙임

            return retStr;
        }
    }
}
