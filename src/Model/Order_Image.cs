/*
 * Holds one image attached to an order as raw bytes plus a file name. Every setter raises a change
 * notice through Notifier so that bound views update.
 */
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    public class Order_Image : Notifier
    {
        private int _id;
        private int _orderId;
        private byte[] _imageData;
        private string _fileName;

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

        /// <summary>
        /// The setter stores the caller's array reference, so later edits to that array change this
        /// image without raising any notice.
        /// </summary>
        public byte[] ImageData
        {
            get { return _imageData; }
            set
            {
                _imageData = value;
                OnPropertyChanged("ImageData");
            }
        }

        /// <summary>
        /// StringLength caps the name at 100 characters only when DataAnnotations validation runs;
        /// the setter itself stores any length.
        /// </summary>
        [StringLength(100)]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                OnPropertyChanged("FileName");
            }
        }
    }
}
