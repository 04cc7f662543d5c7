/*
 * Defines the Potencial group, with Volt and the Structure Length²·Weight over Time³·Current,
 * under Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Potencial : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric potencial constructor
		/// </summary>
		public Potencial()
			: base(ExpressionUnitGroupId.Potencial, AppResources.Potencial)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Volt]);
			// Power divided by Current gives this structure directly. Resistance times Current
			// gives two Current entries in the denominator and one in the numerator; one pair
			// cancels, and the result also resolves here.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Time, BaseDimension.Current });
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
