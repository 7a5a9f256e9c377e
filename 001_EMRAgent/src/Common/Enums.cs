using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace EMRAgent.Common
{
    

    public enum IniFileTypes
    {
        None = 0,
        EMRAgent = 1,
        EMRAgent_Check = 2,
        EMRAgent_Update = 3
    }

    /// <summary>
    /// EMR 프로그램 종류
    /// </summary>
    public enum EMRProgram
    {
        [Display(Name = "선택안함"), Description("EMR DB서버 OR API서버의 포트 번호를 입력해 주세요.")]
        None = 0,
        [Display(Name = "오스템 원클릭"), Description("오스템 원클릭의 Port 기본값은 8081입니다.")]
        OsstemOneClick = 1,
        [Display(Name = "오스템 하나로"), Description("오스템 하나로의 Port 기본값은 8081입니다.")]
        OsstemHanaro = 2,
        [Display(Name = "오스템 두번에"), Description("오스템 두번에의 Port 기본값은 8081입니다.")]
        OsstemDoobunae = 3,
        [Display(Name = "덴트웹"), Description("덴트웹의 Port 기본값은 1436입니다.")]
        Dentweb = 4,
    }

    /// <summary>
    /// Cloud Service 선택
    /// </summary>
    public enum  EasyDeskService
    {
        [Display(Name = "사용안함")]
        None = 0,
        [Display(Name = "클라우드 CRM")]
        Torvevo = 1
    }

    [Flags]
    public enum VbStrConvEnum
    {
        vbUnicode = 0x40,
        vbFromUnicode = 0x80
    }

    public static class Enums
    {

        // 문자열 -> 숫자로 변환 하는 메서드 확장
        // 사용예) "500".CastEnum<그리드콘트롤정렬방식>();
        // 문자가 숫자로 바뀌지 않는 경우 기본값인 0을 반환한다.
        public static T CastEnum<T>(this string strEnum) where T : struct, IConvertible
        {
            // TryParse failure leaves 0, so non-numeric text gives the zero member instead of an
            // exception.
            try
            {
                Int32.TryParse(strEnum, out int intEnum);

                // Boxing an int and unboxing as T throws unless T's underlying type is int, and
                // then the catch also throws for the same reason.
                return (T)(object)intEnum;
            }
            catch
            {
                return (T)(object)0;
            }
        }

        // 숫자 -> T형으로 변갼하는 메서드 확장
        // 사용예) (0).CastEnum<그리드콘트롤정렬방식>();
        public static T CastEnum<T>(this int intEnum) where T : struct, IConvertible
        {
            try
            {
                // Any int is accepted, including values that have no named member.
                return (T)(object)intEnum;
            }
            catch
            {
                return (T)(object)0;
            }
        }

        // Enum 값 포맷을 지정하기 위한 메서드 확장
        // 사용예) (int)그리드콘트롤정렬방식.AutoSize.ToStringEnum(4);
        // > 0001까지 리턴
        public static string ToStringEnum<TEnum>(this TEnum enumValue, int digits) where TEnum : Enum
        {
            // Zero-padded number, e.g. value 1 with digits 4 gives "0001".
            return Convert.ToInt32(enumValue).ToString(string.Format("D{0}", digits));
        }

        public static T GetEnum<T>(this string strEnum) where T : struct, Enum
        {
            // IsDefined rejects numeric text that names no member, e.g. "99" becomes the zero
            // value rather than an undefined one.
            if (Enum.TryParse(strEnum, out T enumValue) && Enum.IsDefined(typeof(T), enumValue))
                return enumValue;

            return (T)(object)0;
        }

        /// <summary>
        /// 화면 표시 속성 값 가져오기
        /// (@Description 속성을 지정한 값에 대한 설명 출력)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">@Description 속성을 지정할 Enum</param>
        /// <returns></returns>
        public static string GetEnumDescription<T>(this T source)
        {
            // Throws when source is not a named enum member, because GetField then returns null.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])source.GetType().GetField(source.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without a Description attribute this falls back to the Display name, then to the
            // member name.
            if (attributes != null && attributes.Length > 0) return attributes[0].Description;
            else return GetEnumDisplay(source);
        }

        /// <summary>
        /// 화면 표시 속성 값 가져오기
        /// (@Display 속성을 지정한 값에 대한 설명 출력)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">@Display 속성을 지정할 Enum</param>
        /// <returns></returns>
        public static string GetEnumDisplay<T>(this T value)
        {
            
            var displayAttr = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false) as DisplayAttribute[];

            // Without a Display attribute the member name is returned.
            if (displayAttr.Length == 0 )  return value.ToString();

            // With a resource type, the name is used as a key to a public static string property,
            // and the key itself comes back if that property is absent.
            if (displayAttr[0].ResourceType != null)
                return lookupResource(displayAttr[0].ResourceType, displayAttr[0].Name);
            
            if (displayAttr == null) return string.Empty;
            if (displayAttr.Length == 0) return value.ToString();

            return displayAttr[0].Name;
        }

        static string lookupResource(Type resourceManagerProvider, string resourceKey)
        {
            PropertyInfo prop = resourceManagerProvider.GetProperty(resourceKey, BindingFlags.Static | BindingFlags.Public, null, typeof(string), new Type[0], null);
            if (prop != null)
                return (string)prop.GetMethod.Invoke(null, null);

            return resourceKey; // Fallback with the key name
        }
    }
}
