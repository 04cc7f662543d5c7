/*
 * Defines nmi with coefficient 1852: 3 nmi converts to 5556 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class NauticalMile : ExpressionUnit
	{
		#region Constructors (1) 

		public NauticalMile()
			: base(ExpressionUnitId.NauticalMile, "nmi", 1852M)
		{
		}

		#endregion Constructors 
	}
}
