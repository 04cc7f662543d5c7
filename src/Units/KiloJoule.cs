/*
 * Non-trial unit whose factor 1000 is a thousand times Joule's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class KiloJoule : ExpressionUnit{
        public KiloJoule()
            : base("KiloJoule", "kJ", 1000m)
        {
            IsTrial = false;
        }
    }
}
