/*
 * Records an end date for a PID and DID together with the RegisterID it relates to.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class EndTreat
    {
        public int ID { get; set; }
        public int PID { get; set; }
        public int DID { get; set; }
        public System.DateTime EndDate { get; set; }
        public int RegisterID { get; set; }
    }
}
