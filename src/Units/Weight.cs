/*
 * Defines the Weight group of fourteen units. It has no Structure, so "Weight" is an atom in
 * Simplify, and BaseDimension.Weight reuses this Id.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Weight : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Weight constructor
		/// </summary>
		public Weight()
			: base(ExpressionUnitGroupId.Weight, AppResources.Weight)
		{
			// Gram comes first and is GetBaseUnit's fallback when no unit here has coefficient 1
			// and addition 0.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Gram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Kilogram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Tonne]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Milligram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Carat]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Ounce]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Pound]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Centigram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Decigram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Dekagram]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.LongTon]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.ShortTon]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Hectogram]);
			// Force divided by Acceleration cancels Length and both Time entries, leaving Weight,
			// which resolves to this group.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Stone]);
		}

		#endregion Constructors 
	}
}
