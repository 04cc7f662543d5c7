/*
 * Board options; WatchDemo, valued 1, is the only member.
 */
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum BoardOptions
	{
		WatchDemo = 1
	}
}
