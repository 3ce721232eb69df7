/*
 * Describes a named group of resources that can sit under another group through ParentId and
 * carries the set of its ComResource items.
 */
namespace DentistRepository.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    public partial class ComResourceGroup
    {
        /// <summary>
        /// Starts both collections empty so members can be added without a null check.
        /// </summary>
        public ComResourceGroup()
        {
            this.ComResources = new HashSet<ComResource>();
            ComResourceGroup1 = new HashSet<ComResourceGroup>();
        }
    
        public int ID { get; set; }
        public Nullable<int> ParentId { get; set; }
        [StringLength(128)]
        [Required]
        public string Name { get; set; }

        public virtual ICollection<ComResource> ComResources { get; set; }
        public virtual ICollection<ComResourceGroup> ComResourceGroup1 { get; set; }
        public virtual ComResourceGroup ComResourceGroup2 { get; set; }
    }
}
