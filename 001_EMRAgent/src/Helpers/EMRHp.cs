/*
 * Forwards every EMR request to one implementation chosen once, in the constructor, from the EMR
 * program setting. OneClick and DentWeb fill the emr field; any other program fills agent, which
 * only Echo uses. Each instance has exactly one of the two fields set, so a changed setting needs
 * a new EMRHp.
 */
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.Interfaces;
using EMRAgent.Models;
using EMRAgent.PelraLio;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// 설정된 EMR 프로그램(원클릭, 덴트웹)으로 요청을 전달한다.
    /// EMR 프로그램이 없으면(None) Echo는 이 Agent의 WebServer로 보낸다.
    /// </summary>
    public class EMRHp : IPelraLio
    {
        /// <summary>
        /// Stays null for any program other than OneClick and DentWeb, so on such an instance only
        /// Echo may be called.
        /// </summary>
        private readonly IPelraLio emr;
        /// <summary>
        /// Set only in the default case, so it is null whenever emr is set.
        /// </summary>
        private readonly PelraLio.EMRAgent agent;

        /// <summary>
        /// Reads Configs.EMRProgram at construction; a later change of the setting does not affect
        /// this instance.
        /// </summary>
        public EMRHp() : this(Configs.EMRProgram)
        {
        }

        public EMRHp(EMRProgram emrProgram)
        {
            switch (emrProgram)
            {
                case EMRProgram.OsstemOneClick:
                    emr = new OneClick();
                    break;
                case EMRProgram.Dentweb:
                    emr = new DentWeb();
                    break;
                // Any value other than the two programs, None included, lands here.
                default:
                    agent = new PelraLio.EMRAgent();
                    break;
            }
        }

        /// <summary>
        /// Echo is the only member with a fallback, using emr when it is set and the agent
        /// otherwise.
        /// </summary>
        public Task<string> Echo() => emr != null ? emr.Echo() : agent.Echo();
        /// <summary>
        /// The remaining members pass their arguments and the returned task through unchanged;
        /// defaults such as an empty dept_CD or a null dr_CD are handed on as given.
        /// </summary>
        public Task<ApiResponse> GetHospitalAsync(string hosp_ID) => emr.GetHospitalAsync(hosp_ID);
        public Task<Hospital> GetHospitalAsync() => emr.GetHospitalAsync();
        public Task<ApiResponse> GetDepartmentAsync(string dept_CD = "") => emr.GetDepartmentAsync(dept_CD);
        public Task<ApiResponse> GetDoctorbyDeptAsync(string dept_CD = null) => emr.GetDoctorbyDeptAsync(dept_CD);
        public Task<ApiResponse> GetDoctorsAsync(string dr_CD = null) => emr.GetDoctorsAsync(dr_CD);
        public Task<ApiResponse> GetListOfVisitDate(ReqListOfVisitDate reqBody) => emr.GetListOfVisitDate(reqBody);
        public Task<ApiResponse> GetWaitingPati(ReqWaitingPati reqBody) => emr.GetWaitingPati(reqBody);
        public Task<WaitingPatients> GetWaitingPatients() => emr.GetWaitingPatients();
        public Task<ApiResponse> GetPatient(ReqPatient reqBody) => emr.GetPatient(reqBody);
        public Task<ApiResponse> AddRetreatment(ReqPatient reqBody) => emr.AddRetreatment(reqBody);
        public Task<ApiResponse> AddRetreatmentFromToss(ReqPatient reqBody) => emr.AddRetreatmentFromToss(reqBody);
        public Task<ApiResponse> AddNewPatient(ReqNewPatient reqBody) => emr.AddNewPatient(reqBody);
        public Task<ApiResponse> AddNewPatientFromToss(ReqNewPatient reqBody) => emr.AddNewPatientFromToss(reqBody);
        public Task<ApiResponse> GetDoctorSchedule(ReqDoctorSchedule reqBody) => emr.GetDoctorSchedule(reqBody);
        public Task<ApiResponse> GetDoctorTimeSchedule(ReqDoctorSchedule reqBody) => emr.GetDoctorTimeSchedule(reqBody);
        public Task<ApiResponse> GetReservation(ReqReservation reqBody) => emr.GetReservation(reqBody);
        public Task<ApiResponse> AddReservation(ReqAddReservation reqBody) => emr.AddReservation(reqBody);
        public Task<ApiResponse> UpdateReservation(ReqAddReservation reqBody) => emr.UpdateReservation(reqBody);
        public Task<ApiResponse> DeleteReservation(ReqAddReservation reqBody) => emr.DeleteReservation(reqBody);
    }
}
