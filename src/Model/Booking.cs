/*
 * Holds one appointment row: patient and doctor IDs, the appointment date, start and end as text,
 * content, feedback and a duration. Every setter stores the new value in its backing field and
 * then calls OnPropertyChanged with the property's name. It does this even when the value is
 * unchanged, so bindings are told about each assignment.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /**
     * 预约记录
     * 对应ZW_Booking
     * **/
    public class Booking:Notifier
    {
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
                // The field is written before OnPropertyChanged is called, so a handler that reads
                // ID back sees the new value.
                this.OnPropertyChanged("ID");
            }
        }

        private int _pid;

        /// <summary>
        /// 病人ID
        /// </summary>
        public int PID
        {
            get { return _pid; }
            set 
            { 
                _pid = value;
                this.OnPropertyChanged("PID");
            }
        }

        private int _did;

        /// <summary>
        /// 医生ID
        /// </summary>
        public int DID
        {
            get { return _did; }
            set 
            { 
                _did = value;
                this.OnPropertyChanged("DID");
            }
        }

        private DateTime _bookingDate;

        /// <summary>
        /// 预约时间
        /// </summary>
        public DateTime BookingDate
        {
            get { return _bookingDate; }
            set 
            { 
                _bookingDate = value;
                this.OnPropertyChanged("BookingDate");
            }
        }

        /// <summary>
        /// Start and end times are kept as strings, so no date format is checked and no order
        /// against EndDate is enforced; the setter accepts null or text longer than 50 characters.
        /// </summary>
        private string _startDate;

        /// <summary>
        /// 预约开始时间
        /// </summary>
        [StringLength(50), Required]
        public string StartDate
        {
            get { return _startDate; }
            set 
            { 
                _startDate = value;
                this.OnPropertyChanged("StartDate");
            }
        }

        private string _endDate;

        /// <summary>
        /// 预约结束时间
        /// </summary>
        [Required, StringLength(50)]
        public string EndDate
        {
            get { return _endDate; }
            set 
            { 
                _endDate = value;
                this.OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Required and StringLength are not enforced by the setter; they take effect only where
        /// data-annotation validation is run on the object.
        /// </summary>
        private string _feedBack;

        /// <summary>
        /// 反馈
        /// </summary>
        [Required, StringLength(500)]
        public string FeedBack
        {
            get { return _feedBack; }
            set 
            { 
                _feedBack = value;
                this.OnPropertyChanged("FeedBack");
            }
        }

        private string _content;

        /// <summary>
        /// 预约内容
        /// </summary>
        [StringLength(200), Required]
        public string Content
        {
            get { return _content; }
            set 
            { 
                _content = value;
                this.OnPropertyChanged("Content");
            }
        }

        private int _costLength;

        /// <summary>
        /// 持续时间
        /// </summary>
        public int CostLength
        {
            get { return _costLength; }
            set 
            { 
                _costLength = value;
                // The string passed must match the property name exactly; renaming the property
                // without changing it leaves listeners waiting on the old name.
                this.OnPropertyChanged("CostLength");
            }
        }
    }
}
