/*
 * A delegate type for handlers that take a sender and a PropertyChangedEventArgs.
 */
using System.Windows;
using Blackboard_Calculator_WP7.BusinessLogic;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs args);
}
