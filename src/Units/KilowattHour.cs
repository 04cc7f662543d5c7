/*
 * Non-trial unit whose factor 3600000 is KiloWatt's 1000 times 3600.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class KilowattHour : ExpressionUnit{
        public KilowattHour()
            : base("KilowattHour", "kWh", 3600000m)
        {
            IsTrial = false;
        }
    }
}
