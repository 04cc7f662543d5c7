/*
 * Defines µ with coefficient 0.000001: 500 µ converts to 0.0005 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Micron : ExpressionUnit
	{
		#region Constructors (1) 

		public Micron()
			: base(ExpressionUnitId.Micron, "µ", 0.000001M)
		{
		}

		#endregion Constructors 
	}
}
