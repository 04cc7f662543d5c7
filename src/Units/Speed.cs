/*
 * Defines the Speed group of seven units with the Structure Length over Time. A structure that
 * reduces to one Length over one Time resolves here.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Speed : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Speed constructor
		/// </summary>
		public Speed()
			: base(ExpressionUnitGroupId.Speed, AppResources.Speed)
		{
			// If no unit has coefficient 1 and addition 0, GetBaseUnit returns MeterPerSecond,
			// because it comes first.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MeterPerSecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KilometerPerHour]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CentimeterPerSecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Knot]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MilePerHour]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.FootPerSecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Mach]);
			// Acceleration times Time expands to Length over Time, Time plus Time in the
			// numerator. One Time cancels, leaving Length over Time, which matches.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length },
				new List<string> { BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
