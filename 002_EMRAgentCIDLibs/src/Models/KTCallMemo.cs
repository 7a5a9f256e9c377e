/*
 * Memo attached to a call. Every property is get-only and the parameterless constructor assigns
 * nothing, so instances it builds keep nulls and a zero Type.
 */
using System;

namespace EMRAgentCIDLibs.Models
{
    public class KTCallMemo
    {
        public string DBID { get; }
        public short Type { get; }
        public string Caller { get; }    // 발신번호
        public string Callee { get; }    // 수신번호
        public string CLDBID { get; }
        public string CallName { get; }
        public string Memo { get; }
        public string MemoGroup { get; }
        public string ProgGroup { get; }
        public string IDate { get; }
        public string UDate { get; }

        public KTCallMemo()
        {

        }
    }
}
