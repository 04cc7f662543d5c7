/*
 * Defines hands with coefficient 0.1016: 5 hands convert to 0.508 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Hand : ExpressionUnit
	{
		#region Constructors (1) 

		public Hand()
			: base(ExpressionUnitId.Hand, "hands", 0.1016M)
		{

		}

		#endregion Constructors 
	}
}
