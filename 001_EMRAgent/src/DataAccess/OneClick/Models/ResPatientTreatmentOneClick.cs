/*
 * Models the OneClick replies for a patient's treatment rows, receipt printing, print status and
 * visit dates. ResPatientTreatmentOneClick merges rows from other replies through AddTreatment.
 * Its helpers work through each row's checkFlag: they total the payments of checked rows, list
 * those rows as request parameters or as copies with a new flag, or set one flag on every row. The
 * constructors start each reply type with error values, either the 9999 code with an error message
 * or printyn "E".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;

using EMRAgent.Helpers;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class ResPatientTreatmentOneClick
    {
        /// <summary>
        /// These names are read by Swan's JSON formatter, which EmbedIO uses. Newtonsoft ignores
        /// this attribute and matches on the property names, which here are the same.
        /// </summary>
        [Swan.Formatters.JsonProperty("msgcode")]
        public string msgcode { get; set; }
        [Swan.Formatters.JsonProperty("msgnm")]
        public string msgnm { get; set; }
        [Swan.Formatters.JsonProperty("rcptno")]
        public string rcptno { get; set; }
        [Swan.Formatters.JsonProperty("kioskno")]
        public string kioskno { get; set; }
        [Swan.Formatters.JsonProperty("patid")]
        public string patid { get; set; }
        [Swan.Formatters.JsonProperty("patnm")]
        public string patnm { get; set; }
        [Swan.Formatters.JsonProperty("jumin1")]
        public string jumin1 { get; set; }
        [Swan.Formatters.JsonProperty("jumin2")]
        public string jumin2 { get; set; }
        [Swan.Formatters.JsonProperty("yearmonth")]
        public string yearmonth { get; set; }
        [Swan.Formatters.JsonProperty("printdiv")]
        public string printdiv { get; set; }

        [Swan.Formatters.JsonProperty("list")]
        public List<TreatmentOneClick> list { get; set; }


        // 환자의 첫 내원일
        [Swan.Formatters.JsonProperty("FirstVisit")]
        public DateTime FirstVisit { get; set; }

        // 환자의 가장 최근내원일
        [Swan.Formatters.JsonProperty("LastVisit")]
        public DateTime LastVisit { get; set; }

        public ResPatientTreatmentOneClick()
        {
            // The error code and message stay in place until something overwrites them. The list
            // starts empty so that AddTreatment and the helpers can run without a null check.
            msgcode = "9999";
            msgnm = "API 호출오류";
            list = new List<TreatmentOneClick>();
        }

        public ResPatientTreatmentOneClick(ReqParamOneClick patient)
        {
            msgcode = "9999";
            msgnm = "API 호출오류";
            list = new List<TreatmentOneClick>();
        }

        /// <summary>
        /// Overwrites the patient fields with those of the other reply and appends its rows by
        /// reference. A later SetCheckFlag here therefore also changes those rows in the source.
        /// msgcode, msgnm, yearmonth and printdiv are not copied.
        /// </summary>
        public void AddTreatment(ResPatientTreatmentOneClick patientTreatment)
        {
            rcptno = patientTreatment.rcptno;
            kioskno = patientTreatment.kioskno;
            patid = patientTreatment.patid;
            patnm = patientTreatment.patnm;
            jumin1 = patientTreatment.jumin1;
            jumin2 = patientTreatment.jumin2;

            foreach (TreatmentOneClick treatment in patientTreatment.list)
            {
                list.Add(treatment);
            }
        }

        public int GetCheckedAmount()
        {
            // Sums payment over rows whose checkFlag equals CheckFlag.Checked. With checked rows
            // paying 1000 and 2500 and one unchecked row, the result is 3500. An empty list gives
            // 0, and LINQ's int Sum throws OverflowException past int range.
            return list.Where(x => x.checkFlag == (int)EnumHelper.CheckFlag.Checked).Sum(x => x.payment);
        }

        public int GetCheckedCount()
        {
            // Adds up the checkFlag values of the checked rows. Each of these equals
            // CheckFlag.Checked, so the result is the number of checked rows times that enum
            // value.
            return list.Where(x => x.checkFlag == (int)EnumHelper.CheckFlag.Checked).Sum(x => x.checkFlag);
        }

        public List<ReqParamTreatmentOneClick> GetCheckedList()
        {
            // Builds new request objects from the checked rows without changing the source rows.
            // When nothing is checked, the result is an empty list.
            return list.Where(x => x.checkFlag == (int)EnumHelper.CheckFlag.Checked)
                .Select(x => new ReqParamTreatmentOneClick
                {
                    abseq = x.abseq,
                    payment = x.payment,
                    seq = x.seq,
                    tdate = x.tdate,
                    txtype = x.txtype,
                    txname = x.txname
                }).ToList();
        }

        public List<TreatmentOneClick> GetCheckedTreatments(int checkFlag = (int)EnumHelper.CheckFlag.UnChecked)
        {
            List<TreatmentOneClick> checkedTreatments = new List<TreatmentOneClick>();

            try
            {
                // Copies only the rows that are checked now and gives each copy the checkFlag
                // argument, UnChecked by default. The originals keep their flag, and insure is not
                // copied, so it is null on the copies.
                checkedTreatments = list.Where(x => x.checkFlag == (int)EnumHelper.CheckFlag.Checked)
                    .Select(x => new TreatmentOneClick
                    {
                        abseq = x.abseq,
                        payment = x.payment,
                        seq = x.seq,
                        tdate = x.tdate,
                        txtype = x.txtype,
                        txname = x.txname,
                        checkFlag = checkFlag,
                    })
                    .ToList();

                return checkedTreatments;
            }
            catch
            {

            }

            return checkedTreatments;
        }

        public void SetCheckFlag(int checkFlag)
        {
            // Sets every row to the same flag. For example, passing (int)CheckFlag.Checked makes
            // GetCheckedAmount total the whole list.
            foreach (TreatmentOneClick treatment in list)
            {
                treatment.checkFlag = checkFlag;
            }
        }

    }

    public class ResReceiptPrintOneClick
    {
        [Swan.Formatters.JsonProperty("msgcode")]
        public string msgcode { get; set; }
        [Swan.Formatters.JsonProperty("msgnm")]
        public string msgnm { get; set; }
        [Swan.Formatters.JsonProperty("rcptno")]
        public string rcptno { get; set; }
        [Swan.Formatters.JsonProperty("rcptcnt")]
        public string rcptcnt { get; set; }
        [Swan.Formatters.JsonProperty("prescnt ")]
        public string prescnt { get; set; }
        [Swan.Formatters.JsonProperty("printyn")]
        public string printyn { get; set; }

        public ResReceiptPrintOneClick()
        {
            printyn = "E";
        }

        public int GetTotalPage()
        {
            // Adds the receipt count and the prescription count, each converted by
            // InputHelper.GetNum(value, 0). If GetNum returns the parsed number, "2" and "1" give
            // 3.
            return InputHelper.GetNum(rcptcnt, 0) + InputHelper.GetNum(prescnt, 0);
        }

    }

    public class ResPrintStatusOneClick
    {
        [Swan.Formatters.JsonProperty("msgcode")]
        public string msgcode { get; set; }
        [Swan.Formatters.JsonProperty("msgnm")]
        public string msgnm { get; set; }
        [Swan.Formatters.JsonProperty("printyn")]
        public string printyn { get; set; }

        public ResPrintStatusOneClick()
        {
            printyn = "E";
        }
    }

    public class TreatmentOneClick
    {
        [JsonProperty("tdate")]
        public string tdate { get; set; }
        [JsonProperty("abseq")]
        public int abseq { get; set; }
        [JsonProperty("insure")]
        public string insure { get; set; }
        [JsonProperty("seq")]
        public int seq { get; set; }
        [JsonProperty("txtype")]
        public string txtype { get; set; }
        [JsonProperty("txname")]
        public string txname { get; set; }
        [JsonProperty("payment")]
        public int payment { get; set; }
        [JsonProperty("checkFlag")]
        public int checkFlag { get; set; }
    }

    public class TreatmentDatesOneClick
    {

        [JsonProperty("patientID")]
        public string patientID { get; set; }

        [JsonProperty("treatmentDataList")]
        public List<TreatmentDateOneClick> treatmentDataList { get; set; }

        [JsonProperty("msgcode")]
        public string msgcode { get; set; }

        [JsonProperty("msgnm")]
        public string msgnm { get; set; }

        public TreatmentDatesOneClick()
        {
            msgcode = "0099";                       // 상세: API호출은 성공, OneClickServer 조회간 오류
            msgnm = "OneClickServer 조회간 오류";
            // treatmentDataList starts empty rather than null, so dates can be added or the object
            // serialized without a null check.
            treatmentDataList = new List<TreatmentDateOneClick>();
        }

    }

    public class TreatmentDateOneClick
    {
        [JsonProperty("patientID")]
        public string patientID { get; set; }

        [JsonProperty("treatmentDate")]
        public string treatmentDate { get; set; }


        public TreatmentDateOneClick()
        {
        }

        public TreatmentDateOneClick(string patID)
        {
            patientID = patID;
        }
    }
}
