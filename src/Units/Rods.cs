/*
 * Defines rods with coefficient 5.0292: 4 rods convert to 20.1168 m, one chain.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Rods : ExpressionUnit
	{
		#region Constructors (1) 

		public Rods()
			: base(ExpressionUnitId.Rods, "rods", 5.0292M)
		{
		}

		#endregion Constructors 
	}
}
