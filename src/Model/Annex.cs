/*
 * Keeps a file record with ID and Name (up to 100 characters by attribute); both setters store the
 * value and then call OnPropertyChanged with the property's name on every assignment.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /**
     * 病历文件表
     * 对应ID_Annex
     * */
    public class Annex:Notifier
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
                this.OnPropertyChanged("ID");
            }
        }

        private string _name;

        /// <summary>
        /// 名称
        /// </summary>
        [StringLength(100)]
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

        
    }
}
