/*
 * Defines the Current group, with two units and no Structure, so Simplify keeps "Current" as an
 * atom.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Current : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric current constructor
		/// </summary>
		public Current()
			: base(ExpressionUnitGroupId.Current, AppResources.Current)
		{
			// BaseDimension.Current equals this group's Id, so each electric structure is written
			// in terms of this group.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Ampere]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Biot]);
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
