/*
 * Defines the OperateState values and a product class whose stored properties, plus FirstClassId
 * and Operate, call OnPropertyChanged from Notifier on every assignment. SerialNumber, the two
 * class names, Code and ShortName are plain auto-properties marked NotMapped that call nothing
 * when set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
using DentistRepository.Model;

namespace DentistRepository.Model
{
    /// <summary>
    /// Values run Add=0, Edit=1, TableDeleted=2, Synchronize=3; since _operate is never
    /// initialized, a new FacProduct's Operate reads Add.
    /// </summary>
    public enum OperateState
    {
        Add, Edit, TableDeleted, Synchronize
    }

   public class FacProduct:Notifier
    {
       private int _id;
       private Nullable<int> _platformProductId;
       private Nullable<int> _firstClassId;
       private Nullable<int> _classId;
       private string _productName;
       private Nullable<int> _chargeItemId;
       private string _place;
       private string _unit; 
       private Nullable<decimal> _price;
       private Nullable<decimal> _qcPeriod;
       private Nullable<decimal> _proDates;
       private string _regNum;
       private string _briefIntroduction;
       /// <summary>
       /// Starts at 0 rather than null, so a fresh product reads IsDeactive as 0.
       /// </summary>
       private Nullable<int> _isDeactive = 0;
       private OperateState _operate;
       [NotMapped]
       public int SerialNumber { get; set; }
        /// <summary>
        /// Marked NotMapped like the name fields, yet unlike them it still calls OnPropertyChanged.
        /// </summary>
        [NotMapped]
        public  Nullable<int> FirstClassId
        {
            get { return _firstClassId; }
            set { _firstClassId =value;OnPropertyChanged("FirstClassId");}
        }
        [NotMapped]
        public string FirstClassName { get; set; }
        [NotMapped]
        public string SecondClassName { get; set; }
        [NotMapped]
        public OperateState Operate { get { return _operate; } set { _operate = value; OnPropertyChanged("Operate"); } }
        /// <summary>
        /// Each setter passes its property name as a string literal, so renaming a property means
        /// changing that string too; no comparison with the old value is made.
        /// </summary>
        public int ID {  get { return _id; } set { _id = value; OnPropertyChanged("ID"); } }
        public Nullable<int> PlatformProductId { get { return _platformProductId; } set { _platformProductId = value; OnPropertyChanged("PlatformProductId"); } }
        /// <summary>
        /// The property is ClassID while its field is _classId.
        /// </summary>
        public Nullable<int> ClassID { get { return _classId; } set { _classId = value; OnPropertyChanged("ClassID"); } }
        [StringLength(50)]
        public string ProductName { get { return _productName; } set { _productName = value; OnPropertyChanged("ProductName"); } }
        public Nullable<int> ChargeItemId { get { return _chargeItemId; } set { _chargeItemId = value; OnPropertyChanged("ChargeItemId"); } }
        [StringLength(50)]
        public string Place { get { return _place; } set { _place = value; OnPropertyChanged("Place"); } }
        [StringLength(20)]
        public string Unit { get { return _unit; } set { _unit = value; OnPropertyChanged("Unit"); } }
        
        /// <summary>
        /// Price, QcPeriod and ProDates are nullable decimals with no range checks in their
        /// setters.
        /// </summary>
        public Nullable<decimal> Price { get { return _price; } set { _price = value; OnPropertyChanged("Price"); } }
        public Nullable<decimal> QcPeriod { get { return _qcPeriod; } set { _qcPeriod = value; OnPropertyChanged("QcPeriod"); } }
        public Nullable<decimal> ProDates { get { return _proDates; } set { _proDates = value; OnPropertyChanged("ProDates"); } }
        [StringLength(50)]
        public string RegNum { get { return _regNum; } set { _regNum = value; OnPropertyChanged("RegNum"); } }
        [StringLength(200)]
        public string BriefIntroduction { get { return _briefIntroduction; } set { _briefIntroduction = value; OnPropertyChanged("BriefIntroduction"); } }
        public Nullable<int> IsDeactive { get { return _isDeactive; } set { _isDeactive = value; OnPropertyChanged("IsDeactive"); } }
        /// <summary>
        /// Code and ShortName have no backing field and notify nothing when set.
        /// </summary>
        [NotMapped]
        public string Code { get; set; }
        [NotMapped]
        public string ShortName { get; set; }

       
    }
}
