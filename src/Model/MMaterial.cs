/*
 * Holds one material line for an MID with product, CNum, count, price and subtotal.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    public partial class MMaterial
    {
        public int ID { get; set; }
        public Nullable<int> MID { get; set; }

        [StringLength(50)]
        public string Material { get; set; }

        [StringLength(50)]
        public string Product { get; set; }

        [StringLength(50)]
        public string CNum { get; set; }
        public Nullable<decimal> MCount { get; set; }
        public Nullable<decimal> Price { get; set; }
        /// <summary>
        /// Sub is stored as given; nothing here computes it from MCount and Price.
        /// </summary>
        public Nullable<decimal> Sub { get; set; }
    }
}
