/*
 * Defines the Capacitance group, with Farad and a Structure of Time⁴·Current² over Weight·Length².
 * Its ParentGroupId places it under Electricity.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Capacitance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electric capacitance constructor
		/// </summary>
		public Capacitance()
			: base(ExpressionUnitGroupId.Capacitance, AppResources.Capacitance)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Farad]);
			// Charge divided by Potencial gives numerator Time, Current plus Potencial's
			// denominator Time, Time, Time, Current, and denominator Length, Length, Weight. This
			// matches after the sort in IsSameGroupList.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Time, BaseDimension.Time, BaseDimension.Current, BaseDimension.Current },
				new List<string> { BaseDimension.Weight, BaseDimension.Length, BaseDimension.Length });
			ParentGroupId = ExpressionUnitGroupId.Electricity;
		}

		#endregion Constructors 
	}
}
