/*
 * Defines km with coefficient 1000: 2.5 km converts to 2500 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Kilometer : ExpressionUnit
	{
		#region Constructors (1) 

		public Kilometer()
			: base(ExpressionUnitId.Kilometer, "km", 1000)
		{
		}

		#endregion Constructors 
	}
}
