/*
 * Defines min with coefficient 60 and clears IsTrial: 90 min converts to 1.5 h.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Minute : ExpressionUnit
	{
		#region Constructors (1) 

		public Minute()
			: base(ExpressionUnitId.Minute, "min", 60)
		{
			IsTrial = false;
		}

		#endregion Constructors 
	}
}
