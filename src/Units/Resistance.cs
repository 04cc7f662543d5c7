/*
 * Defines the Resistance group, with Ohm and the Structure Length²·Weight over Time³·Current²,
 * under Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Resistance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric resistance constructor
		/// </summary>
		public Resistance()
			: base(ExpressionUnitGroupId.Resistance, AppResources.Resistance)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Ohm]);
			// Potencial divided by Current adds a second Current to the denominator and resolves
			// here. Inverting this structure gives Conductance.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Time, BaseDimension.Current, BaseDimension.Current });
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
