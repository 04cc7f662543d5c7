/*
 * Defines mm with coefficient 0.001, so 3 mm converts to 0.003 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Millimeter : ExpressionUnit
	{
		#region Constructors (1) 

		public Millimeter()
			: base(ExpressionUnitId.Millimeter, "mm", 0.001M)
		{
		}

		#endregion Constructors 
	}
}
