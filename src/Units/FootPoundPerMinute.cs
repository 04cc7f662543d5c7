/*
 * Non-trial unit whose factor 0.0225969658055233 is FootPound's 1.3558179483314 divided by 60.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class FootPoundPerMinute : ExpressionUnit{
        public FootPoundPerMinute()
            : base("FootPoundPerMinute", "ft-lb/min", 0.0225969658055233m)
        {
            IsTrial = false;
        }
    }
}
