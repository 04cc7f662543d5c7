/*
 * Defines in with coefficient 0.0254: 12 in converts to 0.3048 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Inch : ExpressionUnit
	{
		#region Constructors (1) 

		public Inch()
			: base(ExpressionUnitId.Inch, "in", 0.0254M)
		{
		}

		#endregion Constructors 
	}
}
