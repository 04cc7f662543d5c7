/*
 * Non-trial unit with factor 1333, ten times MillimeterOfMercury's 133.3.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class CentimeterOfMercury : ExpressionUnit{
        public CentimeterOfMercury()
            : base("CentimeterOfMercury", "cmHg", 1333m)
        {
            IsTrial = false;
        }
    }
}
