/*
 * Defines lnk with coefficient 0.201168: 100 lnk converts to 20.1168 m.
 */
namespace Blackboard_Calculator_WP7.Units
{
	public class Link : ExpressionUnit
	{
		#region Constructors (1) 

		public Link()
			: base(ExpressionUnitId.Link, "lnk", 0.201168M)
		{
		}

		#endregion Constructors 
	}
}
