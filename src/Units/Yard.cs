/*
 * Defines yd with coefficient 0.9144: 3 yd converts to 2.7432 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Yard : ExpressionUnit
	{
		#region Constructors (1) 

		public Yard()
			: base(ExpressionUnitId.Yard, "yd", 0.9144M)
		{
		}

		#endregion Constructors 
	}
}
