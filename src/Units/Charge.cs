/*
 * Defines the Charge group, with Coulomb and the Structure Time times Current, listed under
 * Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Charge : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric charge constructor
		/// </summary>
		public Charge()
			: base(ExpressionUnitGroupId.Charge, AppResources.Charge)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Coulomb]);
			// Current times Time simplifies to Time, Current and resolves here.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Time, BaseDimension.Current },
				null);
			// AllUnits of the group with Id Electricity includes these units.
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
