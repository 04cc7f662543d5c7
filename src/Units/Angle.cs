/*
 * Defines the Angle group with five units and no Structure, so Simplify keeps "Angle" as an atom
 * of its own.
 */
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Angle : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Angle constructor
		/// </summary>
		public Angle()
			: base(ExpressionUnitGroupId.Angle, AppResources.Angle)
		{
			// Order matters to GetBaseUnit: if no unit has coefficient 1 and addition 0, it falls
			// back to the first unit, Degree.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Degree]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Radian]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Gradian]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.AngleSecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.AngleMinute]);
		}

		#endregion Constructors 
	}
}
