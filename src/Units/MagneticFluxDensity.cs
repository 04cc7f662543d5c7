/*
 * Defines the magnetic flux density group under Magnetism, with Tesla as its only unit and a
 * structure of weight over time·time·current. Tesla is taken from the shared ExpressionUnit.Items
 * registry, so this group and the registry hold the same Tesla object.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class MagneticFluxDensity : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Magnetic flux density constructor
		/// </summary>
		public MagneticFluxDensity()
			: base(ExpressionUnitGroupId.MagneticFluxDensity, AppResources.MagneticFluxDensity)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Tesla]);
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Current });
			ParentGroupId = ExpressionUnitGroupId.Magnetism;
		}

		#endregion Constructors 
	}
}
