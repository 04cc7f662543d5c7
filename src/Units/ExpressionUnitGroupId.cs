/*
 * Holds the string keys under which ExpressionUnitGroup's static constructor stores each group in
 * Items. Each group passes its key as Id, and structures list these same strings.
 */
namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// Keys of unit groups (key in ExpressionUnitGroup.Items)
	/// </summary>
	public static class ExpressionUnitGroupId
	{
		/// <summary>
		/// The groups for Length, Time, Weight and Current have no Structure, and BaseDimension
		/// reuses these four strings. Simplify therefore keeps them as atoms, and changing one of
		/// these values changes BaseDimension too.
		/// </summary>
		public const string Length = "Length";
		public const string Time = "Time";
		public const string Weight = "Weight";
		public const string Angle = "Angle";
		public const string Area = "Area";
		public const string Volume = "Volume";
		public const string Speed = "Speed";
		public const string Acceleration = "Acceleration";
		public const string Electricity = "Electricity";
		public const string Current = "Current";
		public const string Inductance = "Inductance";
		public const string Resistance = "Resistance";
		public const string Potencial = "Potencial";
		public const string Charge = "Charge";
		public const string Capacitance = "Capacitance";
		public const string Conductance = "Conductance";
		public const string Pressure = "Pressure";
		public const string Energy = "Energy";
		public const string Power = "Power";
		public const string Force = "Force";
		public const string Temperature = "Temperature";
		public const string Frequency = "Frequency";
		public const string Magnetism = "Magnetism";
		public const string MagneticFlux = "MagneticFlux";
		public const string MagneticFluxDensity = "MagneticFluxDensity";
		public const string Science = "Science";
		public const string Luminosity = "Luminosity";
		public const string Illuminance = "Illuminance";
		public const string RadionuclideActivity = "RadionuclideActivity";
		public const string DoseEquivalent = "DoseEquivalent";
		public const string AmountOfSubstance = "AmountOfSubstance";
		public const string CatalyticActivity = "CatalyticActivity";
		/// <summary>
		/// GetUnitGroup returns the NoUnitGroup group for a null unit, and FindByStructure returns
		/// it when all groups cancel out.
		/// </summary>
		public const string NoUnitGroup = "NoUnitGroup";
		/// <summary>
		/// UnsupportedGroup is the fallback of both lookups. Every value here must stay distinct,
		/// because a repeated key makes the Items dictionary initializer throw ArgumentException.
		/// </summary>
		public const string UnsupportedGroup = "UnsupportedGroup";
	}
}
