/*
 * Defines the Inductance group, with Henry and the Structure Length²·Weight over Time²·Current²,
 * under Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Inductance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric inductance constructor
		/// </summary>
		public Inductance()
			: base(ExpressionUnitGroupId.Inductance, AppResources.Inductance)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Henry]);
			// Potencial times Time over Current gives numerator Length, Length, Weight, Time and
			// denominator Time, Time, Time, Current, Current. One Time cancels, and the result
			// matches.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Current, BaseDimension.Current });
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
