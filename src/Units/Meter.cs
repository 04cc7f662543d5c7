/*
 * Defines m with coefficient 1, so dividing by it in Convert leaves values unchanged.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Meter : ExpressionUnit
	{
		#region Constructors (1) 

		public Meter()
			: base(ExpressionUnitId.Meter, "m", 1)
		{
		}

		#endregion Constructors 
	}
}
