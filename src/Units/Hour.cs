/*
 * Defines h with coefficient 3600 and clears IsTrial: 2 h converts to 7200 s.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Hour : ExpressionUnit
	{
		#region Constructors (1) 

		public Hour()
			: base(ExpressionUnitId.Hour, "h", 3600M)
		{
			IsTrial = false;
		}

		#endregion Constructors 
	}
}
