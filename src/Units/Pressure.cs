/*
 * Defines the Pressure group: seven units with the Structure Weight over Length·Time², compared by
 * FindByStructure.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Pressure : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Pressure constructor
		/// </summary>
		public Pressure()
			: base(ExpressionUnitGroupId.Pressure, AppResources.Pressure)
		{
			// Atmosphere comes first, so GetBaseUnit returns it whenever no unit here has
			// coefficient 1 and addition 0.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Atmosphere]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Bar]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Pascal]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CentimeterOfMercury]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MillimeterOfMercury]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.PoundPerSquareInch]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KiloPascal]);
			// Force divided by Area gives numerator Length, Weight and denominator Time, Time,
			// Length, Length. One Length cancels, leaving Weight over Time, Time, Length. This
			// matches once IsSameGroupList sorts the lists.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Weight },
				new List<string> { BaseDimension.Length, BaseDimension.Time, BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
