/*
 * Non-trial ExpressionUnit "GallonUS", text "gal(US)", decimal factor 0.003785412.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class GallonUS : ExpressionUnit{
        public GallonUS()
            : base("GallonUS", "gal(US)", 0.003785412m)
        {
            IsTrial = false;
        }
    }
}
