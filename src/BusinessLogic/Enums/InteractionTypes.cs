/*
 * Eight interaction kinds numbered 0–7: board loading and dragging, then element creation, edits,
 * selection, dragging and deletion.
 */
using Blackboard_Calculator_WP7.BusinessLogic;
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum InteractionTypes
	{
		LoadBoard = 0,
		DragBoard = 1,
		CreateElement = 2,
		ChangeElementContent = 3,
		ChangeElementName = 4,
		SelectElement = 5,
		DragElement = 6,
		DeleteElement = 7
	}

}
