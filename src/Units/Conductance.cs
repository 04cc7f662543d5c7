/*
 * Defines the Conductance group, with Siemens and the Structure Time³·Current² over
 * Weight·Length², under Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Conductance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric conductance constructor
		/// </summary>
		public Conductance()
			: base(ExpressionUnitGroupId.Conductance, AppResources.Conductance)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Siemens]);
			// A structure with Resistance alone in the denominator reaches this group. Expand
			// swaps Resistance's lists, giving numerator Time, Time, Time, Current, Current and
			// denominator Length, Length, Weight.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Time, BaseDimension.Current, BaseDimension.Current },
				new List<string> { BaseDimension.Weight, BaseDimension.Length, BaseDimension.Length });
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
