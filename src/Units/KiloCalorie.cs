/*
 * Non-trial unit whose factor 4186.8 is a thousand times Calorie's 4.1868.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class KiloCalorie : ExpressionUnit{
        public KiloCalorie()
            : base("KiloCalorie", "kcal", 4186.8m)
        {
            IsTrial = false;
        }
    }
}
