using System;
using System.Collections.Generic;
using System.Linq;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// Group of units of one quantity (length, time...), or parent of such groups
	/// </summary>
	public class ExpressionUnitGroup
	{
		#region Constructors (3) 

		static ExpressionUnitGroup()
		{
			Items = new Dictionary<string, ExpressionUnitGroup>
			{
				{ExpressionUnitGroupId.Length, new Length()},
				{ExpressionUnitGroupId.Time, new Time()},
				{ExpressionUnitGroupId.Weight, new Weight()},
				{ExpressionUnitGroupId.Angle, new Angle()},
				{ExpressionUnitGroupId.Area, new Area()},
				{ExpressionUnitGroupId.Volume, new Volume()},
				{ExpressionUnitGroupId.Speed, new Speed()},
				{ExpressionUnitGroupId.Acceleration, new Acceleration()},
				//Electricity
				{ExpressionUnitGroupId.Electricity, new Electricity()},
				{ExpressionUnitGroupId.Current, new Current()},
				{ExpressionUnitGroupId.Inductance, new Inductance()},
				{ExpressionUnitGroupId.Resistance, new Resistance()},
				{ExpressionUnitGroupId.Potencial, new Potencial()},
				{ExpressionUnitGroupId.Charge, new Charge()},
				{ExpressionUnitGroupId.Capacitance, new Capacitance()},
				{ExpressionUnitGroupId.Conductance, new Conductance()},
				{ExpressionUnitGroupId.Pressure, new Pressure()},
				{ExpressionUnitGroupId.Energy, new Energy()},
				{ExpressionUnitGroupId.Power, new Power()},
				{ExpressionUnitGroupId.Force, new Force()},
				{ExpressionUnitGroupId.Temperature, new Temperature()},
				{ExpressionUnitGroupId.Frequency, new Frequency()},
				//Magnetism
				{ExpressionUnitGroupId.Magnetism, new Magnetism()},
				{ExpressionUnitGroupId.MagneticFlux, new MagneticFlux()},
				{ExpressionUnitGroupId.MagneticFluxDensity, new MagneticFluxDensity()},
				//Science
				{ExpressionUnitGroupId.Science, new Science()},
				{ExpressionUnitGroupId.Luminosity, new Luminosity()},
				{ExpressionUnitGroupId.Illuminance, new Illuminance()},
				{ExpressionUnitGroupId.RadionuclideActivity, new RadionuclideActivity()},
				{ExpressionUnitGroupId.DoseEquivalent, new DoseEquivalent()},
				{ExpressionUnitGroupId.AmountOfSubstance, new AmountOfSubstance()},
				{ExpressionUnitGroupId.CatalyticActivity, new CatalyticActivity()},
				//Without unit
				{ExpressionUnitGroupId.NoUnitGroup, new NoUnitGroup()},
				{ExpressionUnitGroupId.UnsupportedGroup, new UnsupportedGroup()},
			};
		}

		public ExpressionUnitGroup()
		{
			Units = new List<ExpressionUnit>();
			IsSelectable = true;
		}

		public ExpressionUnitGroup(string id, string nameInExpression)
			: this()
		{
			Id = id;
			NameInExpression = nameInExpression;
		}

		#endregion Constructors 

		#region Properties (9) 

		public static Dictionary<string, ExpressionUnitGroup> Items;

		/// <summary>
		/// Group key
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// The name shown in the scroller
		/// </summary>
		public string NameInExpression { get; set; }

		/// <summary>
		/// Units of the group
		/// </summary>
		public List<ExpressionUnit> Units { get; set; }

		/// <summary>
		/// Id of parent group
		/// </summary>
		public string ParentGroupId { get; set; }

		/// <summary>
		/// Groups this group is built of (Speed = Length/Time), null for a base group
		/// </summary>
		public ExpressionUnitGroupStructure Structure { get; set; }

		public DateTime LastUsageTime { get; set; }

		/// <summary>
		/// Whether the group is offered for choosing a unit
		/// </summary>
		public bool IsSelectable { get; set; }

		/// <summary>
		/// Units of the group and of its subgroups
		/// </summary>
		public List<ExpressionUnit> AllUnits
		{
			get
			{
				List<ExpressionUnit> resultList = new List<ExpressionUnit>(Units);

				foreach (ExpressionUnitGroup group in Items.Values.Where(item => item.ParentGroupId == Id))
				{
					resultList.AddRange(group.Units);
				}

				return resultList;
			}
		}

		#endregion Properties 

		#region Methods (3) 

		/// <summary>
		/// Returns the group containing given unit (NoUnitGroup for no unit)
		/// </summary>
		public static ExpressionUnitGroup GetUnitGroup(ExpressionUnit unit)
		{
			if (unit == null)
			{
				return Items[ExpressionUnitGroupId.NoUnitGroup];
			}

			return Items.Values.FirstOrDefault(item => item.Units.Contains(unit)) ?? Items[ExpressionUnitGroupId.UnsupportedGroup];
		}

		/// <summary>
		/// Returns the group built of the same groups (Length*Length gives Area)
		/// </summary>
		public static ExpressionUnitGroup FindByStructure(ExpressionUnitGroupStructure structure)
		{
			var simplified = new ExpressionUnitGroupStructure(structure.NumeratorGroupIds, structure.DenominatorGroupIds);
			simplified.Simplify();

			if (simplified.NumeratorGroupIds.Count == 0 && simplified.DenominatorGroupIds.Count == 0)
			{
				return Items[ExpressionUnitGroupId.NoUnitGroup];
			}

			foreach (var group in Items.Values.Where(item => item.Units.Count > 0))
			{
				var groupStructure = new ExpressionUnitGroupStructure(new List<string> { group.Id }, null);
				groupStructure.Simplify();

				if (IsSameGroupList(groupStructure.NumeratorGroupIds, simplified.NumeratorGroupIds) &&
					IsSameGroupList(groupStructure.DenominatorGroupIds, simplified.DenominatorGroupIds))
				{
					return group;
				}
			}

			return Items[ExpressionUnitGroupId.UnsupportedGroup];
		}

		private static bool IsSameGroupList(List<string> first, List<string> second)
		{
			return first.OrderBy(item => item).SequenceEqual(second.OrderBy(item => item));
		}

		/// <summary>
		/// Returns the unit the others are counted in (coefficient 1)
		/// </summary>
		public ExpressionUnit GetBaseUnit()
		{
			return Units.FirstOrDefault(item => item.Coeficient == 1 && item.Addition == 0) ?? Units.FirstOrDefault();
		}

		#endregion Methods 
	}
}
