/*
 * Builds the JSON request body for kiosk patient calls, using Newtonsoft key names. Each
 * constructor stamps the kiosk number from Configs.Kiosk and fills only the fields its call needs;
 * the rest stay null, or "N" for IsIdentify. Yes/no options go out as "Y" or "N" strings, not
 * booleans.
 */
using static EMRAgent.Common.Configs;
using Newtonsoft.Json;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ReqParamOneClick
    {
        [JsonProperty("kioskno")]
        public string Kioskno { get; set; }

        [JsonProperty("patid")]
        public string Patid { get; set; }

        [JsonProperty("patnm")]
        public string Patnm { get; set; }

        [JsonProperty("jumin1")]
        public string Jumin1 { get; set; }

        [JsonProperty("jumin2")]
        public string Jumin2 { get; set; }

        [JsonProperty("telno")]
        public string Telno { get; set; }

        [JsonProperty("yearmonth")]
        public string yearmonth { get; set; }

        [JsonProperty("printdiv")]
        public string printdiv { get; set; }

        [JsonProperty("IsResvMemo")]
        public string IsResvMemo { get; set; }

        [JsonProperty("IsSmsRecv")]
        public string IsSmsRecv { get; set; }

        [JsonProperty("Address1")]
        public string Address1 { get; set; }

        [JsonProperty("Address2")]
        public string Address2 { get; set; }

        [JsonProperty("Zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty("SignatureData")]
        public string SignatureData { get; set; }

        [JsonProperty("SignWidth")]
        public int SignWidth { get; set; }

        [JsonProperty("SignHeight")]
        public int SignHeight { get; set; }

        [JsonProperty("IsIdentify")]
        public string IsIdentify { get; set; } = "N";

        public ReqParamOneClick()
        {
        }
        /// <summary>
        /// Lookup by patient id; also sends the reservation-memo option as read from
        /// Configs.OperatingOption at construction time.
        /// </summary>
        public ReqParamOneClick(string patid)
        {
            Kioskno = Kiosk.KioskNo;
            Patid = patid;
            IsResvMemo = OperatingOption.IsResvMemo ? "Y" : "N";
        }

        /// <summary>
        /// Print request: printdiv is sent as its decimal string, so 2 becomes "2"; IsResvMemo is
        /// left null here.
        /// </summary>
        public ReqParamOneClick(string patid, int printdiv)
        {
            Kioskno = Kiosk.KioskNo;
            Patid = patid;
            this.printdiv = printdiv.ToString();
        }

        /// <summary>
        /// Built from entered patient details rather than an id, so Patid stays null; isSmsRecv
        /// true becomes "Y" and false becomes "N".
        /// </summary>
        public ReqParamOneClick(string patnm, string jumin1, string jumin2, string telno, bool isSmsRecv, string address1, string address2, string zipCode)
        {
            Kioskno = Kiosk.KioskNo;
            Patnm = patnm;
            Jumin1 = jumin1;
            Jumin2 = jumin2;
            Telno = telno;
            IsResvMemo = OperatingOption.IsResvMemo ? "Y" : "N";
            IsSmsRecv = isSmsRecv ? "Y" : "N";
            Address1 = address1;
            Address2 = address2;
            Zipcode = zipCode;
        }

        /// <summary>
        /// Monthly print request: the yearmonth string is passed through unchanged alongside the
        /// patient id and printdiv.
        /// </summary>
        public ReqParamOneClick(string patid, string yearmonth, int printdiv)
        {
            Kioskno = Kiosk.KioskNo;
            Patid = patid;
            this.yearmonth = yearmonth;
            this.printdiv = printdiv.ToString();
        }

        /// <summary>
        /// Copies Patid and IsIdentify from the patient, so a patient made with the parameterless
        /// constructor sends "N"; a null patient throws NullReferenceException.
        /// </summary>
        public ReqParamOneClick(PatientOneClick patient)
        {
            Kioskno = Kiosk.KioskNo;
            Patid = patient.Patid;
            IsResvMemo = OperatingOption.IsResvMemo ? "Y" : "N";
            IsIdentify = patient.IsIdentify;
        }
    }
}
