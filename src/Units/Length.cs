/*
 * Defines the Length group of twenty-one units. The group has no Structure, so Simplify keeps
 * "Length" as an atom. BaseDimension.Length equals this Id, so the structures of Area, Volume,
 * Speed, Acceleration, Force and the electric groups are all counted in this group.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Length : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Length constructor
		/// </summary>
		public Length()
			: base(ExpressionUnitGroupId.Length, AppResources.Length)
		{
			// GetBaseUnit falls back to Millimeter, the first unit, when no unit has coefficient 1
			// and addition 0. GetUnitGroup returns the first group whose Units contains a unit, so
			// a unit listed in two groups resolves to whichever comes first in Items.Values.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Millimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Centimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Decimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Meter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Kilometer]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Chain]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Caliber]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Foot]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Inch]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Mile]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Fathom]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Hand]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Micron]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Yard]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Angstrom]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Link]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Nanometer]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.NauticalMile]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.PICA]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Rods]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Span]);
		}

		#endregion Constructors 
	}
}
