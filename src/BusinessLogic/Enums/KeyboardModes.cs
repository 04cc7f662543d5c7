/*
 * Keyboard input targets either an element's content or its name.
 */
namespace Blackboard_Calculator_WP7.BusinessLogic
{
	using System.Windows;
	using System.Windows.Controls;

	public enum KeyboardModes
	{
		Content,
		Name
	}
}
