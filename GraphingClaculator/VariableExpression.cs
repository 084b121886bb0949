/*
 * Named variables whose values live in one static table shared by every VariableExpression: Define
 * and Undefine change that table, Evaluate reads it, and Simplify folds a defined variable into a
 * constant.
 */
using System.Collections.Generic;

namespace GraphingClaculator
{
    public class VariableExpression : IExpression
    {
        /// <summary>
        /// Every variable with the same name reads the same entry, so a value left defined affects
        /// later calls; this is why the tests turn off parallel runs.
        /// </summary>
        static readonly Dictionary<string, double> values = new Dictionary<string, double>();

        public VariableExpression(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public static void Define(string name, double value)
        {
            values[name] = value;
        }

        public static void Undefine(string name)
        {
            values.Remove(name);
        }

        /// <summary>
        /// The value the variable is defined with, or NaN.
        /// </summary>
        public double Evaluate()
        {
            double value;
            return values.TryGetValue(Name, out value) ? value : double.NaN;
        }

        public IExpression Differentiate(string byVar)
        {
            return new ConstantExpression(Name == byVar ? 1 : 0);
        }

        public IExpression Simplify()
        {
            // Once the variable is folded, the result is fixed and no longer follows later Define
            // calls.
            if (values.ContainsKey(Name))
                return new ConstantExpression(Evaluate());
            return this;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
