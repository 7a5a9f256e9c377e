/*
 * Carries a hospital id and one patient-call record (department code and name, patient name),
 * whose waiting date is filled in automatically.
 */
using System;

namespace EMRAgent.Models
{
    public class CallPati
    {
        public string hospId { get; set; }
        public CallPatiInfo callPatiInfo { get; set; }
    }

    public class CallPatiInfo
    {
        public string deptCode { get; set; }
        public string deptName { get; set; }
        public string patientName { get; set; }
        public string waitingDate { get; set; }

        public CallPatiInfo(string deptCode, string deptName, string patientName)
        {
            this.deptCode = deptCode;
            this.deptName = deptName;
            this.patientName = patientName;
            // Taken from the local clock at construction, as eight digits with no separators.
            waitingDate = DateTime.Now.Date.ToString("yyyyMMdd");
        }
    }
}
