/*
 * Defines fth with coefficient 1.8288: 2 fth converts to 3.6576 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Fathom : ExpressionUnit
	{
		#region Constructors (1) 

		public Fathom()
			: base(ExpressionUnitId.Fathom, "fth", 1.8288M)
		{
		}

		#endregion Constructors 
	}
}
