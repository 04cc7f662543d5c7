/*
 * Defines mi with coefficient 1609.344: 2 mi converts to 3218.688 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Mile : ExpressionUnit
	{
		#region Constructors (1) 

		public Mile()
			: base(ExpressionUnitId.Mile, "mi", 1609.344M)
		{
		}

		#endregion Constructors 
	}
}
