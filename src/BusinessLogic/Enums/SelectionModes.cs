/*
 * Selection works on either one item or several items.
 */
namespace Blackboard_Calculator_WP7.BusinessLogic
{
	using System;
	using System.Windows;
	using System.Windows.Controls;

	public enum SelectionModes 
	{
		Single,
		Multiple
	}
}
