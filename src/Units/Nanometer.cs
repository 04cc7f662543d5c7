/*
 * Defines ηm with coefficient 0.000000001: 500 ηm converts to 0.0000005 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Nanometer : ExpressionUnit
	{
		#region Constructors (1) 

		public Nanometer()
			: base(ExpressionUnitId.Nanometer, "ηm", 0.000000001M)
		{
		}

		#endregion Constructors 
	}
}
