/*
 * Defines the Energy group: eight units and the Structure Length²·Weight over Time², which
 * FindByStructure matches.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Energy : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Energy constructor
		/// </summary>
		public Energy()
			: base(ExpressionUnitGroupId.Energy, AppResources.Energy)
		{
			// GetBaseUnit takes the first unit with coefficient 1 and addition 0, otherwise Joule,
			// because it comes first.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Joule]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.BritishTermalUnit]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Calorie]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.ElectronVolt]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KilowattHour]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.FootPound]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KiloCalorie]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.KiloJoule]);
			// Force times Length gives Length, Length, Weight over Time, Time. Power times Time
			// gives Length, Length, Weight, Time over three Time entries; one Time cancels, so
			// both products resolve to Energy.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
