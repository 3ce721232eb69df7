/*
 * Holds a patient's stored profile: identity, contact and guardian details, photo bytes, balance
 * and flags. Each property raises a change notice through Notifier on every set. IsValidPatient
 * derives from ID and IsVipBool derives from IsVIP, but only the ID setter also raises the notice
 * for its derived property. CureId and CureDoctorId are marked NotMapped and hold working values
 * beside the stored data.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
	public class Patient:Notifier
	{
		/// <summary>
		/// Until they are set, strings read null, numbers read 0, and both dates read
		/// DateTime.MinValue.
		/// </summary>
		private int _id;
		private string _code;
		private string _name;
		private string _sex;
		private string _nativeParent;
		private string _nativeChild;
		private DateTime _birthday;
		private string _idCard;
		private string _address;
		private string _personalPhone;
		private string _workPhone;
		private string _tel;
		private DateTime _inputDate;
		private string _allergy;
		private string _job;
		private int _isVIP;
		private byte[] _image;
		private decimal _balance;
		private string _remark;
		private int _married;
		private string _company;
		private string _label;
		private string _guardianRelation;
		private string _guardianName;
		private string _guardianPhone;
		private int _messagePhone;
		private int? _sourceID;
		private int _cureId;

		/// <summary>
		/// Raising IsValidPatient here keeps its bindings in step, because that computed property
		/// has no setter of its own to notify.
		/// </summary>
		public int ID
		{
			get { return _id; }
			set
			{
				_id = value;
				OnPropertyChanged("ID");
                OnPropertyChanged("IsValidPatient");
			}
		}

        /// <summary>
		/// 判断是否真实的患者信息
		/// 而非测试态或者新患者状态
        /// </summary>
        [NotMapped]
        public bool IsValidPatient { get { return ID > 0; } }

		/// <summary>
		/// Required rejects a null, empty or whitespace-only code when validation runs, and
		/// StringLength rejects one over 50 characters; the setter itself accepts anything.
		/// </summary>
		[Required]
		[StringLength(50)]
		public string Code
		{
			get { return _code; }
			set
			{
				_code = value;
				OnPropertyChanged("Code");
			}
		}

		[StringLength(50)]
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}

		[StringLength(50)]
		public string Sex
		{
			get { return _sex; }
			set
			{
				_sex = value;
				OnPropertyChanged("Sex");
			}
		}

		[StringLength(50)]
		public string NativeParent
		{
			get { return _nativeParent; }
			set
			{
				_nativeParent = value;
				OnPropertyChanged("NativeParent");
			}
		}

		[StringLength(50)]
		public string NativeChild
		{
			get { return _nativeChild; }
			set
			{
				_nativeChild = value;
				OnPropertyChanged("NativeChild");
			}
		}

		/// <summary>
		/// Not nullable, so an unknown birthday reads as DateTime.MinValue rather than null.
		/// </summary>
		public DateTime Birthday
		{
			get { return _birthday; }
			set
			{
				_birthday = value;
				OnPropertyChanged("Birthday");
			}
		}

		[StringLength(50)]
		public string IDCard
		{
			get { return _idCard; }
			set
			{
				_idCard = value;
				OnPropertyChanged("IDCard");
			}
		}

		[StringLength(500)]
		public string Address
		{
			get { return _address; }
			set
			{
				_address = value;
				OnPropertyChanged("Address");
			}
		}

		[StringLength(50)]
		public string PersonalPhone
		{
			get { return _personalPhone; }
			set
			{
				_personalPhone = value;
				OnPropertyChanged("PersonalPhone");
			}
		}

		[StringLength(50)]
		public string WorkPhone
		{
			get { return _workPhone; }
			set
			{
				_workPhone = value;
				OnPropertyChanged("WorkPhone");
			}
		}

		[StringLength(50)]
		public string Tel
		{
			get { return _tel; }
			set
			{
				_tel = value;
				OnPropertyChanged("Tel");
			}
		}

		/// <summary>
		/// Nothing in this class defaults it to the current time, so a new patient reads
		/// DateTime.MinValue until a caller sets it.
		/// </summary>
		public DateTime InputDate
		{
			get { return _inputDate; }
			set
			{
				_inputDate = value;
				OnPropertyChanged("InputDate");
			}
		}

		[StringLength(50)]
		public string Allergy
		{
			get { return _allergy; }
			set
			{
				_allergy = value;
				OnPropertyChanged("Allergy");
			}
		}

		[StringLength(50)]
		public string Job
		{
			get { return _job; }
			set
			{
				_job = value;
				OnPropertyChanged("Job");
			}
		}

		public int IsVIP
		{
			get { return _isVIP; }
			set
			{
				_isVIP = value;
				OnPropertyChanged("IsVIP");
			}
		}

		/// <summary>
		/// Stores the caller's array reference, so changing that array later alters the photo
		/// without a notice.
		/// </summary>
		public byte[] Image
		{
			get { return _image; }
			set
			{
				_image = value;
				OnPropertyChanged("Image");
			}
		}

		public decimal Balance
		{
			get { return _balance; }
			set
			{
				_balance = value;
				OnPropertyChanged("Balance");
			}
		}

		[StringLength(500)]
		public string Remark
		{
			get { return _remark; }
			set
			{
				_remark = value;
				OnPropertyChanged("Remark");
			}
		}

		public int Married
		{
			get { return _married; }
			set
			{
				_married = value;
				OnPropertyChanged("Married");
			}
		}

		[StringLength(100)]
		public string Company
		{
			get { return _company; }
			set
			{
				_company = value;
				OnPropertyChanged("Company");
			}
		}

		[StringLength(100)]
		public string Label
		{
			get { return _label; }
			set
			{
				_label = value;
				OnPropertyChanged("Label");
			}
		}

		[StringLength(50)]
		public string GuardianRelation
		{
			get { return _guardianRelation; }
			set
			{
				_guardianRelation = value;
				OnPropertyChanged("GuardianRelation");
			}
		}

		[StringLength(50)]
		public string GuardianName
		{
			get { return _guardianName; }
			set
			{
				_guardianName = value;
				OnPropertyChanged("GuardianName");
			}
		}

		[StringLength(50)]
		public string GuardianPhone
		{
			get { return _guardianPhone; }
			set
			{
				_guardianPhone = value;
				OnPropertyChanged("GuardianPhone");
			}
		}

		public int MessagePhone
		{
			get { return _messagePhone; }
			set
			{
				_messagePhone = value;
				OnPropertyChanged("MessagePhone");
			}
		}

		/// <summary>
		/// Nullable, so a patient without a source holds null instead of 0.
		/// </summary>
		public int? SourceID
		{
			get { return _sourceID; }
			set
			{
				_sourceID = value;
				OnPropertyChanged("SourceID");
			}
		}

        /// <summary>
        /// Any nonzero IsVIP reads true, and a write stores 1 or 0, so a stored 2 becomes 1 on a
        /// round trip. The write goes through IsVIP, which raises its own notice but none for
        /// IsVipBool.
        /// </summary>
        [NotMapped]
        public bool IsVipBool
        {
            get{return IsVIP != 0;}
            set{IsVIP = value ? 1 : 0;}
        }

        [NotMapped]
		public int CureId
		{
			get { return _cureId; }
			set
			{
				_cureId = value;
				OnPropertyChanged("CureId");
			}
		}

        /// <summary>
        /// Plain auto property, so unlike CureId it raises no change notice.
        /// </summary>
        [NotMapped]
        public int CureDoctorId
        {
            get;
            set;
        }
	}
}
