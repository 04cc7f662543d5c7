namespace Blackboard_Calculator_WP7.Operations
{
	using System.Windows;

	public enum OperationLayouts
	{
		/// <summary>
		/// BetweenArguments is 1, so default(OperationLayouts) is neither layout.
		/// </summary>
		BetweenArguments = 1,
		BeforeArguments = 2
	}
}
