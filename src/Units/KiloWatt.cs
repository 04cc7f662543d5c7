/*
 * Non-trial unit whose factor 1000 is a thousand times Watt's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class KiloWatt : ExpressionUnit{
        public KiloWatt()
            : base("KiloWatt", "kW", 1000m)
        {
            IsTrial = false;
        }
    }
}
