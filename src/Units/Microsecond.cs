/*
 * Defines µs with coefficient 0.000001 and clears IsTrial: 2500 µs converts to 0.0025 s.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Microsecond : ExpressionUnit
	{
		#region Constructors (1) 

		public Microsecond()
			: base(ExpressionUnitId.Microsecond, "µs", 0.000001M)
		{
			IsTrial = false;
		}

		#endregion Constructors 
	}
}
