/*
 * Holds one previous-history entry keyed by CID, with a description, a remark, tooth position
 * text, a tooth count and a cure value. Validation rejects empty Description, Remark or
 * ToothPosition, or text over its length cap.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    public class PreviousHistory
    {
        public int ID
        {
            get;
            set;
        }
    
        public int CID
        {
            get;
            set;
        }

        [Required]
        [StringLength(3000)]
        public string Description
        {
            get;
            set;
        }

        [Required]
        [StringLength(500)]
        public string Remark
        {
            get;
            set;
        }

        [Required]
        [StringLength(200)]
        public string ToothPosition
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nothing in this class derives it from ToothPosition, so the count and the position text
        /// are set separately.
        /// </summary>
        public int TPCount
        {
            get;
            set;
        }
    
        public int IsCure
        {
            get;
            set;
        }
    }
}
