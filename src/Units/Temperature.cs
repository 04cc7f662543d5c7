/*
 * Defines the Temperature group of three units, with no Structure, so "Temperature" is an atom for
 * Simplify.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Temperature : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Temperature constructor
		/// </summary>
		public Temperature()
			: base(ExpressionUnitGroupId.Temperature, AppResources.Temperature)
		{
			// GetBaseUnit skips any unit with a non-zero Addition and otherwise falls back to
			// DegreeCelsius, the first unit.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.DegreeCelsius]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.DegreeFahrenheit]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Kelvin]);
		}

		#endregion Constructors 
	}
}
