/*
 * Holds one patient row with identity, contact, address, visit dates, assigned doctor and
 * hygienist, consent flags, guardian contact, family link and display-tag fields. Value types are
 * nullable (DateTime?, int?, decimal?, long?), so columns without a value map to null instead of
 * defaults, and the Yn fields are strings, not booleans.
 */
using System;

namespace EMRAgent.DataAccess.OneClick.Models
{
    public class SP_MOBILE_PATIENT
    {
        public string PatientId { get; set; }
        public string Name { get; set; }
        public string ResiNo { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthDivision { get; set; }
        public string Phone { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public int? WorkImageId { get; set; }
        public string WorkImageFileName { get; set; }
        public string ZipCode { get; set; }
        public string Address { get; set; }
        public string AddressDetail { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? LastVisitDate { get; set; }
        public string DoctorId { get; set; }
        public string DoctorName { get; set; }
        public string HygienistId { get; set; }
        public string HygienistName { get; set; }
        public string SmsRecvYn { get; set; }
        public string PersonalInfoYn { get; set; }
        public string EmailRecvYn { get; set; }
        public string HipaaAssentYn { get; set; }
        public int? WorkGraphicId { get; set; }
        public string ProtectorPhone { get; set; }
        public string ProtectorSmsYn { get; set; }
        public string FamilyId { get; set; }
        public int? PatientRelationId { get; set; }
        public string VisitName { get; set; }
        /// <summary>
        /// PntInt and DaySeq are decimal? while RankNo is long?, so reading them as int needs an
        /// explicit conversion that can truncate or overflow.
        /// </summary>
        public decimal? PntInt { get; set; }
        public string Rrn { get; set; }
        public decimal? DaySeq { get; set; }
        public string VipName { get; set; }
        public string RsvIdentifyId { get; set; }
        public string Introducer { get; set; }
        public long? RankNo { get; set; }
        /// <summary>
        /// The four PatientTag fields are plain strings; font and back colours are held as text
        /// with no parsing here.
        /// </summary>
        public string PatientTagFontColor { get; set; }
        public string PatientTagBackColor { get; set; }
        public string PatientTagRemark { get; set; }
        public string PatientTagSymbol { get; set; }
    }
}
