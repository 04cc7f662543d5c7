/*
 * Non-trial unit; its factor 17.5842666666666 is BritishTermalUnit's 1055.056 divided by 60.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class BritishTermalUnitPerMinute : ExpressionUnit{
        public BritishTermalUnitPerMinute()
            : base("BritishTermalUnitPerMinute", "BTU/min", 17.5842666666666m)
        {
            IsTrial = false;
        }
    }
}
