/*
 * Links an order to an attachment with a count. Every setter raises a change notice through the
 * Notifier base so bound controls refresh, and the name passed to each notice must match its
 * property name exactly.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
namespace DentistRepository.Model
{
	public class Order_Annex:Notifier
	{
		private int _id;
		private int _orderId;
		private int _annexId;
		private int _num;
		private Annex _annex;

	    /// <summary>
	    /// A new link starts with an empty Annex, so bindings that read Annex see no null until a
	    /// caller sets one.
	    /// </summary>
	    public Order_Annex()
	    {
            _annex = new Annex();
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

		public int OrderId
		{
			get { return _orderId; }
			set
			{
				_orderId = value;
				OnPropertyChanged("OrderId");
			}
		}	

		public int AnnexId
		{
			get { return _annexId; }
			set
			{
				_annexId = value;
				OnPropertyChanged("AnnexId");
			}
		}	

		public int Num
		{
			get { return _num; }
			set
			{
				_num = value;
				OnPropertyChanged("Num");
			}
		}


        [NotMapped]
        public Annex Annex
        {
            get { return _annex; }
            set
            {
                _annex = value;
                OnPropertyChanged("Annex");
            }
        }
    }
}
