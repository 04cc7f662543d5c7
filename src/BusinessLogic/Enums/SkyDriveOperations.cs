/*
 * The two SkyDrive operations: backup is 1, restore is 2.
 */
namespace Blackboard_Calculator_WP7
{
	using System.Windows;
	using System.Windows.Controls;

	public enum SkyDriveOperations
	{
		Backup = 1,
		Restore = 2
	}
	
}
