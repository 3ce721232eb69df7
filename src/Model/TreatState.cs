/*
 * Plain record with PID, DID and RegisterID keys, a BeginDate, int-coded Priority, IsFirst and
 * State fields, and a required PName of at most 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class TreatState
    {
        public int ID { get; set; }
        public int PID { get; set; }
        public int DID { get; set; }
        public DateTime BeginDate { get; set; }
        public int Priority { get; set; }
        public int IsFirst { get; set; }
        public int State { get; set; }
        [Required,StringLength(50)]
        public string PName { get; set; }
        public int RegisterID { get; set; }
    }
}
