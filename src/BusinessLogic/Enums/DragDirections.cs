/*
 * Static is 0; the eight edge and corner directions are numbered 1 to 8.
 */
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum DragDirections
	{
		Static = 0,
		Top = 1,
		Bottom = 2,
		Left = 3,
		Right = 4,
		TopLeft = 5,
		TopRight = 6,
		BottomLeft = 7,
		BottomRight = 8
	}

}
