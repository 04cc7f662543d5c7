/*
 * Defines the Power group: five units with the Structure Length²·Weight over Time³.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Power : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Power constructor
		/// </summary>
		public Power()
			: base(ExpressionUnitGroupId.Power, AppResources.Power)
		{
			// Watt comes first, so GetBaseUnit falls back to it when no unit has coefficient 1 and
			// addition 0.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Watt]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.HorsePower]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.BritishTermalUnitPerMinute]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.FootPoundPerMinute]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KiloWatt]);
			// Energy divided by Time adds a third Time to the denominator. Potencial times Current
			// cancels its Current. Both products therefore match this structure.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
