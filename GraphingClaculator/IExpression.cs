/*
 * Evaluate takes no arguments, so variables must be bound beforehand, as GraphicsPage does with
 * VariableExpression.
 */
namespace GraphingClaculator
{
    public interface IExpression
    {
        double Evaluate();
        IExpression Differentiate(string byVar);
        IExpression Simplify();
        string ToString();
    }
}
