/*
 * Models a unit as a symbol, a multiplier (Coeficient) and an offset (Addition), and keeps one
 * instance per unit id in a static dictionary. Conversion multiplies by the source coefficient and
 * adds the source offset to reach the scale where the coefficient is 1 and the offset is 0. It
 * then removes the target offset and divides by the target coefficient. Group classes fill their
 * unit lists from the same dictionary, so a group and the registry hold the same objects. FindUnit
 * chooses, within a group, the unit whose numerator/denominator structure best matches a given
 * one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Blackboard_Calculator_WP7.BusinessLogic;
using Settings = Blackboard_Calculator_WP7.BusinessLogic.Settings;

namespace Blackboard_Calculator_WP7.Units
{
	public class ExpressionUnit
	{
		#region Constructors (1) 

		/// <summary>
		/// Runs once, before the type is first used, and creates each unit subclass one time, so
		/// every lookup of an id returns the same shared object. The collection initializer calls
		/// Add, so a repeated id would throw here and make the type unusable.
		/// </summary>
		static ExpressionUnit()
		{
			Items = new Dictionary<string, ExpressionUnit>
			{
				//Unsupported
				{ExpressionUnitId.Unsupported, new Unsupported()},
				//Length
				{ExpressionUnitId.Millimeter, new Millimeter()},
				{ExpressionUnitId.Centimeter, new Centimeter()},
				{ExpressionUnitId.Decimeter, new Decimeter()},
				{ExpressionUnitId.Meter, new Meter()},
				{ExpressionUnitId.Kilometer, new Kilometer()},
				{ExpressionUnitId.Chain, new Chain()},
				{ExpressionUnitId.Caliber, new Caliber()},
				{ExpressionUnitId.Foot, new Foot()},
				{ExpressionUnitId.Inch, new Inch()},
				{ExpressionUnitId.Mile, new Mile()},
				{ExpressionUnitId.Fathom, new Fathom()},
				{ExpressionUnitId.Hand, new Hand()},
				{ExpressionUnitId.Micron, new Micron()},
				{ExpressionUnitId.Yard, new Yard()},
				{ExpressionUnitId.Angstrom, new Angstrom()},
				{ExpressionUnitId.Link, new Link()},
				{ExpressionUnitId.Nanometer, new Nanometer()},
				{ExpressionUnitId.NauticalMile, new NauticalMile()},
				{ExpressionUnitId.PICA, new PICA()},
				{ExpressionUnitId.Rods, new Rods()},
				{ExpressionUnitId.Span, new Span()},
				//Time
				{ExpressionUnitId.Millisecond, new Millisecond()},
				{ExpressionUnitId.Second, new Second()},
				{ExpressionUnitId.Minute, new Minute()},
				{ExpressionUnitId.Hour, new Hour()},
				{ExpressionUnitId.Day, new Day()},
				{ExpressionUnitId.Week, new Week()},
				{ExpressionUnitId.Microsecond, new Microsecond()},
				//Mass
				{ExpressionUnitId.Gram, new Gram()},
				{ExpressionUnitId.Kilogram, new Kilogram()},
				{ExpressionUnitId.Tonne, new Tonne()},
				{ExpressionUnitId.Milligram, new Milligram()},
				{ExpressionUnitId.Carat, new Carat()},
				{ExpressionUnitId.Ounce, new Ounce()},
				{ExpressionUnitId.Pound, new Pound()},
				{ExpressionUnitId.Centigram, new Centigram()},
				{ExpressionUnitId.Decigram, new Decigram()},
				{ExpressionUnitId.Dekagram, new Dekagram()},
				{ExpressionUnitId.LongTon, new LongTon()},
				{ExpressionUnitId.ShortTon, new ShortTon()},
				{ExpressionUnitId.Hectogram, new Hectogram()},
				{ExpressionUnitId.Stone, new Stone()},
				//Angle
				{ExpressionUnitId.Degree, new Degree()},
				{ExpressionUnitId.Radian, new Radian()},
				{ExpressionUnitId.Gradian, new Gradian()},
				{ExpressionUnitId.AngleSecond, new AngleSecond()},
				{ExpressionUnitId.AngleMinute, new AngleMinute()},
				//Square
				{ExpressionUnitId.SquareMillimeter, new SquareMillimeter()},
				{ExpressionUnitId.SquareCentimeter, new SquareCentimeter()},
				{ExpressionUnitId.SquareMeter, new SquareMeter()},
				{ExpressionUnitId.SquareKilometer, new SquareKilometer()},
				{ExpressionUnitId.Acre, new Acres()},
				{ExpressionUnitId.Hectare, new Hectare()},
				{ExpressionUnitId.SquareInch, new SquareInch()},
				{ExpressionUnitId.SquareMile, new SquareMile()},
				{ExpressionUnitId.SquareYard, new SquareYard()},
				{ExpressionUnitId.SquareFoot, new SquareFoot()},
				//Volume
				{ExpressionUnitId.CubicCentimeter, new CubicCentimeter()},
				{ExpressionUnitId.CubicMeter, new CubicMeter()},
				{ExpressionUnitId.CubicKilometer, new CubicKilometer()},
				{ExpressionUnitId.CubicFoot, new CubicFoot()},
				{ExpressionUnitId.CubicInch, new CubicInch()},
				{ExpressionUnitId.GallonUS, new GallonUS()},
				{ExpressionUnitId.GallonUK, new GallonUK()},
				{ExpressionUnitId.Liter, new Liter()},
				{ExpressionUnitId.PintUS, new PintUS()},
				{ExpressionUnitId.PintUK, new PintUK()},
				{ExpressionUnitId.CubicYard, new CubicYard()},
				{ExpressionUnitId.FluidOunceUS, new FluidOunceUS()},
				{ExpressionUnitId.FluidOunceUK, new FluidOunceUK()},
				{ExpressionUnitId.QuartUS, new QuartUS()},
				{ExpressionUnitId.QuartUK, new QuartUK()},
				//Velocity
				{ExpressionUnitId.MeterPerSecond, new MeterPerSecond()},
				{ExpressionUnitId.KilometerPerHour, new KilometerPerHour()},
				{ExpressionUnitId.CentimeterPerSecond, new CentimeterPerSecond()},
				{ExpressionUnitId.Knot, new Knot()},
				{ExpressionUnitId.MilePerHour, new MilePerHour()},
				{ExpressionUnitId.FootPerSecond, new FootPerSecond()},
				{ExpressionUnitId.Mach, new Mach()},
				//Acceleation
				{ExpressionUnitId.MeterPerSquareSecond, new MeterPerSquareSecond()},
				{ExpressionUnitId.Galileo, new Galileo()},
				//Electricity current
				{ExpressionUnitId.Ampere, new Ampere()},
				{ExpressionUnitId.Biot, new Biot()},
				//Electric inductance
				{ExpressionUnitId.Henry, new Henry()},
				//Electric resistance
				{ExpressionUnitId.Ohm, new Ohm()},
				//Electric tension
				{ExpressionUnitId.Volt, new Volt()},
				//Electric charge
				{ExpressionUnitId.Coulomb, new Coulomb()},
				//Electric capacity
				{ExpressionUnitId.Farad, new Farad()},
				//Electric conductivity
				{ExpressionUnitId.Siemens, new Siemens()},

				//Pressure
				{ExpressionUnitId.Atmosphere, new Atmosphere()},
				{ExpressionUnitId.Bar, new Bar()},
				{ExpressionUnitId.Pascal, new Pascal()},
				{ExpressionUnitId.CentimeterOfMercury, new CentimeterOfMercury()},
				{ExpressionUnitId.MillimeterOfMercury, new MillimeterOfMercury()},
				{ExpressionUnitId.PoundPerSquareInch, new PoundPerSquareInch()},
				{ExpressionUnitId.KiloPascal, new KiloPascal()},
				//Energy
				{ExpressionUnitId.Joule, new Joule()},
				{ExpressionUnitId.BritishTermalUnit, new BritishTermalUnit()},
				{ExpressionUnitId.Calorie, new Calorie()},
				{ExpressionUnitId.ElectronVolt, new ElectronVolt()},
				{ExpressionUnitId.KilowattHour, new KilowattHour()},
				{ExpressionUnitId.FootPound, new FootPound()},
				{ExpressionUnitId.KiloCalorie, new KiloCalorie()},
				{ExpressionUnitId.KiloJoule, new KiloJoule()},
				{ExpressionUnitId.Watt, new Watt()},
				//Power
				{ExpressionUnitId.HorsePower, new HorsePower()},
				{ExpressionUnitId.BritishTermalUnitPerMinute, new BritishTermalUnitPerMinute()},
				{ExpressionUnitId.FootPoundPerMinute, new FootPoundPerMinute()},
				{ExpressionUnitId.KiloWatt, new KiloWatt()},
				//Force
				{ExpressionUnitId.Newton, new Newton()},
				//Temperature 
				{ExpressionUnitId.DegreeCelsius, new DegreeCelsius()},
				{ExpressionUnitId.DegreeFahrenheit, new DegreeFahrenheit()},
				{ExpressionUnitId.Kelvin, new Kelvin()},
				//Frequency
				{ExpressionUnitId.Hertz, new Hertz()},
				{ExpressionUnitId.MegaHertz, new MegaHertz()},
				{ExpressionUnitId.GigaHertz, new GigaHertz()},
				{ExpressionUnitId.MilliHertz, new MilliHertz()},
				//Magnetic flux
				{ExpressionUnitId.Weber, new Weber()},
				//Magnetic flux density
				{ExpressionUnitId.Tesla, new Tesla()},
				//Luminosity
				{ExpressionUnitId.Candela, new Candela()},
				//Luminous flux
				{ExpressionUnitId.Lumen, new Lumen()},
				//Illuminance
				{ExpressionUnitId.Lux, new Lux()},
				//Radionuclide
				{ExpressionUnitId.Becquerel, new Becquerel()},
				//Absorbed ionizing radiation dose
				{ExpressionUnitId.Gray, new Gray()},
				//Dose equivalent
				{ExpressionUnitId.Sievert, new Sievert()},
				//Amount of substance
				{ExpressionUnitId.Mole, new Mole()},
				//Catalytic activity
				{ExpressionUnitId.Katal, new Katal()},

			};
		}

		/// <summary>
		/// Every unit starts with Addition 0, which means pure scaling, and IsTrial true.
		/// Subclasses such as Hour, Second and Millisecond clear IsTrial afterwards.
		/// </summary>
		public ExpressionUnit()
		{
			Addition = 0;
			IsTrial = true;
		}

		/// <summary>
		/// construtor
		/// </summary>
		/// <param name="name">name of unit</param>
		public ExpressionUnit(string id, string name, decimal coef)
			: this()
		{
			Id = id;
			Name = name;
			Coeficient = coef;
		}

		#endregion Constructors 

		#region Properties (8) 

		/// <summary>
		/// Keyed by unit id. Reading an id that is not registered throws KeyNotFoundException, and
		/// both FindUnit and the group constructors index it directly.
		/// </summary>
		public static Dictionary<string, ExpressionUnit> Items;

		/// <summary>
		/// Unit key
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Equation
		/// value = value * Coeficient 
		/// In meters for example
		/// 3 Millimeters = 3*0,001
		/// </summary>
		public decimal Coeficient { get; set; }



		/// <summary>
		/// for example, temperature
		/// 0 Celsius = 273.16 Kelvin
		/// 20 Celsius = 273.16+20 Kelvin
		/// </summary>
		public decimal Addition { get; set; }

		/// <summary>
		/// Used only by FindUnit in the code here: a unit whose Structure is null is never ranked
		/// there.
		/// </summary>
		public ExpressionUnitStructure Structure { get; set; }

		public DateTime LastUsageTime { get; set; }

		public bool IsTrial { get; set; }

		#endregion Properties 

		#region Methods (2) 

		/// <summary>
		/// Returns (value × from.Coeficient + from.Addition − to.Addition) ÷ to.Coeficient. For
		/// example, 3 mm to cm gives (3 × 0.001 + 0) ÷ 0.01 = 0.3. The input comes back unchanged
		/// when either unit is null or the two units fall in different groups.
		/// </summary>
		public static object Convert(ExpressionUnit unitFrom, ExpressionUnit unitTo, object value)
		{
			if (unitFrom != null && unitTo != null && ExpressionUnitGroup.GetUnitGroup(unitFrom) == ExpressionUnitGroup.GetUnitGroup(unitTo))
			{
				decimal decValue;
				// The value goes through text and is parsed with the UI culture, so any number
				// written in that culture's format is accepted. Decimal is tried first, and this
				// path returns a raw decimal.
				if (decimal.TryParse(System.Convert.ToString(value), NumberStyles.Any, Settings.UICulture, out decValue))
				{
					// Decimal arithmetic throws on results beyond about 7.9e28 or on a zero target
					// coefficient. The empty catch then falls through to the double attempt.
					try
					{
						return (decValue*unitFrom.Coeficient + (unitFrom.Addition - unitTo.Addition))/
							   unitTo.Coeficient;
					}
					catch
					{
					}
				}
				// Also reached when decimal parsing fails, as for "1e40", which NumberStyles.Any
				// reads as an exponent that is too large for decimal but fits in a double.
				double doubleValue;
				if (double.TryParse(System.Convert.ToString(value), NumberStyles.Any, Settings.UICulture, out doubleValue))
				{
					// Unlike the decimal path, the result here passes through
					// ValueFormatter.Format before it is returned.
					return BusinessLogic.ValueFormatter.Format(
						(doubleValue*System.Convert.ToDouble( unitFrom.Coeficient) +
						 (System.Convert.ToDouble(unitFrom.Addition) - System.Convert.ToDouble(unitTo.Addition))) /
							System.Convert.ToDouble( unitTo.Coeficient), false);
				}
				// The text parsed as neither decimal nor double, for example non-numeric text, so
				// it is returned as given.
				return value;
			}
			return value;
		}

		/// <summary>
		/// Ranks the group's units by how many ids their Structure shares with structure, most
		/// first, and breaks ties by the smaller Coeficient. For example, two units that each share
		/// 2 ids with coefficients 1 and 0.001 yield the 0.001 unit. A unit sharing no ids is never
		/// picked by this ranking.
		/// </summary>
		public static ExpressionUnit FindUnit(ExpressionUnitGroup group, ExpressionUnitStructure structure)
		{
			// The group is fetched again from ExpressionUnitGroup.Items by its Id, so that lookup
			// throws if the id is not registered there.
			IOrderedEnumerable<ExpressionUnit> matchingUnits = from item in ExpressionUnitGroup.Items[@group.Id].Units
														   where item.Structure != null && ExpressionUnitStructure.FindIntersectionCount(item.Structure, structure) > 0
														   orderby ExpressionUnitStructure.FindIntersectionCount(item.Structure, structure) descending, item.Coeficient
														   select item;
			if (matchingUnits.Count() > 0)
			{
				return matchingUnits.First();
			}

			// With no overlap, the first numerator id is looked up as a unit id, and Items throws
			// if it is not registered. That unit is returned only when its group matches group.
			if (!structure.IsEmpty() && structure.NumeratorUnitIds.Count() > 0 && ExpressionUnitGroup.GetUnitGroup(Items[structure.NumeratorUnitIds.First()]) == group)
			{
				return Items[structure.NumeratorUnitIds.First()];
			}
			// Last fallback: whatever unit GetBaseUnit returns for the group.
			return group.GetBaseUnit();
		}

		#endregion Methods 
	}
}
