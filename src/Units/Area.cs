/*
 * Defines the Area group: ten units whose Structure is Length times Length, so FindByStructure
 * returns this group for any structure that reduces to exactly two Length entries.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Area : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Area constructor
		/// </summary>
		public Area()
			: base(ExpressionUnitGroupId.Area, AppResources.Area)
		{
			// If no unit here has coefficient 1 and addition 0, GetBaseUnit falls back to the
			// first one, so this order matters.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareMillimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareCentimeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareMeter]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareKilometer]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Acre]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Hectare]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareInch]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareMile]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareYard]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.SquareFoot]);
			// Volume divided by Length expands to numerator Length, Length, Length and denominator
			// Length. Simplify cancels one Length pair and leaves Length, Length, which matches
			// Area.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length },
				null);
		}

		#endregion Constructors 
	}
}
