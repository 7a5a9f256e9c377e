/*
 * Checks how CallData maps a raw call record's kind and phone roles, and how it picks and formats
 * the date shown for a memo.
 */
using EMRAgentCIDLibs.Models;
using Xunit;

namespace EMRAgent.Tests
{
    public class CallDataTests
    {
        /// <summary>
        /// Every call built here differs only in Kind, so each assertion isolates the kind mapping.
        /// </summary>
        private static CallData Call(short kind) => new CallData(new KTCallData
        {
            DBID = "1", Caller = "01011112222", Callee = "0212345678", Kind = kind, Date = "20261214093000", KTCallMemo = new KTCallMemo()
        });

        [Fact]
        public void MapsEachKindAndItsDirection()
        {
            // Kinds 3 and 4 map to 1 and 2 and treat the callee as this side. Any other kind, such
            // as 9, maps to 0.
            Assert.Equal(1, Call(3).CallKind);
            Assert.Equal(2, Call(4).CallKind);
            Assert.Equal(0, Call(9).CallKind);
            Assert.Equal("0212345678", Call(3).MyPhone);
            Assert.Equal("01011112222", Call(3).YourPhone);

            // Kind 2 swaps the roles: the caller is this side.
            var outgoing = Call(2);
            Assert.Equal(3, outgoing.CallKind);
            Assert.Equal("01011112222", outgoing.MyPhone);
            Assert.Equal("0212345678", outgoing.YourPhone);
        }

        [Fact]
        public void MemoDatePrefersTheUpdateTime()
        {
            // When both stamps are set, the update stamp wins. When it is null, the creation stamp
            // is used. Text that is not a timestamp gives null rather than an exception.
            var call = new CallData { MemoCreateAt = "20261201100000", MemoUpdatedAt = "20261214093000" };
            Assert.Equal("2026-12-14(월) 09:30:00", call.GetMemoDate());

            call.MemoUpdatedAt = null;
            Assert.Equal("2026-12-01(화) 10:00:00", call.GetMemoDate());

            call.MemoCreateAt = "x";
            Assert.Null(call.GetMemoDate());
        }
    }
}
