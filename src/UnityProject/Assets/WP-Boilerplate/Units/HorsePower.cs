namespace Blackboard_Calculator_WP7.Units
{
    public class HorsePower : ExpressionUnit{
        public HorsePower()
            : base("HorsePower", "CV", 745.69987158227m)
        {
            IsTrial = false;
        }
    }
}
