/*
 * Non-trial ExpressionUnit "BritishTermalUnit", text "BTU", decimal factor 1055.056.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class BritishTermalUnit : ExpressionUnit{
        public BritishTermalUnit()
            : base("BritishTermalUnit", "BTU", 1055.056m)
        {
            IsTrial = false;
        }
    }
}
