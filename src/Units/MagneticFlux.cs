/*
 * Defines the magnetic flux group under Magnetism, with Weber as its only unit and a structure of
 * length·length·weight over time·time·current. Reading ExpressionUnit.Items runs that class's
 * static constructor first, so Weber is already registered when this constructor takes it.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class MagneticFlux : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Magnetic flux constructor
		/// </summary>
		public MagneticFlux()
			: base(ExpressionUnitGroupId.MagneticFlux, AppResources.MagneticFlux)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Weber]);
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length, BaseDimension.Weight },
				new List<string> { BaseDimension.Time, BaseDimension.Time, BaseDimension.Current });
			ParentGroupId = ExpressionUnitGroupId.Magnetism;
		}

		#endregion Constructors 
	}
}
