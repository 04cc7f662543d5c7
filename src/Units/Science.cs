/*
 * Defines the Science category, which holds no units itself, and six unit groups that point to it
 * through ParentGroupId. Each group constructor takes its units from the shared
 * ExpressionUnit.Items registry and, where one is given, sets a structure of numerator and
 * denominator entries. Illuminance and CatalyticActivity put another group's id in the numerator
 * instead of a BaseDimension value, so a structure here can mix base dimensions with group ids.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitCategory
	/// </summary>
	public class Science : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Science constructor
		/// </summary>
		public Science()
			: base(ExpressionUnitGroupId.Science, AppResources.Science)
		{
		}

		#endregion Constructors 
	}
	/// <summary>
	/// Luminosity
	/// </summary>
	public class Luminosity : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Luminosity constructor
		/// </summary>
		public Luminosity()
			: base(ExpressionUnitGroupId.Luminosity, AppResources.Luminosity)
		{
			// Candela and Lumen both join this group. No Structure is assigned here, just as in
			// AmountOfSubstance.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Candela]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Lumen]);
			// Every group in this file sets ParentGroupId to Science, which links it to the
			// category above.
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}

	/// <summary>
	/// Illuminance
	/// </summary>
	public class Illuminance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Illuminance constructor
		/// </summary>
		public Illuminance()
			: base(ExpressionUnitGroupId.Illuminance, AppResources.Illuminance)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Lux]);
			// The numerator holds the Luminosity group id rather than a base dimension, so
			// illuminance reads as luminosity over length·length.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { ExpressionUnitGroupId.Luminosity },
				new List<string> { BaseDimension.Length, BaseDimension.Length });
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}

	/// <summary>
	/// RadionuclideActivity
	/// </summary>
	public class RadionuclideActivity : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// RadionuclideActivity constructor
		/// </summary>
		public RadionuclideActivity()
			: base(ExpressionUnitGroupId.RadionuclideActivity, AppResources.RadionuclideActivity)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Becquerel]);
			// The numerator is null, so the structure is only Time in the denominator, that is one
			// over time.
			Structure = new ExpressionUnitGroupStructure(
				null,
				new List<string> { BaseDimension.Time });
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}

	/// <summary>
	/// DoseEquivalent
	/// </summary>
	public class DoseEquivalent : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// DoseEquivalent constructor
		/// </summary>
		public DoseEquivalent()
			: base(ExpressionUnitGroupId.DoseEquivalent, AppResources.DoseEquivalent)
		{
			// Gray and Sievert both join this group, which gets the structure length·length over
			// time·time.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Gray]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Sievert]);
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { BaseDimension.Length, BaseDimension.Length },
				new List<string> { BaseDimension.Time, BaseDimension.Time });
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}

	/// <summary>
	/// AmountOfSubstance
	/// </summary>
	public class AmountOfSubstance : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// AmountOfSubstance constructor
		/// </summary>
		public AmountOfSubstance()
			: base(ExpressionUnitGroupId.AmountOfSubstance, AppResources.AmountOfSubstance)
		{
			// Mole is the only unit and no Structure is set. CatalyticActivity refers to this
			// group by its id.
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Mole]);
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}

	/// <summary>
	/// CatalyticActivity
	/// </summary>
	public class CatalyticActivity : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// CatalyticActivity constructor
		/// </summary>
		public CatalyticActivity()
			: base(ExpressionUnitGroupId.CatalyticActivity, AppResources.CatalyticActivity)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Katal]);
			// The numerator names the AmountOfSubstance group id, so katal reads as amount of
			// substance over time.
			Structure = new ExpressionUnitGroupStructure(
				new List<string> { ExpressionUnitGroupId.AmountOfSubstance },
				new List<string> { BaseDimension.Time });
			ParentGroupId = ExpressionUnitGroupId.Science;
		}

		#endregion Constructors 
	}
}
