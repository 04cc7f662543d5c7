/*
 * Defines the Acceleration group: two units and a Structure of Length over Time squared, which
 * FindByStructure compares against the expanded structures of other quantities.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Acceleration : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Acceleration constructor
		/// </summary>
		public Acceleration()
			: base(ExpressionUnitGroupId.Acceleration, AppResources.Acceleration)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MeterPerSquareSecond]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Galileo]);
			// Speed divided by Time expands to numerator Length and denominator Time, Time, which
			// matches this structure and resolves to Acceleration.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length },
				new List<string> { BaseDimension.Time, BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
