/*
 * Bindable record of an ID and a Content text capped at 500 characters; both setters store the
 * value and then call OnPropertyChanged with the property's name.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class Requirement : Notifier
    {
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }

        private string _content;
        [StringLength(500)]
        public string Content
        {
            get { return _content; }
            set { _content = value; OnPropertyChanged("Content"); }
        } 
    }
}
