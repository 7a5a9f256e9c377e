using System;
using System.Collections.Generic;
using System.Linq;
using EmbedIO;

namespace EMRAgent.Helpers
{
    public static class ControllerHp
    {
        /// <summary>
        /// 필수 쿼리 매개변수가 모두 있으면 빈 문자열, 없으면 오류 메시지 (이름은 대소문자 구분 없음)
        /// </summary>
        public static string IsValidParam(IHttpContext context, HashSet<string> requiredParams)
        {
            var keys = context.GetRequestQueryData().AllKeys.Where(k => k != null).ToList();
            foreach (var param in requiredParams)
            {
                if (!keys.Any(k => string.Equals(k, param, StringComparison.OrdinalIgnoreCase)))
                    return $"필수입력 매개변수 {param}가 입력되지 않았습니다.";
            }
            return string.Empty;
        }
    }
}
