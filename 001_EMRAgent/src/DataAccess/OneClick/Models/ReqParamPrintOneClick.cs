/*
 * Builds a print request for one receipt number from a treatment lookup response. The constructor
 * taking a GeneralPrinter adds both printer names and the treatments from GetCheckedTreatments but
 * no yearmonth, while the one without a printer copies yearmonth and leaves rcptprint, presprint
 * and list null.
 */
using EMRAgent.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ReqParamPrintOneClick
    {
        /// <summary>
        /// Throws NullReferenceException if resTreatment or printer is null; the other constructor
        /// needs only resTreatment.
        /// </summary>
        public ReqParamPrintOneClick(ResPatientTreatmentOneClick resTreatment, GeneralPrinter printer)
        {
            Kioskno = resTreatment.kioskno;
            Patid = resTreatment.patid;
            rcptno = resTreatment.rcptno;
            rcptprint = printer.ReceiptPrinter;
            presprint = printer.PrescriptionPrinter;
            printdiv = resTreatment.printdiv;
            list = new List<TreatmentOneClick>();
            list = resTreatment.GetCheckedTreatments();
        }

        public ReqParamPrintOneClick(ResPatientTreatmentOneClick resTreatment)
        {
            Kioskno = resTreatment.kioskno;
            Patid = resTreatment.patid;
            rcptno = resTreatment.rcptno;
            printdiv = resTreatment.printdiv;
            yearmonth = resTreatment.yearmonth;
        }

        [JsonProperty("kioskno")]
        public string Kioskno { get; set; }

        [JsonProperty("patid")]
        public string Patid { get; set; }

        [JsonProperty("rcptno")]
        public string rcptno { get; set; }

        [JsonProperty("rcptprint")]
        public string rcptprint { get; set; }
        [JsonProperty("presprint")]
        public string presprint { get; set; }
        [JsonProperty("yearmonth")]
        public string yearmonth { get; set; }
        [JsonProperty("printdiv")]
        public string printdiv { get; set; }
        [JsonProperty("list")]
        public List<TreatmentOneClick> list { get; set; }
    }
}
