/*
 * Five scroller item kinds, numbered 1–5: operations, units, constants, element and board options.
 */
using Blackboard_Calculator_WP7.BusinessLogic;
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;
	
	public enum ScrollerItemTypes
	{
		Operation = 1,
		Unit = 2,
		Constant = 3,
		ElementOption = 4,
		BoardOption = 5
	}
}
