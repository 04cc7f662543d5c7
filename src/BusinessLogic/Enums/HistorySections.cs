/*
 * History sections: all, favourites and templates, numbered 0 to 2.
 */
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum HistorySections
	{
		All = 0,
		Favourites = 1,
		Templates = 2
	}

}
