/*
 * Holds one present-history entry keyed by CID. Description, Remark and ToothPosition are
 * Required, so validation rejects empty text, and they are capped at 3000, 500 and 200 characters.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
	public class PresentHistory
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
