/*
 * Request bodies and result shapes for the agent's calls. Most request classes carry an _API_NAME
 * property with a fixed default operation name, so a serialized instance names its own target
 * without the caller setting it. Constructors turn numbers into the text the requests carry.
 * WaitingPati turns a raw status code into a display name as it is built, based on the EMR program
 * set in Configs.
 */
using System.Collections.Generic;

namespace EMRAgent.Models
{
    public class ReqWaitingPati
    {
        public string HOSP_ID { get; set; }
    }

    public class ReqListOfVisitDate
    {
        public string PAT_ID { get; set; }
        public string DATE_S{ get; set; }
        public string DATE_E { get; set; }
        public string SVC_CD { get; set; }
        /// <summary>
        /// A property initializer, so every constructor leaves it set; a caller can still overwrite
        /// it.
        /// </summary>
        public string _API_NAME { get; set; } = "Common_GetListOfVisitDate";

        /// <summary>
        /// No parameterless constructor is declared, so an instance always needs a service code;
        /// DATE_S and DATE_E stay null until set.
        /// </summary>
        public ReqListOfVisitDate(string svc_cd)
        {
            SVC_CD = svc_cd;
        }

        /// <summary>
        /// Also sets the patient id; the date range is still left for the caller.
        /// </summary>
        public ReqListOfVisitDate(string pat_id, string svc_cd)
        {
            PAT_ID = pat_id;
            SVC_CD = svc_cd;
        }
    }

    public class ReqPatient
    {
        public string PAT_ID { get; set; }
        public string PAT_NM { get; set; }
        public string ID_GB { get; set; }
        public string HOSP_CRN { get; set; }
        public string _API_NAME { get; set; } = "Patient_GetPatient";
    }

    public class ReqNewPatient
    {
        public string PAT_NM { get; set; }
        public string JUMIN_NO { get; set; }
        public string PAT_HP { get; set; }
        public string SMSRECV_YN { get; set; }
        public string ADDRESS1 { get; set; }
        public string ADDRESS2 { get; set; }
        public string ZIP_CD { get; set; }
        /// <summary>
        /// The signature canvas defaults to 600 by 400; SIGN_DATA itself has no default.
        /// </summary>
        public int SIGN_WIDTH { get; set; } = 600;
        public int SIGN_HEIGH { get; set; } = 400;
        public string SIGN_DATA { get; set; }
        /// <summary>
        /// Both flags start as "N" and stay that way unless the caller sets them.
        /// </summary>
        public string IDENTIFY_YN { get; set; } = "N";
        public string ACCEPT_YN { get; set; } = "N";
        public string HOSP_CRN { get; set; }
        public string _API_NAME { get; set; } = "Patient_PostPatient";
    }

    public class ReqAddRetreatment
    {
        public string PAT_ID { get; set; }
        public string TRT_YMD { get; set; }
        public string DEPT_CD { get; set; }
        public string DR_CD { get; set; }
        public int WAIT_SEQ { get; set; }
        public int REQ_GB { get; set; }  // 요청 타입 (1: 진료예약, 2: SMS발송예약, 3: 진료예약+SMS발송예약)
        public string _API_NAME { get; set; } = "OPD_AddRetreatment";
    }

    public class ReqDoctorSchedule
    {
        public string DEPT_CD { get; set; }
        public string DR_CD { get; set; }
        public string YEAR { get; set; }
        public string MONTH { get; set; }
        public string DAY { get; set; }
        public string _API_NAME { get; set; } = "Reservation_GetDaysByDoct";

        /// <summary>
        /// Leaves every date part null, for callers that set the properties directly.
        /// </summary>
        public ReqDoctorSchedule() { }

        /// <summary>
        /// Interpolation adds no zero padding: month 3 becomes "3", not "03", and DAY stays null in
        /// this overload.
        /// </summary>
        public ReqDoctorSchedule(string dr_cd, int year, int month)
        {
            DR_CD = dr_cd;
            YEAR = $"{year}";
            MONTH = $"{month}";
        }

        public ReqDoctorSchedule(string dr_cd, int year, int month, int day)
        {
            DR_CD = dr_cd;
            YEAR = $"{year}";
            MONTH = $"{month}";
            DAY = $"{day}";
        }
    }

    /// <summary>
    /// The only request class in this set with no _API_NAME default.
    /// </summary>
    public class ReqReservation
    {
        public string PAT_ID { get; set; }
        public string START_DT { get; set; }
        public string END_DT { get; set; }
    }

    public class ReqAddReservation
    {
        public string RSV_ID { get; set; }
        public string PAT_ID { get; set; }
        public string REG_YMD { get; set; }
        public string REG_TIME { get; set; }
        public string TIME_SPAN { get; set; }
        public string DEPT_CD { get; set; }
        public string DR_CD { get; set; }
        public int REQ_GB { get; set; }  // 요청 타입 (1: 예약, 2: SMS발송예약, 3: 예약+SMS발송예약)
        public string _API_NAME { get; set; } = "Reservation_AddReservation";
    }

    /// <summary>
    /// Result shape for visit rows; every field is a string, including the date, time and wait
    /// values.
    /// </summary>
    public class VisitList
    {
        // 00:당일예약 || 01:목록
        public string PAT_ID { get; set; }    // 필 수 (환자 아이디)
        public string IO_GB { get; set; }     // 내원구분 (00: 예약, 01: 대기, 02: 진료중, 03: 진료후, 04: 수납완료)
        public string VISIT_YMD { get; set; }
        public string VISIT_TIME { get; set; }
        public string DEPT_CD { get; set; }
        public string DEPT_NM { get; set; }
        public string DR_CD { get; set; }
        public string DR_NM { get; set; }
        public string TRT_MEMO { get; set; }
        public string VISIT_WAIT { get; set; }
        public string CUSTOM1 { get; set; }
        public string CUSTOM2 { get; set; }
    }

    /// <summary>
    /// 대기 환자 정보
    /// </summary>
    public class WaitingPati
    {
        /// <summary>
        /// 접수번호
        /// </summary>
        public int waitingSeq { get; set; }
        
        /// <summary>
        /// 진료과 코드
        /// </summary>
        public string deptCode { get; set; }

        /// <summary>
        /// 진료과 명
        /// </summary>
        public string deptName { get; set; }

        /// <summary>
        /// 대기상태
        /// </summary>
        public string waitingStatus { get; set; }

        /// <summary>
        /// 담당의사 명
        /// </summary>
        public string doctorName { get; set; }

        /// <summary>
        /// 접수시간
        /// </summary>
        public string receptionTime { get; set; }

        /// <summary>
        /// 환자번호
        /// </summary>
        public string chartNo { get; set; }

        /// <summary>
        /// 환자명
        /// </summary>
        public string patientName { get; set; }

        /// <summary>
        /// 성별
        /// </summary>
        public string gender { get; set; }

        /// <summary>
        /// 생년월일
        /// </summary>
        public string bitrh { get; set; }

        /// <summary>
        /// 나이
        /// </summary>
        public string age { get; set; }

        /// <summary>
        /// 메모
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// Every argument is copied as given except waitingStatus, which is translated first.
        /// </summary>
        public WaitingPati(int waitingSeq, string deptCode, string deptName, string waitingStatus, string doctorName, string receptionTime, string chartNo, string patientName, string gender, string bitrh, string age, string memo)
        {
            this.waitingSeq = waitingSeq;
            this.deptCode = deptCode;
            this.deptName = deptName;
            // The raw code is not kept: the property stores the label from GetWaitingStatusName,
            // which may be an empty string.
            this.waitingStatus = GetWaitingStatusName(waitingStatus) ;
            this.doctorName = doctorName;
            this.receptionTime = receptionTime;
            this.chartNo = chartNo;
            this.patientName = patientName;
            this.gender = gender;
            this.bitrh = bitrh;
            this.age = age;
            this.memo = memo;
        }

        /// <summary>
        /// 대기상태 
        /// </summary>
        public string GetWaitingStatusName(string waitingStatus)
        {
            string statusName = string.Empty;
            // Reads the global Configs.EMRProgram at call time, so the same code can map
            // differently if that setting changes.
            switch (Common.Configs.EMRProgram)
            {
                case Common.EMRProgram.Dentweb:
                    // Only Dentweb has a mapping: codes "0" to "4" each get a Korean label, e.g.
                    // "2" gives the in-treatment label. Any other code, and every other EMR
                    // program, falls through and returns string.Empty.
                    switch (waitingStatus)
                    {
                        case "0":
                            statusName = "접수";
                            break;
                        case "1":
                            statusName = "준비완료";
                            break;
                        case "2":
                            statusName = "진료중";
                            break;
                        case "3":
                            statusName = "진료완료";
                            break;
                        case "4":
                            statusName = "수납완료";
                            break;
                        default:
                            break;
                    }
                    break;
                case Common.EMRProgram.None:
                    break;
                case Common.EMRProgram.OsstemOneClick:
                    break;
                case Common.EMRProgram.OsstemHanaro:
                    break;
                case Common.EMRProgram.OsstemDoobunae:
                    break;
                default:
                    break;
            }

            return statusName;
        }
    }

    /// <summary>
    /// 대기 환자 정보 리스트
    /// </summary>
    public class WaitingPatients
    {
        /// <summary>
        /// 의료기관 아이디
        /// </summary>
        public string hospId { get; set; }

        /// <summary>
        /// 대기 환자 정보 리스트
        /// </summary>
        public List<WaitingPati> WaitingPatiList { get; set; }
    }
}
