using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// Login account; UName and UPass are required, rights and assignments are optional text up to
    /// 500 characters.
    /// </summary>
    public class User
    {
        public int id { get; set; }
        public int EID { get; set; }
        [Required,StringLength(50)]
        public string UName { get; set; }
        [Required,StringLength(50)]
        public string UPass { get; set; }
        [StringLength(500)]
        public string URight { get; set; }
        [StringLength(500)]
        public string Assign { get; set; }
    }
}
