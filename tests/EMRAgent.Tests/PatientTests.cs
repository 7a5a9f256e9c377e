/*
 * Exercises the agent's Patient routes end to end, once per EMR program setting where the test is
 * a Theory. Each test loads that program's ini through EmrServer and opens an AgentApi for the
 * span of a using block. It posts JSON bodies whose patient fields are encrypted, then checks the
 * decoded reply's RESULT, TITLE or MESSAGE, or the HTTP status. Check-in and registration tests
 * call LoadClinic first, which also fills Configs.MyHospital. Lookup-only tests just load the ini.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.Helpers;
using EMRAgent.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EMRAgent.Tests
{
    /// <summary>
    /// xUnit builds one EmrServer for the whole class and hands the same instance to every test in
    /// it.
    /// </summary>
    public class PatientTests : IClassFixture<EmrServer>
    {
        /// <summary>
        /// Fields carrying patient data go encrypted. Plain fields such as ID_GB, ACCEPT_YN and the
        /// empty-value cases are written without E.
        /// </summary>
        private static string E(string text) => EncryptionHp.Encrypt(text);

        /// <summary>
        /// Keeps only the decoded ApiResponse and drops the status. Tests that assert an HTTP
        /// status call AgentApi.Call themselves.
        /// </summary>
        private static async Task<ApiResponse> Post(string path, object body) => (await AgentApi.Call(HttpMethod.Post, path, body)).Reply;

        /// <summary>
        /// The clinic as the program learns it (timer or hospital-number refresh).
        /// </summary>
        private static async Task LoadClinic(string emrProgram)
        {
            // The ini goes first, then a new SQLHp replaces Program.emrSQL, and only then is the
            // hospital read. The hospital fetch therefore runs after both are set for this
            // program.
            EmrServer.LoadIni(emrProgram);
            Program.emrSQL = new SQLHp();
            Configs.MyHospital = await new EMRHp().GetHospitalAsync();
        }

        /// <summary>
        /// The first case sends a digits-only phone and also tries a resident number. The second
        /// sends a dashed phone and skips that lookup.
        /// </summary>
        [Theory]
        [InlineData("OsstemOneClick", "01011112222", true)]
        [InlineData("Dentweb", "010-1111-2222", false)]
        public async Task LookupByIdPhoneAndResidentNumber(string emrProgram, string phone, bool byResidentNumber)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                // Each pair is an ID_GB kind and its plain id. Single() makes the lookup fail if
                // it returns no patient or more than one.
                var lookups = new List<(string, string)> { ("PID", "1"), ("HP", phone) };
                if (byResidentNumber) lookups.Add(("JUMIN", "8503151234567"));
                foreach (var (kind, id) in lookups)
                {
                    var reply = await Post("Patient/GetPatient", new { PAT_ID = E(id), ID_GB = kind });
                    Assert.Equal("홍길동", AgentApi.Data<List<Patient>>(reply).Single().PAT_NM);
                }
                // Any other ID type is a phone lookup, never the whole patient list.
                var other = await Post("Patient/GetPatient", new { PAT_ID = E(phone), ID_GB = "CHART" });
                Assert.Equal("홍길동", AgentApi.Data<List<Patient>>(other).Single().PAT_NM);
                // An unknown PID is not an error status; the reply carries RESULT "EMPTY".
                Assert.Equal("EMPTY", (await Post("Patient/GetPatient", new { PAT_ID = E("999"), ID_GB = "PID" })).RESULT);
                // An empty, unencrypted PAT_ID must be refused with HTTP 400.
                var (status, _) = await AgentApi.Call(HttpMethod.Post, "Patient/GetPatient", new { PAT_ID = "", ID_GB = "PID" });
                Assert.Equal(400, status);
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task CheckInOncePerDayAndFromTossOnlyForThisClinic(string emrProgram)
        {
            await LoadClinic(emrProgram);
            using (new AgentApi())
            {
                // Checking in patient 4 twice gives OK and then the 중복접수 title, so only one
                // check-in per day is accepted.
                Assert.Equal("OK", (await Post("Patient/AddRetreatment", new { PAT_ID = E("4"), ID_GB = "PID" })).RESULT);
                Assert.Equal("중복접수", (await Post("Patient/AddRetreatment", new { PAT_ID = E("4"), ID_GB = "PID" })).TITLE);

                // After the check-in, the waiting list for that hospital number has to include
                // chart 4.
                var waiting = AgentApi.Data<WaitingPatients>(await Post("Common/GetWaitingPati", new { HOSP_ID = "31600123" }));
                Assert.Contains(waiting.WaitingPatiList, p => p.chartNo == "4");

                // A HOSP_CRN other than the clinic's is refused with the mismatch message. The
                // matching number checks patient 5 in, and the repeat is again flagged as a
                // duplicate.
                Assert.Equal("사업자번호가 일치하지 않습니다.", (await Post("Patient/AddRetreatmentFromToss", new { PAT_ID = E("5"), ID_GB = "PID", HOSP_CRN = "999-99-99999" })).MESSAGE);
                Assert.Equal("OK", (await Post("Patient/AddRetreatmentFromToss", new { PAT_ID = E("5"), ID_GB = "PID", HOSP_CRN = "123-45-67890" })).RESULT);
                Assert.Equal("중복접수", (await Post("Patient/AddRetreatmentFromToss", new { PAT_ID = E("5"), ID_GB = "PID", HOSP_CRN = "123-45-67890" })).TITLE);
            }
        }

        [Fact]
        public async Task DentWebCheckInMapsTheExecutablesExitCodes()
        {
            await LoadClinic("Dentweb");
            using (new AgentApi())
            {
                // An unknown PID and a five-digit JUMIN value must each produce their own distinct
                // MESSAGE text.
                var unknown = await Post("Patient/AddRetreatment", new { PAT_ID = E("99"), ID_GB = "PID" });
                Assert.Equal("환자정보가 존재하지 않습니다.<br>환자정보를 확인해 주세요.", unknown.MESSAGE);
                var badId = await Post("Patient/AddRetreatment", new { PAT_ID = E("12345"), ID_GB = "JUMIN" });
                Assert.Equal("3번째 인수 자릿수, ID 오류.<br>관리업체에 문의하세요.", badId.MESSAGE);
                // Patient 1 (by phone) is checked in today already.
                var byPhone = await Post("Patient/AddRetreatment", new { PAT_ID = E("010-1111-2222"), ID_GB = "HP" });
                Assert.Equal("중복접수", byPhone.TITLE);
            }
        }

        [Fact]
        public async Task DentWebPatientCarriesTheDoctorsDepartment()
        {
            EmrServer.LoadIni("Dentweb");
            using (new AgentApi())
            {
                // Patient 2's doctor is 이하늘 of 보존과 (department 1).
                var patient = AgentApi.Data<List<Patient>>(await Post("Patient/GetPatient", new { PAT_ID = E("2"), ID_GB = "PID" })).Single();
                // Comparing one tuple checks the doctor's name together with the department code
                // and name.
                Assert.Equal(("이하늘", "1", "보존과"), (patient.DR_NM, patient.DEPT_CD, patient.DEPT_NM));
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task NewPatientIsRegistered(string emrProgram)
        {
            await LoadClinic(emrProgram);
            using (new AgentApi())
            {
                // A null crn leaves HOSP_CRN null instead of encrypting it. This lets the same
                // builder serve both the plain and the FromToss routes.
                object NewPatient(string name, string crn) => new
                {
                    PAT_NM = E(name), JUMIN_NO = E("9501012345678"), PAT_HP = E("01077778888"), SMSRECV_YN = E("Y"),
                    ADDRESS1 = E("서울시"), ADDRESS2 = E("1층"), ACCEPT_YN = "Y", HOSP_CRN = crn == null ? null : E(crn)
                };

                var reply = await Post("Patient/AddNewPatient", NewPatient("신환자", null));
                Assert.Equal("OK", reply.RESULT);
                // Under Dentweb the reply holds a reservation, not a patient, so each branch reads
                // DATA as a different type.
                if (emrProgram == "Dentweb")
                {
                    // Not yet registered in DentWeb: the schedule holds the name and phone (patient 0).
                    var booked = AgentApi.Data<List<Reservation>>(reply).Single();
                    // PAT_ID "0" marks a booking made by name and phone without a chart number.
                    Assert.Equal("0", booked.PAT_ID);
                    var today = System.DateTime.Today.ToString("yyyy-MM-dd");
                    // The booking must show up on today's schedule under the same RSV_ID.
                    var schedule = AgentApi.Data<List<Reservation>>(await Post("Reservation/GetReservation", new { START_DT = today, END_DT = today }));
                    Assert.Contains(schedule, r => r.RSV_ID == booked.RSV_ID);
                }
                else
                {
                    var patient = AgentApi.Data<List<Patient>>(reply).Single();
                    Assert.Equal("신환자", patient.PAT_NM);
                    // The new patient is looked up again by the PID the reply returned, and the
                    // stored phone must come back decrypted.
                    var found = await Post("Patient/GetPatient", new { PAT_ID = E(patient.PAT_ID), ID_GB = "PID" });
                    Assert.Equal("01077778888", AgentApi.Data<List<Patient>>(found).Single().PAT_HP);
                }

                Assert.Equal("사업자번호가 일치하지 않습니다.", (await Post("Patient/AddNewPatientFromToss", NewPatient("토스신환", "999-99-99999"))).MESSAGE);
                Assert.Equal("OK", (await Post("Patient/AddNewPatientFromToss", NewPatient("토스신환", "123-45-67890"))).RESULT);
                // An empty, unencrypted PAT_NM must give 400 even though the other fields are
                // valid.
                var (status, _) = await AgentApi.Call(HttpMethod.Post, "Patient/AddNewPatient", new { PAT_NM = "", JUMIN_NO = E("9501012345678"), PAT_HP = E("01077778888") });
                Assert.Equal(400, status);
            }
        }

        [Fact]
        public async Task OneClickConnectionTestAnswersConnected()
        {
            EmrServer.LoadIni("OsstemOneClick");
            // Echo returns JSON, and its Result field must hold the connected text.
            Assert.Equal("연결성공", (string)JObject.Parse(await new EMRHp().Echo())["Result"]);
        }
    }
}
