/*
 * Carries one DentWeb reservation: its time, patient, doctor, type, status, content and memo, plus
 * a name and phone for a new patient.
 */
namespace EMRAgent.DataAccess.DentWeb.Models
{
    using System;

    public class 덴트웹예약
    {
        public string Token { get; set; }
        public int ID { get; set; }
        public DateTime RsvTime { get; set; }
        public int PtID { get; set; }
        public byte Duration { get; set; }
        public byte RsvType { get; set; }
        public byte Status { get; set; }
        public short Doctor { get; set; }
        public string Content { get; set; }
        public string Memo { get; set; }
        public string NewPatientName { get; set; }
        public string NewPatientPhone { get; set; }

        public override string ToString()
        {
            // RsvTime is formatted with the current culture's default format, and a null
            // NewPatientName leaves the name part empty.
            return "ID=" + ID.ToString() + " / 시각=" + RsvTime.ToString() + " / 이름=" + NewPatientName;
        }
    }
}
