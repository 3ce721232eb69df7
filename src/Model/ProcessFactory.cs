/*
 * A processing factory's contact card: name, a short spelled name, phones, fax, address, contact
 * person and remark. Only Name and SpellName are Required, so validation rejects a factory that
 * lacks either. Every text field carries a StringLength cap that applies when DataAnnotations
 * validation runs, not on assignment.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
    public class ProcessFactory
    {
        public int ID
        {
            get;
            set;
        }

        [Required]
        [StringLength(50)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Capped at 20 characters, shorter than Name's 50, so a long name cannot be copied into it
        /// unchanged.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string SpellName
        {
            get;
            set;
        }

        [StringLength(40)]
        public string Phone
        {
            get;
            set;
        }

        [StringLength(100)]
        public string Address
        {
            get;
            set;
        }

        [StringLength(50)]
        public string Commuperson
        {
            get;
            set;
        }

        [StringLength(40)]
        public string Commuphone
        {
            get;
            set;
        }

        [StringLength(40)]
        public string Fax
        {
            get;
            set;
        }

        [StringLength(200)]
        public string Remark
        {
            get;
            set;
        }
    }
}
