/*
 * Base class that lets derived types raise PropertyChanged by name through OnPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace DentistRepository
{
    public class Notifier : INotifyPropertyChanged
    {
        /// <summary>
        /// An explicit event with its own backing field lets NonSerialized apply, keeping
        /// subscribers out of serialized derived objects.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value); }
            remove { _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value); }
        }
        #endregion

        /// <summary>
        /// Derived setters pass the changed property's name; with no subscribers nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
