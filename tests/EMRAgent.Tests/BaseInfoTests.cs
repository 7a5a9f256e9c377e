using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EMRAgent.Helpers;
using EMRAgent.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EMRAgent.Tests
{
    public class BaseInfoTests : IClassFixture<EmrServer>
    {
        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task HospitalInfoForTheClinicsNumberOnly(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                // A numeric number that the sample data knows yields exactly one hospital. Hyphens
                // are stripped before the business number is compared, so a stored value with or
                // without hyphens passes.
                var (status, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetHospitalInfo?HOSP_ID=31600123");
                Assert.Equal("OK", reply.RESULT);
                var hospital = AgentApi.Data<List<Hospital>>(reply).Single();
                Assert.Equal("햇살치과의원", hospital.HOSP_NM);
                Assert.Equal("1234567890", hospital.HOSP_CRN.Replace("-", ""));
                Assert.NotNull(hospital.HOSP_TIME_INFO);

                (status, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetHospitalInfo?HOSP_ID=99999999");
                // A numeric but unknown number is not an error: the reply is a normal one with
                // RESULT set to EMPTY.
                Assert.Equal("EMPTY", reply.RESULT);
                (status, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetHospitalInfo?HOSP_ID=abc");
                // Non-numeric input is refused with HTTP 400 and a message of its own, not only a
                // RESULT code.
                Assert.Equal(400, status);
                Assert.Equal("요양기관기호가 유효하지 않습니다.", reply.MESSAGE);
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task DepartmentsOnBothRoutes(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                foreach (var route in new[] { "BaseInfo/GetDept?DEPT_CD=", "Reservation/GetDept?DEPT_CD=" })
                {
                    var (_, reply) = await AgentApi.Call(HttpMethod.Get, route);
                    Assert.Equal("OK", reply.RESULT);
                    Assert.Equal(new[] { "보존과", "교정과" }, AgentApi.Data<List<Department>>(reply).Select(d => d.DEPT_NM));
                }
                // A department code narrows the list to a single department.
                var (_, one) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetDept?DEPT_CD=2");
                Assert.Equal("교정과", AgentApi.Data<List<Department>>(one).Single().DEPT_NM);
            }
        }

        [Theory]
        [InlineData("OsstemOneClick")]
        [InlineData("Dentweb")]
        public async Task DoctorsAllOrByDepartment(string emrProgram)
        {
            EmrServer.LoadIni(emrProgram);
            using (new AgentApi())
            {
                var (_, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetDoctors?DR_CD=");
                // The names are sorted before comparing, because the test does not depend on the
                // order of the doctor list.
                Assert.Equal(new[] { "김태양", "박바다", "이하늘" }, AgentApi.Data<List<Doctor>>(reply).Select(d => d.DR_NM).OrderBy(n => n));

                (_, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetDoctorByDept?DEPT_CD=1");
                // Department 1 has two of the three doctors.
                Assert.Equal(new[] { "김태양", "이하늘" }, AgentApi.Data<List<Doctor>>(reply).Select(d => d.DR_NM).OrderBy(n => n));

                (_, reply) = await AgentApi.Call(HttpMethod.Get, "BaseInfo/GetDoctors?DR_CD=3");
                Assert.Equal("박바다", AgentApi.Data<List<Doctor>>(reply).Single().DR_NM);
            }
        }

        [Fact]
        public async Task DentWebConnectionTestAnswersConnected()
        {
            EmrServer.LoadIni("Dentweb");
            Program.emrSQL = new SQLHp();
            Assert.Equal("연결성공", (string)JObject.Parse(await new EMRHp().Echo())["Result"]);
        }
    }
}
