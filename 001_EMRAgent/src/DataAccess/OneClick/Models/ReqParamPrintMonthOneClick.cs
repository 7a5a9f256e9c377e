/*
 * Builds a monthly print request from a treatment lookup response and the configured printers:
 * kiosk, patient, yearmonth and printdiv come from the response, both printer names from
 * GeneralPrinter, and rcptno is left null.
 */
using EMRAgent.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ReqParamPrintMonthOneClick
    {
        public ReqParamPrintMonthOneClick(ResPatientTreatmentOneClick resTreatment, GeneralPrinter printer)
        {
            Kioskno = resTreatment.kioskno;
            Patid = resTreatment.patid;
            yearmonth = resTreatment.yearmonth;
            printdiv = resTreatment.printdiv;
            rcptprint = printer.ReceiptPrinter;
            presprint = printer.PrescriptionPrinter;
            list = new List<TreatmentOneClick>();
            // The request carries exactly the list GetCheckedTreatments returns; the empty list
            // created on the previous line is replaced by it.
            list = resTreatment.GetCheckedTreatments();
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
