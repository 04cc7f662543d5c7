/*
 * Defines ms with coefficient 0.001 and clears IsTrial: 1500 ms converts to 1.5 s.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Millisecond : ExpressionUnit
	{
		#region Constructors (1) 

		public Millisecond()
			: base(ExpressionUnitId.Millisecond, "ms", 0.001M)
		{
			IsTrial = false;
		}

		#endregion Constructors 
	}
}
