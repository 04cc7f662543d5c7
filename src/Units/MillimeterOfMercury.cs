/*
 * Non-trial unit with factor 133.3, a tenth of CentimeterOfMercury's 1333.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class MillimeterOfMercury : ExpressionUnit{
        public MillimeterOfMercury()
            : base("MillimeterOfMercury", "mmHg", 133.3m)
        {
            IsTrial = false;
        }
    }
}
