/*
 * Base class that raises PropertyChanged for a named property, for data binding.
 */
using System.ComponentModel;

namespace GraphingClaculator
{
    public class Observable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps an unsubscribe between the check and the call from causing a
            // null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
