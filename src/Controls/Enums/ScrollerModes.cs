/*
 * The four scroller content modes, numbered 1 to 4 in declaration order.
 */
namespace Blackboard_Calculator_WP7.Controls
{
	using System.Windows;
	using System.Windows.Controls;

	public enum ScrollerModes
	{
		ElementOption = 1,
		UnitOperationsData = 2,
		ProgressMessage = 3,
		BoardOption = 4
	}

}
