/*
 * Receives the result of a patient acceptance call, with key names set through Swan's JsonProperty
 * attribute rather than Newtonsoft's.
 */
using Swan.Formatters;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ResPatientAcceptOneClick
    {
        [JsonProperty("msgcode")]
        public string msgcode { get; set; }
        [JsonProperty("msgnm")]
        public string msgnm { get; set; }
        [JsonProperty("acceptid ")]
        public string acceptid { get; set; }
        [JsonProperty("kioskno")]
        public string kioskno { get; set; }
        [JsonProperty("patid")]
        public string patid { get; set; }
        [JsonProperty("patnm")]
        public string patnm { get; set; }
        [JsonProperty("jumin1")]
        public string jumin1 { get; set; }
        [JsonProperty("jumin2")]
        public string jumin2 { get; set; }

        /// <summary>
        /// Presets msgcode "9999" and a fixed error text, so an instance that nothing fills
        /// afterwards reports an error instead of null fields.
        /// </summary>
        public ResPatientAcceptOneClick()
        {
            msgcode = "9999";
            msgnm = "API 호출오류";
        }
    }
}
