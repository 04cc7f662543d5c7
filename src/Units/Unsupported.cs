/*
 * Defines unsup with coefficient 1; it is the first entry in ExpressionUnit.Items.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Unsupported : ExpressionUnit
	{
		#region Constructors (1) 

		public Unsupported()
			: base(ExpressionUnitId.Unsupported, "unsup", 1)
		{
		}

		#endregion Constructors 
	}
}
