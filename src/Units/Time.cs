/*
 * Defines the Time group of seven units. It has no Structure, so "Time" stays an atom, and
 * BaseDimension.Time reuses its Id in the derived structures.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Time : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Time constructor
		/// </summary>
		public Time()
			: base(ExpressionUnitGroupId.Time, AppResources.Time)
		{
			// Millisecond comes first, so GetBaseUnit returns it when no unit has coefficient 1
			// and addition 0. Frequency's denominator reduces to this group.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Millisecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Second]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Minute]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Hour]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Day]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Week]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Microsecond]);
		}

		#endregion Constructors 
	}
}
