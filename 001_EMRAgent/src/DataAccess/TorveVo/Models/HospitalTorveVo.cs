/*
 * Reshapes a Hospital into the camel-case fields that Torvevo.UpdateHospital posts to the server.
 * The constructor copies the hospital's top-level fields and then the schedule values from its
 * HOSP_TIME_INFO, producing one flat object with no nesting. Values are assigned as they are, with
 * no formatting or checks.
 */
using EMRAgent.Models;

namespace EMRAgent.DataAccess.TorveVo.Models
{
    public class HospitalTorveVo
    {
        /// <summary>
        /// Needs both hosp and hosp.HOSP_TIME_INFO to be non-null; if either is null the
        /// constructor throws NullReferenceException and no object is created.
        /// </summary>
        public HospitalTorveVo(Hospital hosp)
        {
            this.hospId = hosp.HOSP_ID;
            this.hospCrn = hosp.HOSP_CRN;
            this.hospGb = hosp.HOSP_GB;
            this.hospNm = hosp.HOSP_NM;
            this.ceoNm = hosp.CEO_NM;
            this.ceoENm = hosp.CEO_E_NM;
            this.hospAddr = hosp.HOSP_ADDR;
            this.hospTel = hosp.HOSP_TEL;
            this.compId = hosp.COMP_ID;
            this.hospOpSt = hosp.HOSP_OP_ST;
            this.hospMemo = hosp.HOSP_MEMO;
            this.hospIp = hosp.HOSP_IP;
            this.hospPort = hosp.HOSP_PORT;

            // Flattening happens here: holiday, opening, lunch, dinner and reservation times move
            // from the nested time info onto this object.
            this.holidayYN = hosp.HOSP_TIME_INFO.HOLIDAY_YN;
            this.holidayName = hosp.HOSP_TIME_INFO.HOLIDAY_NM;
            this.hospOpenTm = hosp.HOSP_TIME_INFO.HOSP_OPEN_TM;
            this.hospCloseTm = hosp.HOSP_TIME_INFO.HOSP_CLOSE_TM;
            this.lunchYN = hosp.HOSP_TIME_INFO.LUNCH_YN;
            this.lunchStm = hosp.HOSP_TIME_INFO.LUNCH_STM;
            this.lunchEtm = hosp.HOSP_TIME_INFO.LUNCH_ETM;
            this.dinnerYN = hosp.HOSP_TIME_INFO.DINNER_YN;
            this.dinnerStm = hosp.HOSP_TIME_INFO.DINNER_STM;
            this.dinnerEtm = hosp.HOSP_TIME_INFO.DINNER_ETM;
            this.rsvTerm = hosp.HOSP_TIME_INFO.RSV_TERM;
            this.rsvOpenTm = hosp.HOSP_TIME_INFO.RSV_OPEN_TM;
            this.rsvCloseTm = hosp.HOSP_TIME_INFO.RSV_CLOSE_TM;
        }

        /// <summary>
        /// These property names, not the Hospital names, appear in the serialized request body, so
        /// renaming one changes the field the server receives.
        /// </summary>
        public string hospId { get; set; }
        public string hospCrn { get; set; }
        public string hospGb { get; set; }
        public string hospNm { get; set; }
        public string ceoNm { get; set; }
        public string ceoENm { get; set; }
        public string hospAddr { get; set; }
        public string hospTel { get; set; }
        public string compId { get; set; }
        public string hospOpSt { get; set; }
        public string hospMemo { get; set; }
        public string hospIp { get; set; }
        public string hospPort { get; set; }

        public string holidayYN { get; set; }
        public string holidayName { get; set; }
        public string hospOpenTm { get; set; }
        public string hospCloseTm { get; set; }
        public string lunchYN { get; set; }
        public string lunchStm { get; set; }
        public string lunchEtm { get; set; }
        public string dinnerYN { get; set; }
        public string dinnerStm { get; set; }
        public string dinnerEtm { get; set; }
        public string rsvTerm { get; set; }
        public string rsvOpenTm { get; set; }
        public string rsvCloseTm { get; set; }
    }
}
