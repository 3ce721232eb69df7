/*
 * Holds one line for an MID: tooth kind, tooth position, price, color and material, each text
 * capped at 50 characters and every field but ID nullable.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    public partial class MDetail
    {
        public int ID { get; set; }
        public Nullable<int> MID { get; set; }

        [StringLength(50)]
        public string ToothKind { get; set; }

        [StringLength(50)]
        public string TPosition { get; set; }
        public Nullable<decimal> Price { get; set; }

        [StringLength(50)]
        public string Color { get; set; }

        [StringLength(50)]
        public string Material { get; set; }
    }
}
