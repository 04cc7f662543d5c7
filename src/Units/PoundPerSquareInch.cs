/*
 * Non-trial ExpressionUnit "PoundPerSquareInch", text "psi", decimal factor 6894.757.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class PoundPerSquareInch : ExpressionUnit{
        public PoundPerSquareInch()
            : base("PoundPerSquareInch", "psi", 6894.757m)
        {
            IsTrial = false;
        }
    }
}
