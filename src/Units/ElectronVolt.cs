/*
 * Non-trial ExpressionUnit "ElectronVolt", text "eV", with a very small decimal factor.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class ElectronVolt : ExpressionUnit{
        public ElectronVolt()
            : base("ElectronVolt", "eV", 0.000000000000000000160217653m)
        {
            IsTrial = false;
        }
    }
}
