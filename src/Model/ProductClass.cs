/*
 * Bindable record with an integer ID, a Name, a nullable ParentId and a FacID. Each setter stores
 * the value and then calls the inherited OnPropertyChanged with the property's name, and ParentId
 * may hold no value.
 */
namespace DentistRepository.Model
{
    public class ProductClass:Notifier
    {
        private int _id;
        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        private int? _parentId;

        public int? ParentId
        {
            get { return _parentId; }
            set { _parentId = value; OnPropertyChanged("ParentId"); }
        }
        private int _facId;
        /// <summary>
        /// 标识大类、小类、时间、种类
        /// </summary>
        public int FacID
        {
            get { return _facId; }
            set { _facId = value; OnPropertyChanged("FacID"); }
        } 
    } 
}
