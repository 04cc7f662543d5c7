/*
 * Defines dm with coefficient 0.1: 3 dm converts to 0.3 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Decimeter : ExpressionUnit
	{
		#region Constructors (1) 

		public Decimeter()
			: base(ExpressionUnitId.Decimeter, "dm", 0.1M)
		{
		}

		#endregion Constructors 
	}
}
