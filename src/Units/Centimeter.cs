/*
 * Defines cm with coefficient 0.01, so 250 cm converts to 2.5 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Centimeter : ExpressionUnit
	{
		#region Constructors (1) 

		public Centimeter()
			: base(ExpressionUnitId.Centimeter, "cm", 0.01M)
		{
		}

		#endregion Constructors 
	}
}
