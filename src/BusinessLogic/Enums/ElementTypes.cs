/*
 * The five element types, from single expression up to whole grid.
 */
namespace Blackboard_Calculator_WP7.BusinessLogic
{
	public enum ElementTypes
	{
		Expression,
		Cell,
		Row,
		Column,
		Grid
	}
}
