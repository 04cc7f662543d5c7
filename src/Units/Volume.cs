/*
 * Defines the Volume group of fifteen units with the Structure Length³. GetUnitGroup therefore
 * returns this group for liters, gallons, pints, quarts and fluid ounces alike, and they convert
 * among themselves.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Volume : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Volume constructor
		/// </summary>
		public Volume()
			: base(ExpressionUnitGroupId.Volume, AppResources.Volume)
		{
			// CubicCentimeter comes first, so it is GetBaseUnit's fallback when no unit here has
			// coefficient 1 and addition 0.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicCentimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicMeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicKilometer]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicFoot]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicInch]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.GallonUS]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.GallonUK]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Liter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.PintUS]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.PintUK]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.CubicYard]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.FluidOunceUS]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.FluidOunceUK]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.QuartUS]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.QuartUK]);
			// Area times Length expands to three Length entries and resolves here. Volume divided
			// by Area cancels two Length entries and leaves one, which matches the Length group
			// because that group's own structure simplifies to just "Length".
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Length },
				null);
		}

		#endregion Constructors 
	}
}
