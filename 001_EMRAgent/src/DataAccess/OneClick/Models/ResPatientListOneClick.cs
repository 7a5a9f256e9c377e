/*
 * Receives a patient list response, with key names set through Swan's JsonProperty attribute.
 */
using Swan.Formatters;
using System.Collections.Generic;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ResPatientListOneClick
    {
        [JsonProperty("msgcode")]
        public string msgcode { get; set; }
        [JsonProperty("msgnm")]
        public string msgnm { get; set; }        
        [JsonProperty("kioskno")]
        public string kioskno { get; set; }
        [JsonProperty("list")]
        public List<PatientOneClick> list { get; set; }

        /// <summary>
        /// Same error presets as the accept response, plus an empty list, so callers can loop over
        /// it without a null check when no patients are filled in.
        /// </summary>
        public ResPatientListOneClick()
        {
            msgcode = "9999";
            msgnm = "API 호출오류";
            list = new List<PatientOneClick>();
        }
    }
}
