/*
 * Flattens a KT call record into a display model with a CallKind code and local versus remote
 * numbers, and formats the memo time for display. The KT constructor reads KTCallMemo without a
 * null check, so a record lacking a memo throws NullReferenceException. GetMemoDate relies on
 * DateParse from DateTimeHp.
 */
using EMRAgentCIDLibs.Helpers;
using System;
using System.Globalization;

namespace EMRAgentCIDLibs.Models
{
    public class CallData
    {
        public string CallId { get; set; }
        public string CallDate { get; set; }
        public short CallKind { get; set; }
        public string MyPhone { get; set; }
        public string MyName { get; set; }
        public string YourPhone { get; set; }
        public string YourName { get; set; }
        public string LastVisitDate { get; set; }
        public string APIResult { get; set; }
        public string MemoId { get; set; }
        public string MemoScope { get; set; }
        public string MemoContents { get; set; }
        public string MemoOwner { get; set; }
        public string MemoCreateAt { get; set; }
        public string MemoUpdatedBy { get; set; }
        public string MemoUpdatedAt { get; set; }
        public CallData()
        {

        }
        public CallData(KTCallData callData)
        {
            this.CallId = callData.DBID;
            this.CallDate = callData.Date;
            // Kind 3 becomes 1, 4 becomes 2, 2 becomes 3 and anything else 0. Only Kind 2 swaps
            // roles, putting Caller into MyPhone and Callee into YourPhone.
            switch (callData.Kind)
            {
                case 3:
                    this.CallKind = 1;
                    this.MyPhone = callData.Callee;
                    this.YourPhone = callData.Caller;
                    break;
                case 4:
                    this.CallKind = 2;
                    this.MyPhone = callData.Callee;
                    this.YourPhone = callData.Caller;
                    break;
                case 2:
                    this.CallKind = 3;
                    this.MyPhone = callData.Caller;
                    this.YourPhone = callData.Callee;
                    break;
                default:
                    this.CallKind = 0;
                    this.MyPhone = callData.Callee;
                    this.YourPhone = callData.Caller;
                    break;
            }
            this.APIResult = callData.Result;
            this.MemoId = callData.KTCallMemo.DBID;
            // Type is stored as decimal text, so 2 becomes "2".
            this.MemoScope = callData.KTCallMemo.Type.ToString();
            this.MemoContents = callData.KTCallMemo.Memo;
        }

        /// <summary>
        /// Prefers the update time, falling back to the creation time when it is empty or
        /// unparsable, and returns null if neither parses. For example "20240315093000" renders as
        /// 2024-03-15 with the ko-KR abbreviated weekday in parentheses, then 09:30:00.
        /// </summary>
        public string GetMemoDate()
        {
            var updateAt = this.MemoUpdatedAt.DateParse();
            if (updateAt != null)
                return updateAt?.ToString("yyyy-MM-dd(ddd) HH:mm:ss", new CultureInfo("ko-KR"));

            var createAt = this.MemoCreateAt.DateParse();
            return createAt?.ToString("yyyy-MM-dd(ddd) HH:mm:ss", new CultureInfo("ko-KR"));
        }
    }
}
