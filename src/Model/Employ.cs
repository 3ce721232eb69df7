/*
 * Holds one staff member's personal, contact, job and pay data, and a constructor that fills most
 * fields with starting values.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class Employ
    {
        /// <summary>
        /// Dates start at the local time of construction, most required strings start empty rather
        /// than null, IsDoc and Worked start at 1, and the pay amounts and Priority start at 0.
        /// </summary>
        public Employ()
        {
            Birthday = DateTime.Now;
            Nation = "";
            // Sex defaults to the literal shown, the only non-empty string default.
            Sex = "男";
            IDCard = "";
            Phone = "";
            Native = "";
            WorkPhone = "";
            Tel = "";
            Address = "";
            GraduateSchool = "";
            GraduateDate = DateTime.Now;
           
            InDate = DateTime.Now;
            Duty = "";
            DLevel = "";
            IsDoc = 1;
            Worked = 1;

            Salary = 0;
            Prize = 0;
            Cure = 0;
            Drug = 0;
            Other = 0;
            Remark = "";
            Priority = 0;
            // IsWaiter and PerferentialAmount are nullable yet start at 0, not null.
            IsWaiter = 0;
            PerferentialAmount = 0;
        }
    
        /// <summary>
        /// Lowercase id, unlike the ID property on the other classes.
        /// </summary>
        public int id { get; set; }
        
        /// <summary>
        /// The constructor leaves this and Code null, so callers must set both.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Code { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Sex { get; set; }
        public System.DateTime Birthday { get; set; }
        
        [StringLength(50)]
        [Required]
        public string Nation { get; set; }
        
        [Required]
        [StringLength(50)]
        public string IDCard { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Native { get; set; }
        
        [Required]
        [StringLength(50)]
        public string WorkPhone { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Phone { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Tel { get; set; }
        
        [Required]
        [StringLength(500)]
        public string Address { get; set; }
        
        [StringLength(50)]
        public string GraduateSchool { get; set; }
        /// <summary>
        /// Nullable, yet the constructor sets it to the current time.
        /// </summary>
        public Nullable<System.DateTime> GraduateDate { get; set; }
        
        public System.DateTime InDate { get; set; }
        /// <summary>
        /// LeaveDate is left null by the constructor.
        /// </summary>
        public Nullable<System.DateTime> LeaveDate { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Duty { get; set; }
        
        [Required]
        [StringLength(50)]
        public string DLevel { get; set; }
        public int IsDoc { get; set; }
        public int Worked { get; set; }
        /// <summary>
        /// DeptID is not set by the constructor and so starts at 0.
        /// </summary>
        public int DeptID { get; set; }

        /// <summary>
        /// Image has no default and stays null until assigned.
        /// </summary>
        public byte[] Image { get; set; }

        public decimal Salary { get; set; }
        public decimal Prize { get; set; }
        public decimal Cure { get; set; }
        public decimal Drug { get; set; }
        public decimal Other { get; set; }
        
        [StringLength(500)]
        [Required]
        public string Remark { get; set; }
        public int Priority { get; set; }
        public Nullable<int> IsWaiter { get; set; }
        public Nullable<int> PerferentialAmount { get; set; }
    }
}
