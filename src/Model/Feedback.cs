/*
 * Records one Feedback entry under a FeedbackRecord: start and finish dates, operator, situation
 * and result text, a satisfaction score, a way code and a remark.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    public partial class Feedback
    {
        public int ID { get; set; }
        public Nullable<int> FeedBackRecordId { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<int> FeedBackOper { get; set; }
        [StringLength(500)]
        public string FeedBackSituation { get; set; }
        [StringLength(500)]
        public string FeedBackResult { get; set; }
        public Nullable<int> Satisfaction { get; set; }
        public Nullable<System.DateTime> FinishDate { get; set; }
        public Nullable<byte> FeedBackWay { get; set; }
        [StringLength(500)]
        public string Remark { get; set; }

        /// <summary>
        /// FeedBackRecordId and this reference both point to the parent record; nothing in this
        /// class keeps them in step.
        /// </summary>
        public virtual FeedbackRecord FeedbackRecord { get; set; }
    }
}
