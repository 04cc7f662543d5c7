/*
 * Defines spans with coefficient 0.2286: 4 spans convert to 0.9144 m, one yard.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Span : ExpressionUnit
	{
		#region Constructors (1) 

		public Span()
			: base(ExpressionUnitId.Span, "spans", 0.2286M)
		{
		}

		#endregion Constructors 
	}
}
