/*
 * Stores one patient code with its Used value and date; validation rejects a missing code or one
 * over 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DentistRepository.Model
{
	public  class PatientCode
	{
		public int ID
		{
			get;
			set;
		}

		[Required]
		[StringLength(50)]
		public string Code
		{
			get;
			set;
		}

		public int Used
		{
			get;
			set;
		}

		public DateTime IDate
		{
			get;
			set;
		}
	}
}
