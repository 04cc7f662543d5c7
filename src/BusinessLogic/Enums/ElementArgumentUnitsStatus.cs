/*
 * Whether an element argument's units are unsupported, absent or present, numbered 0–2.
 */
using Blackboard_Calculator_WP7.Operations;
namespace Blackboard_Calculator_WP7.BusinessLogic
{
	public enum ElementArgumentUnitsStatus
	{
		Unsupported = 0,
		NoUnit = 1,
		HasUnits = 2
	}
}
