/*
 * Holds one feedback plan for a PatientId and DoctorId, with its date, content, state, operator,
 * RID and the set of Feedback entries made under it.
 */
namespace DentistRepository.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public partial class FeedbackRecord
    {
        /// <summary>
        /// Starts Feedbacks as an empty HashSet so entries can be added without a null check.
        /// </summary>
        public FeedbackRecord()
        {
            this.Feedbacks = new HashSet<Feedback>();
        }
    
        public int ID { get; set; }
        public Nullable<int> PatientId { get; set; }
        public Nullable<int> DoctorId { get; set; }
        public Nullable<System.DateTime> FeedBackDate { get; set; }
        [StringLength(500)]
        public string FeedBackContent { get; set; }
        public Nullable<System.DateTime> InputDate { get; set; }
        public Nullable<int> OperatorId { get; set; }
        public Nullable<byte> FeedBackState { get; set; }
        public Nullable<int> RID { get; set; }
    
        public virtual ICollection<Feedback> Feedbacks { get; set; }
    }
}
