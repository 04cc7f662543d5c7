/*
 * Defines s with coefficient 1 and clears IsTrial, so 60 s converts to 1 min.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Second : ExpressionUnit
	{
		#region Constructors (1) 

		public Second()
			: base(ExpressionUnitId.Second, "s", 1)
		{
			IsTrial = false;
		}

		#endregion Constructors 
	}
}
