/*
 * Defines ft with coefficient 0.3048: 10 ft converts to 3.048 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Foot : ExpressionUnit
	{
		#region Constructors (1) 

		public Foot()
			: base(ExpressionUnitId.Foot, "ft", 0.3048M)
		{
		}

		#endregion Constructors 
	}
}
