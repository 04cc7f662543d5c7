/*
 * Non-trial unit with factor 0.00454609; QuartUK and PintUK take a quarter and an eighth of it.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class GallonUK : ExpressionUnit{
        public GallonUK()
            : base("GallonUK", "gal(UK)", 0.00454609m)
        {
            IsTrial = false;
        }
    }
}
