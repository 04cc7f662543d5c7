namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// Groups the other groups are built of (ExpressionUnitGroupStructure)
	/// </summary>
	public static class BaseDimension
	{
		public const string Length = ExpressionUnitGroupId.Length;
		public const string Time = ExpressionUnitGroupId.Time;
		public const string Weight = ExpressionUnitGroupId.Weight;
		public const string Current = ExpressionUnitGroupId.Current;
	}
}
