/*
 * A serializable list of Function items. The second constructor copies any non-generic sequence,
 * casting each element to Function as it goes, so a non-Function element throws.
 */
using System.Collections;
using System.Collections.Generic;

namespace GraphingClaculator
{
    public class FunctionCollection: SerializableCollection<Function>
    {
        public FunctionCollection() { }

        public FunctionCollection(IEnumerable collection)
        {
            foreach (Function function in collection)
                Add(function);
        }
    }
}
