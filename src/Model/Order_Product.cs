/*
 * Holds one product line of an order: name, unit, price, color, four position strings each paired
 * with a count (Up1, Up2, Down1, Down2), and a computed Total. Setting any position or count calls
 * SetNum, which sets Num. Setting Num or Price recomputes Total, so one edit can raise several
 * notices in a chain.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
	public class Order_Product:Notifier
	{
		private int _serialNumber;
		private int _id;
		private int _orderId;
		private int? _classId;
		private string _productName;
		private string _unit;
		private decimal? _price;
		private string _color;
		private int _num;
		/// <summary>
		/// Positions start empty and counts start at 0, so SetNum can read lengths before anything
		/// is set; a position set to null makes SetNum throw on Length.
		/// </summary>
		private string _pos1 = "";
		private string _pos2 = "";
		private string _pos3 = "";
		private string _pos4 = "";
		private int? _up1 = 0;
		private int? _up2 = 0;
		private int? _down1 = 0;
		private int? _down2 = 0;
		private decimal _total;

		public int ID
		{
			get { return _id; }
			set
			{
				_id = value;
				OnPropertyChanged("ID");
			}
		}	

		public int OrderId
		{
			get { return _orderId; }
			set
			{
				_orderId = value;
				OnPropertyChanged("OrderId");
			}
		}	

		[StringLength(50)]
		public string ProductName
		{
			get { return _productName; }
			set
			{
				_productName = value;
				OnPropertyChanged("ProductName");
			}
		}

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
		/// Total uses the new price and the current Num: a price of 50 with Num 3 gives 150, and a
		/// null price gives 0.
		/// </summary>
		public decimal? Price
		{
			get { return _price; }
			set
			{
				_price = value;
				Total = Price == null ? 0 : _price.Value * _num;
				OnPropertyChanged("Price");
			}
		}

		[StringLength(50)]
		public string Color
		{
			get { return _color; }
			set
			{
				_color = value;
				OnPropertyChanged("Color");
			}
		}

		public int Num
		{
			get { return _num; }
			set
			{
				_num = value;
				Total = Price == null ? 0 : _price.Value * _num;
				OnPropertyChanged("Num");
			}
		}

		[StringLength(50)]
		public string  Pos1
		{
			get { return _pos1; }
			set
			{
				_pos1 = value;
				SetNum();
				OnPropertyChanged("Pos1");
			}
		}	

		[StringLength(50)]
		public string Pos2
		{
			get { return _pos2; }
			set
			{
				_pos2 = value;
				SetNum();
				OnPropertyChanged("Pos2");
			}
		}

		[StringLength(50)]
		public string Pos3
		{
			get { return _pos3; }
			set
			{
				_pos3 = value;
				SetNum();
				OnPropertyChanged("Pos3");
			}
		}

		[StringLength(50)]
		public string Pos4
		{
			get { return _pos4; }
			set
			{
				_pos4 = value;
				SetNum();
				OnPropertyChanged("Pos4");
			}
		}

		public int? Up1
		{
			get { return _up1; }
			set
			{
				_up1 = value;
				SetNum();
				OnPropertyChanged("Up1");
			}
		}	

		public int? Up2
		{
			get { return _up2; }
			set
			{
				_up2 = value;
				SetNum();
				OnPropertyChanged("Up2");
			}
		}

		public int? Down1
		{
			get { return _down1; }
			set
			{
				_down1 = value;
				SetNum();
				OnPropertyChanged("Down1");
			}
		}

		public int? Down2
		{
			get { return _down2; }
			set
			{
				_down2 = value;
				SetNum();
				OnPropertyChanged("Down2");
			}
		}

		[NotMapped]
		public decimal Total
		{
			get { return _total; }
			set
			{
				_total = value;
				OnPropertyChanged("Total");
			}
		}	

		#region Pos & Up : Display / Update
		/// <summary>
		/// Pos1 and Pos4 show the u markers before the position, while Pos2 and Pos3 show them
		/// after it. A write sets the position first and then the count, so SetNum runs twice and
		/// keeps the second result. These properties raise no notice of their own.
		/// </summary>
		[NotMapped]
		public string Pos1DisplayText
		{
			get { return ToothConvert(Pos1, Up1, true); }
			set
			{
				int? count;
				Pos1 = ToothConvertBack(value, out count);
				Up1 = count;
			}
		}

		[NotMapped]
		public string Pos2DisplayText
		{
			get { return ToothConvert(Pos2, Up2, false); }
			set
			{
				int? count;
				Pos2 = ToothConvertBack(value, out count);
				Up2 = count;
			}
		}

		[NotMapped]
		public string Pos3DisplayText
		{
			get { return ToothConvert(Pos3, Down1); }
			set
			{
				int? count;
				Pos3 = ToothConvertBack(value, out count);
				Down1 = count;
			}
		}

		[NotMapped]
		public string Pos4DisplayText
		{
			get { return ToothConvert(Pos4, Down2, true); }
			set
			{
				int? count;
				Pos4 = ToothConvertBack(value, out count);
				Down2 = count;
			}
		}
		/// <summary>
		/// Turns a count into markers: 1 gives u, 2 gives uu, and null, 0 or any other value gives
		/// none. Position 3 with count 2 reads uu3 on the left side and 3uu otherwise.
		/// </summary>
		private string ToothConvert(string pos, int? count, bool isLeft = false)
		{
			var markers = "";
			switch (count ?? 0)
			{
				case 1:
					markers = "u";
					break;
				case 2:
					markers = "uu";
					break;
			}
			return isLeft ? markers + pos : pos + markers;
		}

		/// <summary>
		/// Lowercases the text, and the position is stored lowercased. Any uu sets the count to 2
		/// and removes every uu; otherwise any u sets 1 and removes every u; otherwise the count is
		/// 0. For example, UU3 gives position 3 with count 2. One pass of Replace leaves leftovers,
		/// so uuu3 gives u3 with count 2. Null text throws at ToLower.
		/// </summary>
		private string ToothConvertBack(string toothPosition, out int? count)
		{
			string position;
			toothPosition = toothPosition.ToLower(); //转换为小写
			//如果是多个
			if (toothPosition.Contains("uu"))
			{
				count = 2;
				position = toothPosition.Replace("uu", "");
			}
			//如果是单个
			else if (toothPosition.Contains("u"))
			{
				count = 1;
				position = toothPosition.Replace("u", "");
			}
			else
			{
				count = 0;
				position = toothPosition;
			}
			return position;
		}
		#endregion
		//外部订单号，用于最外面的列表
		[NotMapped]
		public int SerialNumber
		{
			get { return _serialNumber; }
			set
			{
				_serialNumber = value;
				OnPropertyChanged("SerialNumber");
			}
		}

		public int? ClassId
		{
			get { return _classId; }
			set
			{
				_classId = value;
				OnPropertyChanged("ClassId");
			}
		}

		//对应的收费项目
		[NotMapped]
		public ChargeItem ChargeItem { get; set; }

		/// <summary>
		/// If any count is nonzero, Num is the sum of the four counts; a null count counts as 0.
		/// When all counts are 0, Num is the total character length of the four positions, so
		/// Pos1 12 with Pos2 3 gives 3, and empty positions give 0.
		/// </summary>
		public void SetNum()
		{
			if (((Down1 ?? 0) != 0) || ((Down2 ?? 0) != 0) || 
				((Up1 ?? 0) != 0) || ((Up2 ?? 0) != 0))
				this.Num = (Down1 ?? 0) + (Down2 ?? 0) + (Up1 ?? 0) + (Up2 ?? 0);
			else	
				this.Num = _pos1.Length + _pos2.Length + _pos3.Length + _pos4.Length <= 0 ? 
						   (Down1 ?? 0) + (Down2 ?? 0) + (Up1 ?? 0) + (Up2 ?? 0) : 
						   _pos1.Length + _pos2.Length + _pos3.Length + _pos4.Length;
		}
	}
}
