/*
 * Logs one query action with its operator, time, a byte-sized type and a form id; every field
 * except ID may be null. Operateform navigates to the form whose PatientQueryLogs set holds this
 * entry.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class PatientQueryLog
    {
        public int ID { get; set; }
        public Nullable<int> OperatorId { get; set; }
        public Nullable<System.DateTime> OperatorDate { get; set; }
        public Nullable<byte> OperatorType { get; set; }
        public Nullable<int> FormId { get; set; }
    
        public virtual Operateform Operateform { get; set; }
    }
}
