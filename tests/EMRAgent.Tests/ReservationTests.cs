/*
 * Drives the Reservation routes against the sample calendar described below, once per EMR program
 * setting. Every date is counted from M, which is computed from today, so the tests hold on any
 * run day. Day and Times fetch a doctor's month of days or a single day's slots and pick out the
 * entry under test. Booking builds the body shared by add, update and delete, and Listed reads one
 * day's reservations. In BookMoveAndCancel the RSV_ID returned by the add is the one moved and
 * then deleted, so those steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Models;
using Xunit;

namespace EMRAgent.Tests
{
    /// <summary>
    /// The sample clinic's calendar (stubs/EMRServer/sql): M is the first Monday after today. Doctor 1
    /// is booked on M 10:00 and away on M+1 14:00–16:00, doctor 2 is off all day on M+2, the clinic
    /// is closed on M+3 and every Sunday; lunch is 13:00–14:00, Wednesday has dinner 18:00–19:00.
    /// </summary>
    public class ReservationTests : IClassFixture<EmrServer>
    {
        /// <summary>
        /// Counting starts at 1, so M is never today. If today is Monday, M is the next Monday; if
        /// today is Wednesday, M is today+5. Any seven consecutive days contain exactly one Monday,
        /// so First always finds one.
        /// </summary>
        private static readonly DateTime M = Enumerable.Range(1, 7).Select(d => DateTime.Today.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Monday);

        private static async Task<ApiResponse> Post(string path, object body) => (await AgentApi.Call(HttpMethod.Post, path, body)).Reply;

        private static async Task<DoctorSchedule> Day(string doctor, DateTime day)
        {
            // Asks for the whole month that contains the day, so M.AddDays(-1) falling in the
            // previous month still works. Single then picks the yyyy-MM-dd entry and throws if it
            // is missing or listed twice.
            var reply = await Post("Reservation/GetDaysByDoct", new { DEPT_CD = "1", DR_CD = doctor, YEAR = day.Year.ToString(), MONTH = day.Month.ToString() });
            return AgentApi.Data<List<DoctorSchedule>>(reply).Single(d => d.DAY == day.ToString("yyyy-MM-dd"));
        }

        private static async Task<Dictionary<string, DoctorTimeSchedule>> Times(string doctor, DateTime day)
        {
            var reply = await Post("Reservation/GetTimesByDoct", new { DEPT_CD = "1", DR_CD = doctor, YEAR = day.Year.ToString(), MONTH = day.Month.ToString(), DAY = day.Day.ToString() });
            // Slots are keyed by their TIME text, such as "09:00". A duplicate time would make
            // ToDictionary throw.
            return AgentApi.Data<List<DoctorTimeSchedule>>(reply).ToDictionary(t => t.TIME);
        }

        /// <summary>
        /// rsvId stays null for a new booking. Update and delete pass the id returned by the add.
        /// </summary>
        private static object Booking(string patient, string doctor, DateTime day, string time, string rsvId = null) =>
            new { RSV_ID = rsvId, PAT_ID = patient, DR_CD = doctor, DEPT_CD = "2", REG_YMD = day.ToString("yyyy-MM-dd"), REG_TIME = time };

        private static async Task<List<Reservation>> Listed(DateTime day) =>
            AgentApi.Data<List<Reservation>>(await Post("Reservation/GetReservation", new { START_DT = day.ToString("yyyy-MM-dd"), END_DT = day.ToString("yyyy-MM-dd") })) ?? new List<Reservation>();

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task DaysMarkHolidaysClosedDaysAndDaysOff(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                // M is open for doctor 1. M−1 is a Sunday, and M+2 is doctor 2's day off.
                Assert.Equal("Y", (await Day("1", M)).TREATMENT_YN);
                Assert.Equal("N", (await Day("1", M.AddDays(-1))).TREATMENT_YN);
                Assert.Equal("N", (await Day("2", M.AddDays(2))).TREATMENT_YN);
                var holiday = await Day("1", M.AddDays(3));
                Assert.Equal("N", holiday.TREATMENT_YN);
                // The holiday is closed and its memo starts with the holiday's name.
                Assert.StartsWith("개원기념일", holiday.SCH_MEMO);

                // Month 13 must be rejected with 400 before any calendar is read.
                var (status, _) = await AgentApi.Call(HttpMethod.Post, "Reservation/GetDaysByDoct", new { DEPT_CD = "1", DR_CD = "1", YEAR = "2026", MONTH = "13" });
                Assert.Equal(400, status);
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task TimesCloseBookedLunchDinnerAndAbsentSlots(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                var monday = await Times("1", M);
                // 09:00 is free. 10:00 is closed by the existing booking and 13:00 by lunch, each
                // with its own SCH_MEMO.
                Assert.Equal("Y", monday["09:00"].ISRESERVE_YN);
                Assert.Equal(("N", "예약"), (monday["10:00"].ISRESERVE_YN, monday["10:00"].SCH_MEMO));
                Assert.Equal(("N", "점심시간"), (monday["13:00"].ISRESERVE_YN, monday["13:00"].SCH_MEMO));

                var tuesday = await Times("1", M.AddDays(1));
                Assert.Equal("Y", tuesday["10:00"].ISRESERVE_YN);
                // 14:30 falls inside doctor 1's 14:00–16:00 absence on M+1. 10:00 before it and
                // 16:30 after it stay open.
                Assert.Equal("N", tuesday["14:30"].ISRESERVE_YN);
                Assert.Equal("Y", tuesday["16:30"].ISRESERVE_YN);

                var wednesday = await Times("1", M.AddDays(2));
                Assert.Equal(("N", "저녁시간"), (wednesday["18:00"].ISRESERVE_YN, wednesday["18:00"].SCH_MEMO));
                // Every slot of doctor 2 on M+2 must be closed.
                Assert.All((await Times("2", M.AddDays(2))).Values, t => Assert.Equal("N", t.ISRESERVE_YN));
                // The clinic's weekly closed day and its holiday list their slots, all closed.
                foreach (var closed in new[] { M.AddDays(-1), M.AddDays(3) })
                {
                    var slots = await Times("1", closed);
                    Assert.Equal("N", slots["09:00"].ISRESERVE_YN);
                    Assert.All(slots.Values, t => Assert.Equal("N", t.ISRESERVE_YN));
                }

                // Day 32 must be rejected with 400.
                var (status, _) = await AgentApi.Call(HttpMethod.Post, "Reservation/GetTimesByDoct", new { DEPT_CD = "1", DR_CD = "1", YEAR = "2026", MONTH = "12", DAY = "32" });
                Assert.Equal(400, status);
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task BookMoveAndCancel(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                // The seeded booking for patient 1 at 10:00 on M must already be listed.
                Assert.Contains(await Listed(M), r => r.PAT_ID == "1" && r.REG_TIME == "10:00");

                var added = await Post("Reservation/AddReservation", Booking("4", "3", M, "15:00"));
                // The add returns the new reservation. Its RSV_ID is reused for the move and the
                // delete below.
                var rsvId = AgentApi.Data<List<Reservation>>(added).Single().RSV_ID;
                Assert.Contains(await Listed(M), r => r.RSV_ID == rsvId && r.REG_TIME == "15:00");

                // Doctor 1's 10:00 slot is taken, so another patient cannot book it.
                Assert.Equal("이미 예약된 시간입니다.", (await Post("Reservation/AddReservation", Booking("5", "1", M, "10:00"))).MESSAGE);
                // Patient 4 already holds 15:00 that day, so a second time is refused with a
                // message naming 15:00.
                Assert.Equal("이미 15시00분에 예약이 되어 있습니다.", (await Post("Reservation/AddReservation", Booking("4", "3", M, "16:00"))).MESSAGE);
                // 13:30 lies inside the 13:00–14:00 lunch break.
                Assert.Equal("점심시간은 예약할 수 없는 예약시간 입니다.", (await Post("Reservation/AddReservation", Booking("5", "3", M, "13:30"))).MESSAGE);
                // M is at most 7 days ahead, so M−14 is always at least a week in the past.
                Assert.Equal("예약일시는 과거시점으로 등록이 불가능 합니다.", (await Post("Reservation/AddReservation", Booking("5", "3", M.AddDays(-14), "15:00"))).MESSAGE);

                // Moving the same reservation to 16:00 succeeds, while a new booking at that time
                // was refused at 259.
                var moved = await Post("Reservation/UpdateReservation", Booking("4", "3", M, "16:00", rsvId));
                Assert.Equal("OK", moved.RESULT);
                Assert.Contains(await Listed(M), r => r.RSV_ID == rsvId && r.REG_TIME == "16:00");

                Assert.Equal("OK", (await Post("Reservation/DeleteReservation", Booking("4", "3", M, "16:00", rsvId))).RESULT);
                Assert.DoesNotContain(await Listed(M), r => r.RSV_ID == rsvId);

                // A patient number or date the controller can't read is refused before the chart is asked.
                var (badPatient, _) = await AgentApi.Call(HttpMethod.Post, "Reservation/AddReservation", Booking("x", "3", M, "15:00"));
                // 2026-02-30 is not a real date. This body also leaves out DEPT_CD and RSV_ID.
                var (badDate, _) = await AgentApi.Call(HttpMethod.Post, "Reservation/AddReservation", new { PAT_ID = "4", DR_CD = "3", REG_YMD = "2026-02-30", REG_TIME = "15:00" });
                Assert.Equal((400, 400), (badPatient, badDate));
            }
        }
    }
}
