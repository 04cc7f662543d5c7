/*
 * Defines pica with coefficient 0.0042175176: 10 pica converts to 0.042175176 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class PICA : ExpressionUnit
	{
		#region Constructors (1) 

		public PICA()
			: base(ExpressionUnitId.PICA, "pica", 0.0042175176M)
		{
		}

		#endregion Constructors 
	}
}
