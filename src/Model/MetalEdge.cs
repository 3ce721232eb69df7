/*
 * Holds an id and a name; each setter calls OnPropertyChanged from Notifier with its property
 * name.
 */
namespace DentistRepository.Model
{
    public class MetalEdge:Notifier
    {
        private int _id;
        private string _name;

        public int ID { get { return _id; } set { _id = value; OnPropertyChanged("ID"); } }
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged("Name"); } }
    }
}
