namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup: units that don't fit together, not offered for choosing
	/// </summary>
	public class UnsupportedGroup : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Units that don't fit together constructor
		/// </summary>
		public UnsupportedGroup()
			: base(ExpressionUnitGroupId.UnsupportedGroup, string.Empty)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Unsupported]);
			IsSelectable = false;
		}

		#endregion Constructors 
	}
}
