/*
 * Plain record keyed by a required Kind of up to 50 characters, with four optional 50-character
 * values and a raw byte array Image that carries no length attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class SystemSet
    {
        public int ID { get; set; }
        [Required,StringLength(50)]
        public string Kind { get; set; }
        [StringLength(50)]
        public string Value1 { get; set; }
        [StringLength(50)]
        public string Value2 { get; set; }
        [StringLength(50)]
        public string Value3 { get; set; }
        [StringLength(50)]
        public string Value4 { get; set; }
        public byte[] Image { get; set; }
    }
}
