/*
 * Eleven element options, with explicit values running from 1 to 11 in declaration order.
 */
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum AvailableElementOptions
	{
		SortAscending = 1,
		SortDescending = 2,
		Insert = 3,
		Delete = 4,
		AddAsFavourite = 5,
		RemoveFromFavourites = 6,
		ExportToExcel = 7,
		CopyToRowCells = 8,
		CopyToColumnCells = 9,
		InsertBefore = 10,
		ApplyToAll = 11
	}
}
