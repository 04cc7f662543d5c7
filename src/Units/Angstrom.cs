/*
 * Defines the Å unit, whose values Convert multiplies by 0.0000000001.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Angstrom : ExpressionUnit
	{
		#region Constructors (1) 

		public Angstrom()
			: base(ExpressionUnitId.Angstrom, "Å", 0.0000000001M)
		{
		}

		#endregion Constructors 
	}
}
