namespace Blackboard_Calculator_WP7.BusinessLogic
{
	/// <summary>
	/// The three kinds of default expression value, numbered 1 to 3.
	/// </summary>
	public enum DefaultExpressionValueType
	{
		Reference = 1,
		Number = 2,
		Relative = 3
	}
}
