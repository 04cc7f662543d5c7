/*
 * Defines the Force group, with Newton and the Structure Length·Weight over Time².
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Force : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Force constructor
		/// </summary>
		public Force()
			: base(ExpressionUnitGroupId.Force, AppResources.Force)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Newton]);
			// Weight times Acceleration expands to Weight, Length over Time, Time. This matches
			// because IsSameGroupList sorts both lists before comparing.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
