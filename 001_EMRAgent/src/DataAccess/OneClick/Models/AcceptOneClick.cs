/*
 * Carries one patient reception record: acceptance date, status and sequence, treatment and
 * return-home times, assigned doctor, hygienist and chair, reservation fields and patient contact
 * details, with no behaviour of its own.
 */
using System;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class AcceptOneClick
    {
        public string AcceptId { get; set; }
        /// <summary>
        /// The only non-nullable date here, so an instance that never sets it holds
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime AcceptDate { get; set; }
        public string PatientId { get; set; }
        /// <summary>
        /// Status, sequence and the ids below are int?, so an absent value reads as null, not zero.
        /// </summary>
        public int? AcceptStatus { get; set; }
        public int? AcceptSeq { get; set; }
        public string Remark { get; set; }
        public DateTime? RegisterDate { get; set; }
        public string OralexamYn { get; set; }
        public DateTime? TreatStartTime { get; set; }
        public DateTime? TreatEndTime { get; set; }
        public DateTime? ReturnHomeTime { get; set; }
        public string DoctorId { get; set; }
        public string DoctorName { get; set; }
        public string HygienistId { get; set; }
        public string HygienistName { get; set; }
        public int? ChairId { get; set; }
        public string RsvIdentifyId { get; set; }
        public string RsvContents { get; set; }
        public string PatientName { get; set; }
        public string PatientNewOld { get; set; }
        public string RegistrationNo { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public int? WorkImageId { get; set; }
        public string WorkImageFileName { get; set; }
        public int? StatusSeq { get; set; }
    }
}
