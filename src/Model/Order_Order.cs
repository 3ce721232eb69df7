/*
 * Holds one prosthetic lab order: the doctor, the patient, the factory doing the work, key dates,
 * price, requirements, status and print and try-in counters. Every stored property raises a change
 * notice through Notifier on each set, even when the value is unchanged, so bound forms refresh.
 * Members marked NotMapped (PatientName, IsTryBool, FeedBackTime, IsPrinted, PlatformFacId) sit
 * beside the stored data for display or working use. A new order takes its dates from the
 * constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
	public class Order_Order:Notifier
	{
		private int _id;
		private string _code;
		private int? _doctorId;
		private int? _patientId;
	    private string _patientName;
		private string _sex;
		private int? _age;
		/// <summary>
		/// Unlike DoctorId and PatientId, this is not nullable, so an unset value reads 0 rather
		/// than null.
		/// </summary>
		private int _cureId;
		private int _orderType;
		private DateTime _inputDate;
		private DateTime _planFinishDate;
		private DateTime _acceptDate;
		private decimal? _processingTime;
		private int? _factoryId;
		private DateTime? _factoryAcceptDate;
		private DateTime? _tryDate;
		private string _requirement;
		private string _remark;
		private decimal? _price;
		private string _metalEdge;
		private string _jing;
		private string _zhong;
		private string _qie;
		private int? _orderStatus;
		private int? _operateId;
        private int _tryCount;
		/// <summary>
		/// These counters and flags start at 0. IsReadToPrint and IsNewMake are stored, while
		/// FeedBackTime and IsPrinted are marked NotMapped.
		/// </summary>
		private int _InformeTime = 0;
		private int _FeedBackTime = 0;
		private int _IsReadToPrint = 0;
		private int _IsPrinted = 0;
		private int _IsNewMake = 0;

	    /// <summary>
	    /// Sets OrderType to 普通单, InputDate to now, and PlanFinishDate and AcceptDate to seven days
	    /// later; for example, an order made at 10:00 on a Monday is planned and accepted at about
	    /// 10:00 the next Monday. DateTime.Now is read twice, so the gap can exceed seven days by a
	    /// few ticks. The fields are written directly, so no change notice fires during
	    /// construction.
	    /// </summary>
	    public Order_Order()
	    {
            _orderType = (int)OrderTypeEnum.普通单;
            _inputDate = DateTime.Now;
            _planFinishDate = DateTime.Now.AddDays(7);
            _acceptDate = _planFinishDate;
	    }

		public int ID
		{
			get { return _id; }
			set
			{
				_id = value;
				OnPropertyChanged("ID");
			}
		}

		/// <summary>
		/// StringLength(32) limits the code only when validation runs; the setter stores any
		/// length.
		/// </summary>
		[StringLength(32)]
		public string Code
		{
			get { return _code; }
			set
			{
				_code = value;
				OnPropertyChanged("Code");
			}
		}

		public int? DoctorId
		{
			get { return _doctorId; }
			set
			{
				_doctorId = value;
				OnPropertyChanged("DoctorId");
			}
		}	

		public int? PatientId
		{
			get { return _patientId; }
			set
			{
				_patientId = value;
				OnPropertyChanged("PatientId");
			}
		}

	    /// <summary>
	    /// Not stored with the order. It carries a name beside PatientId, and nothing in this class
	    /// keeps the two in step.
	    /// </summary>
	    [NotMapped]
	    public string PatientName
	    {
	        get { return _patientName; }
	        set
	        {
	            _patientName = value;
	            OnPropertyChanged("PatientName");
	        }
	    }

		[StringLength(10)]
		public string Sex
		{
			get { return _sex; }
			set
			{
				_sex = value;
				OnPropertyChanged("Sex");
			}
		}

		public int? Age
		{
			get { return _age; }
			set
			{
				_age = value;
				OnPropertyChanged("Age");
			}
		}

		public int CureId
		{
			get { return _cureId; }
			set
			{
				_cureId = value;
				OnPropertyChanged("CureId");
			}
		}

		public int OrderType
		{
			get { return _orderType; }
			set
			{
				_orderType = value;
				OnPropertyChanged("OrderType");
			}
		}

        /// <summary>
        /// Maps OrderType to a check box. Any nonzero type reads true, and writing true stores 1,
        /// so an OrderType of 2 reads true but becomes 1 if the box is written back. The write goes
        /// through OrderType and raises that notice, but no notice names IsTryBool, so its bindings
        /// refresh only when they re-read it.
        /// </summary>
        [NotMapped]
        public bool IsTryBool 
        {
            get
            {
                return OrderType != (int)OrderTypeEnum.普通单;
            }
            set
            {
                OrderType = (int)(value ? OrderTypeEnum.试戴单 : OrderTypeEnum.普通单);
            }
        }

		public DateTime InputDate
		{
			get { return _inputDate; }
			set
			{
				_inputDate = value;
				OnPropertyChanged("InputDate");
			}
		}

		public DateTime PlanFinishDate
		{
			get { return _planFinishDate; }
			set
			{
				_planFinishDate = value;
				OnPropertyChanged("PlanFinishDate");
			}
		}

		public DateTime AcceptDate
		{
			get { return _acceptDate; }
			set
			{
				_acceptDate = value;
				OnPropertyChanged("AcceptDate");
			}
		}

		public decimal? ProcessingTime
		{
			get { return _processingTime; }
			set
			{
				_processingTime = value;
				OnPropertyChanged("ProcessingTime");
			}
		}

		public int? FactoryId
		{
			get { return _factoryId; }
			set
			{
				_factoryId = value;
				OnPropertyChanged("FactoryId");
			}
		}

		public DateTime? FactoryAcceptDate
		{
			get { return _factoryAcceptDate; }
			set
			{
				_factoryAcceptDate = value;
				OnPropertyChanged("FactoryAcceptDate");
			}
		}

		public DateTime? TryDate
		{
			get { return _tryDate; }
			set
			{
				_tryDate = value;
				OnPropertyChanged("TryDate");
			}
		}

		[StringLength(500)]
		public string Requirement
		{
			get { return _requirement; }
			set
			{
				_requirement = value;
				OnPropertyChanged("Requirement");
			}
		}

		[StringLength(200)]
		public string Remark
		{
			get { return _remark; }
			set
			{
				_remark = value;
				OnPropertyChanged("Remark");
			}
		}

		public decimal? Price
		{
			get { return _price; }
			set
			{
				_price = value;
				OnPropertyChanged("Price");
			}
		}

		[StringLength(200)]
		public string MetalEdge
		{
			get { return _metalEdge; }
			set
			{
				_metalEdge = value;
				OnPropertyChanged("MetalEdge");
			}
		}

		[StringLength(50)]
		public string Jing
		{
			get { return _jing; }
			set
			{
				_jing = value;
				OnPropertyChanged("Jing");
			}
		}

		[StringLength(50)]
		public string Zhong
		{
			get { return _zhong; }
			set
			{
				_zhong = value;
				OnPropertyChanged("Zhong");
			}
		}

		[StringLength(50)]
		public string Qie
		{
			get { return _qie; }
			set
			{
				_qie = value;
				OnPropertyChanged("Qie");
			}
		}

		/// <summary>
		/// Nullable, so a new order holds no status until a caller sets one.
		/// </summary>
		public int? OrderStatus
		{
			get { return _orderStatus; }
			set
			{
				_orderStatus = value;
				OnPropertyChanged("OrderStatus");
			}
		}

		public int? OperateId
		{
			get { return _operateId; }
			set
			{
				_operateId = value;
				OnPropertyChanged("OperateId");
			}
		}

        public int TryCount
        {
            get { return _tryCount; }
            set 
            {
                _tryCount = value;
                OnPropertyChanged("TryCount");
            }
        }

		public int InformeTime
		{
			get { return _InformeTime; }
			set
			{
				_InformeTime = value;
				OnPropertyChanged("InformeTime");
			}
		}

		[NotMapped]
		public int FeedBackTime
		{
			get { return _FeedBackTime; }
			set
			{
				_FeedBackTime = value;
				OnPropertyChanged("FeedBackTime");
			}
		}

		public int IsReadToPrint 
		{
			get { return _IsReadToPrint; }
			set
			{
				_IsReadToPrint = value;
				OnPropertyChanged("IsReadToPrint");
			}
		}

		[NotMapped]
		public int IsPrinted 
		{
			get { return _IsPrinted; }
			set
			{
				_IsPrinted = value;
				OnPropertyChanged("IsPrinted");
			}
		}

		public int IsNewMake
		{
			get { return _IsNewMake; }
			set
			{
				_IsNewMake = value;
				OnPropertyChanged("IsNewMake");
			}
		}

		/// <summary>
		/// This is a plain auto property. Unlike the others it raises no change notice, so bound
		/// views see a new value only when they re-read it.
		/// </summary>
		[NotMapped]
		public int? PlatformFacId { get; set; }
	}
}
