/*
 * A named patient source of up to 50 characters; its nullable IsDelete stays null until it is set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public  class PatientSource
    {
        public int ID { get; set; }
        [StringLength(50)]
        public string Source { get; set; }
        public Nullable<int> IsDelete { get; set; }
    }
}
