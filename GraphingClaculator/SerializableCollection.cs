/*
 * An ObservableCollection under its own name; it adds no members.
 */
using System.Collections.ObjectModel;

namespace GraphingClaculator
{
    public class SerializableCollection<T> : ObservableCollection<T>
    {
    }
}
