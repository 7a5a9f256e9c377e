/*
 * Defines the asynchronous operations the agent performs against an EMR: echo, hospital,
 * department and doctor lookups, visit and waiting-patient lists, patient lookup and registration,
 * doctor schedules, and adding, updating and deleting reservations. Most calls take a request
 * model and return a generic ApiResponse. The parameterless GetHospitalAsync and
 * GetWaitingPatients return typed models instead.
 */
using System.Threading.Tasks;
using EMRAgent.Models;

namespace EMRAgent.Interfaces
{
    public interface IPelraLio
    {
        Task<string> Echo();
        Task<ApiResponse> GetHospitalAsync(string hosp_ID);
        Task<Hospital> GetHospitalAsync();
        /// <summary>
        /// dept_CD defaults to an empty string, while the doctor lookups default their codes to
        /// null.
        /// </summary>
        Task<ApiResponse> GetDepartmentAsync(string dept_CD = "");
        Task<ApiResponse> GetDoctorbyDeptAsync(string dept_CD = null);
        Task<ApiResponse> GetDoctorsAsync(string dr_CD = null);
        Task<ApiResponse> GetListOfVisitDate(ReqListOfVisitDate reqBody);
        Task<ApiResponse> GetWaitingPati(ReqWaitingPati reqBody);
        Task<WaitingPatients> GetWaitingPatients();
        Task<ApiResponse> GetPatient(ReqPatient reqBody);
        Task<ApiResponse> AddRetreatment(ReqPatient reqBody);
        Task<ApiResponse> AddRetreatmentFromToss(ReqPatient reqBody);
        Task<ApiResponse> AddNewPatient(ReqNewPatient reqBody);
        Task<ApiResponse> AddNewPatientFromToss(ReqNewPatient reqBody);
        Task<ApiResponse> GetDoctorSchedule(ReqDoctorSchedule reqBody);
        Task<ApiResponse> GetDoctorTimeSchedule(ReqDoctorSchedule reqBody);
        Task<ApiResponse> GetReservation(ReqReservation reqBody);
        Task<ApiResponse> AddReservation(ReqAddReservation reqBody);
        Task<ApiResponse> UpdateReservation(ReqAddReservation reqBody);
        Task<ApiResponse> DeleteReservation(ReqAddReservation reqBody);
    }
}
