namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup: without unit, not offered for choosing
	/// </summary>
	public class NoUnitGroup : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Without unit constructor
		/// </summary>
		public NoUnitGroup()
			: base(ExpressionUnitGroupId.NoUnitGroup, string.Empty)
		{
			IsSelectable = false;
		}

		#endregion Constructors 
	}
}
