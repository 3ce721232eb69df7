/*
 * Represents one chargeable catalog item with code, name, unit, category text, Speel and remark.
 * It also holds three decimal prices (list, VIP and cost) and optional flags and classification
 * codes. Every property uses a private backing field and a setter that stores the value and then
 * calls OnPropertyChanged with the property's name, so bound lists and editors update on each
 * assignment. The data-annotation attributes describe limits for validation, and the setters check
 * nothing. IsSelected is marked NotMapped and holds only the item's selection state in a list.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 收费明细项，对应NQ_ChargeItems表
    /// </summary>
    public class ChargeItem: Notifier
    {
        /// <summary>
        /// 主键
        /// </summary>
        private int _id;
        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            get { return _id; }
            set 
            { 
                _id = value;
                // The field is stored before notifying, so handlers that read ID back get the new
                // value. The name string must match the property exactly, or listeners miss the
                // change.
                OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// Required is not checked by the setter, so null can be assigned here; it is reported only
        /// where data-annotation validation runs.
        /// </summary>
        private string _code;
        /// <summary>
        /// 编码
        /// </summary>
        [Required, StringLength(50)]
        public string Code
        {
            get { return _code; }
            set 
            { 
                _code = value;
                OnPropertyChanged("Code");
            }
        }
        private string _name;
        /// <summary>
        /// 名称
        /// </summary>
        [Required, StringLength(50)]
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _unit;
        /// <summary>
        /// 单位
        /// </summary>
        [Required, StringLength(50)]
        public string Unit
        {
            get { return _unit; }
            set 
            { 
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }
        /// <summary>
        /// Prices are stored exactly as given: the setters do no rounding, no sign check and no
        /// comparison between Price, VIPPrice and CostPrice.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set 
            { 
                _price = value;
                OnPropertyChanged("Price");
            }
        }
        private decimal _vipPrice;
        /// <summary>
        /// 会员价格
        /// </summary>
        public decimal VIPPrice
        {
            get { return _vipPrice; }
            set 
            { 
                _vipPrice = value;
                OnPropertyChanged("VIPPrice");
            }
        }
        private decimal _costPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal CostPrice
        {
            get { return _costPrice; }
            set 
            { 
                _costPrice = value;
                OnPropertyChanged("CostPrice");
            }
        }
        private string _kind;
        /// <summary>
        /// 类别
        /// </summary>
        [Required, StringLength(50)]
        public string Kind
        {
            get { return _kind; }
            set 
            { 
                _kind = value;
                OnPropertyChanged("Kind");
            }
        }
        private string _speel;
        /// <summary>
        /// 拼音简码
        /// </summary>
        [Required, StringLength(50)]
        public string Speel
        {
            get { return _speel; }
            set 
            { 
                _speel = value;
                OnPropertyChanged("Speel");
            }
        }
        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        [Required, StringLength(500)]
        public string Remark
        {
            get { return _remark; }
            set 
            { 
                _remark = value;
                OnPropertyChanged("Remark");
            }
        }
        /// <summary>
        /// Nullable, so null is distinct from 0; the setter accepts any integer, and the 0/1
        /// meaning in the summary is not enforced.
        /// </summary>
        private int? _isMechanic;
        /// <summary>
        /// 是否义齿类别(0：否；1：是)
        /// </summary>
        public int? IsMechanic
        {
            get { return _isMechanic; }
            set 
            { 
                _isMechanic = value;
                OnPropertyChanged("IsMechanic");
            }
        }
        /// <summary>
        /// StringLength(1) limits the code to one character only when validation runs; the setter
        /// stores longer text or null unchanged.
        /// </summary>
        private string _class;
        /// <summary>
        /// 项目分类编码
        /// </summary>
        [StringLength(1)]
        public string Class
        {
            get { return _class; }
            set 
            { 
                _class = value;
                OnPropertyChanged("Class");
            }
        }
        private string _material;
        /// <summary>
        /// 常用材料编码
        /// </summary>
        [StringLength(1)]
        public string Material
        {
            get { return _material; }
            set 
            { 
                _material = value;
                OnPropertyChanged("Material");
            }
        }
        private int _kindID;
        /// <summary>
        /// 门诊、住院的费用类型ID
        /// </summary>
        public int KindID
        {
            get { return _kindID; }
            set 
            { 
                _kindID = value;
                OnPropertyChanged("KindID");
            }
        }
        /// <summary>
        /// No range check, so negative values are stored as given.
        /// </summary>
        private int _frequency;
        /// <summary>
        /// 临床使用频度
        /// </summary>
        public int Frequency
        {
            get { return _frequency; }
            set 
            { 
                _frequency = value;
                OnPropertyChanged("Frequency");
            }
        }
        /// <summary>
        /// A nullable byte, so null, 0 and any other value are all kept as given. Callers testing
        /// whether an item is discarded must decide how null counts.
        /// </summary>
        private byte? _isDelete;
        /// <summary>
        /// 是否弃用
        /// </summary>
        public byte? IsDelete
        {
            get { return _isDelete; }
            set 
            { 
                _isDelete = value;
                OnPropertyChanged("IsDelete");
            }
        }
        /// <summary>
        /// Notice and FeedBackContent are optional by attribute, with a 200-character limit, unlike
        /// the Required text fields above.
        /// </summary>
        private string _notice;
        /// <summary>
        /// 需告知的内容
        /// </summary>
        [StringLength(200)]
        public string Notice
        {
            get { return _notice; }
            set 
            { 
                _notice = value;
                OnPropertyChanged("Notice");
            }
        }
        private string _feedBackContent;
        /// <summary>
        /// 患者反馈
        /// </summary>
        [StringLength(200)]
        public string FeedBackContent
        {
            get { return _feedBackContent; }
            set 
            { 
                _feedBackContent = value;
                OnPropertyChanged("FeedBackContent");
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Selection state for a UI list, kept only on the object; each assignment notifies even
        /// when the value is the same.
        /// </summary>
        [DentistRepository.Model.DataAnotation.NotMapped]
        public bool IsSelected
        {
            get { return _isSelected; }
            set 
            { 
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
