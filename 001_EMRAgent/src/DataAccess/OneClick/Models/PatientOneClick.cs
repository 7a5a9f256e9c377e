/*
 * Describes a patient as exchanged in JSON, with Newtonsoft key names matching the lower-case wire
 * fields.
 */
using Newtonsoft.Json;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class PatientOneClick
    {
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

        [JsonProperty("IsIdentify")]
        public string IsIdentify { get; set; } = "N";

        public PatientOneClick()
        {
        }

        public PatientOneClick(string patId, string isIdentify)
        {
            Patid = patId;
            IsIdentify = isIdentify;
        }
    }
}
