/*
 * Converts measurements from a base unit into display units and builds unit labels. Each Convert
 * overload takes a value in the base unit (metres per second, metres, square metres, degrees
 * Celsius or bar, going by the unchanged default branches and the Invert comments) and scales it
 * to dest. It then formats the number with the requested decimals, appends the symbol from GetUoM
 * into label, and returns the scaled number. The Invert overloads undo the speed, length, area and
 * pressure scalings by dividing by the same factors; there is no Invert for temperature. The
 * decimal separator follows the culture chosen per unit: nl-NL for metric units and Roe, en-US for
 * imperial ones.
 */
using System;
using System.Management;
using System.Globalization;

namespace Mivatix.Common
{
    /// <summary>
    /// Sealed and holding only static members, it keeps no state, so each call stands on its own.
    /// </summary>
    public sealed class UnitConverter
    {

        /// <summary>
        /// Example: value 10 (m/s), KilometerPerHour, digits 1 gives val = 36, formatted with nl-NL
        /// as "36,0", so label is "36,0 km/h" and 36 is returned. digits becomes part of the format
        /// string, so digits 0 gives F0 and a rounded whole number in the label, while the returned
        /// float stays unrounded.
        /// </summary>
        public static float Convert(float value, SpeedUnit dest, out string label, byte digits)
        {
            float val;
            CultureInfo culture;

            // MeterPerSecond has no case and is returned unchanged.
            switch (dest)
            {
                case SpeedUnit.MeterPerHour:
                {
                    culture = new CultureInfo("nl-NL");
                    // An hour has 3600 seconds, so 1 m/s is 3600 m/h.
                    val = value * 3600.0f;
                    break;
                }

                case SpeedUnit.KilometerPerHour:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 3.6f;
                    break;
                }

                case SpeedUnit.MilePerHour:
                {
                    culture = new CultureInfo("en-US");
                    // The imperial factors are doubles, so value is widened, multiplied in double
                    // precision and then narrowed back to float.
                    val = (float)(value * 2.23693629);
                    break;
                }

                case SpeedUnit.InchPerHour:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 141732.283);
                    break;
                }

                case SpeedUnit.InchPerSecond:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 39.3700787);
                    break;
                }

                case SpeedUnit.FeetPerHour:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 11811.0236);
                    break;
                }

                default:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value;
                    break;
                }
            }

            // The symbol comes from GetUoM. An out-of-range dest therefore returns the value
            // unchanged with the symbol "m/s?".
            label = string.Format("{0} {1}", val.ToString("F" + digits, culture), UnitConverter.GetUoM(dest));
            return val;
        }
        /// <summary>
        /// Input is metres. Example: 1609.344 m to Mile with digits 2 gives about 1.0, labelled
        /// "1.00 mi" with en-US formatting.
        /// </summary>
        public static float Convert(float value, LengthUnit dest, out string label, byte digits)
        {
            float val;
            CultureInfo culture;

            switch (dest)
            {
                case LengthUnit.Centimeter:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 100.0f;
                    break;
                }

                case LengthUnit.Kilometer:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 0.001f;
                    break;
                }

                case LengthUnit.Mile:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 0.000621371192);
                    break;
                }

                case LengthUnit.Inch:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 39.3700787);
                    break;
                }

                case LengthUnit.Foot:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 3.2808399);
                    break;
                }

                case LengthUnit.Yard:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 1.0936133);
                    break;
                }

                case LengthUnit.Mils:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 39370.0787);
                    break;
                }

                default:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value;
                    break;
                }
            }

            // The number is already formatted when it reaches string.Format, so the culture passed
            // there does not change it and the result matches the other overloads.
            label = string.Format(culture, "{0} {1}", new object[] { val.ToString("F" + digits, culture), UnitConverter.GetUoM(dest) });
            return val;
        }
        /// <summary>
        /// Input is square metres. Example: 25000 m² to Hectare with digits 1 gives 25000 × 0.0001
        /// = 2.5, labelled "2,5 ha" with nl-NL.
        /// </summary>
        public static float Convert(float value, AreaUnit dest, out string label, byte digits)
        {
            float val;
            CultureInfo culture;

            switch (dest)
            {
                case AreaUnit.Are:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 0.01f;
                    break;
                }

                case AreaUnit.Hectare:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 0.0001f;
                    break;
                }

                case AreaUnit.Acre:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 0.000247105381);
                    break;
                }

                case AreaUnit.Roe:
                {
                    culture = new CultureInfo("nl-NL");
                    val = (float)(value * 0.07047216);
                    break;
                }

                default:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value;
                    break;
                }
            }

            label = string.Format("{0} {1}", val.ToString("F" + digits, culture), UnitConverter.GetUoM(dest));
            return val;
        }
        /// <summary>
        /// Input is Celsius. Example: 20 to Fahrenheit gives 20 × 1.8 + 32 = 68, labelled "68.0 °F"
        /// with digits 1. Kelvin adds 273.15, so 0 becomes 273.15.
        /// </summary>
        public static float Convert(float value, TemperatureUnit dest, out string label, byte digits)
        {
            float val;
            CultureInfo culture;

            switch (dest)
            {
                case TemperatureUnit.Fahrenheit:
                {
                    culture = new CultureInfo("en-US");
                    val = value * 1.8f + 32.0f;
                    break;
                }

                case TemperatureUnit.Kelvin:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value + 273.15f;
                    break;
                }

                default:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value;
                    break;
                }
            }

            label = string.Format("{0} {1}", val.ToString("F" + digits, culture), UnitConverter.GetUoM(dest));
            return val;
        }
        /// <summary>
        /// Input is bar: Pascal multiplies by 100000, so 1.5 bar becomes 150000 Pa.
        /// </summary>
        public static float Convert(float value, PressureUnit dest, out string label, byte digits)
        {
            float val;
            CultureInfo culture;

            switch (dest)
            {
                case PressureUnit.Psi:
                {
                    culture = new CultureInfo("en-US");
                    val = (float)(value * 14.5037738);
                    break;
                }

                case PressureUnit.Pascal:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value * 100000.0f;
                    break;
                }

                default:
                {
                    culture = new CultureInfo("nl-NL");
                    val = value;
                    break;
                }
            }

            label = string.Format("{0} {1}", val.ToString("F" + digits, culture), UnitConverter.GetUoM(dest));
            return val;
        }


        //Inverting
        public static float Invert(float value, SpeedUnit source)
        {
            switch (source)
            {
                case SpeedUnit.MeterPerHour:
                {
                    return value / 3600.0f;
                }

                case SpeedUnit.KilometerPerHour:
                {
                    return value / 3.6f;
                }

                case SpeedUnit.MilePerHour:
                {
                    return (float)(value / 2.23693629);
                }

                case SpeedUnit.InchPerHour:
                {
                    return (float)(value / 141732.283);
                }

                case SpeedUnit.InchPerSecond:
                {
                    return (float)(value / 39.3700787);
                }

                case SpeedUnit.FeetPerHour:
                {
                    return (float)(value / 11811.0236);
                }
            }

            // No conversion necessary: source = Meters per second (default)
            return value;
        }
        /// <summary>
        /// The case order differs from Convert, but the factors match pair by pair. Dividing by
        /// 0.001 multiplies by 1000, so 2 km becomes 2000 m.
        /// </summary>
        public static float Invert(float value, LengthUnit source)
        {
            switch (source)
            {
                case LengthUnit.Centimeter:
                {
                    return value / 100.0f;
                }

                case LengthUnit.Kilometer:
                {
                    return value / 0.001f;
                }

                case LengthUnit.Mile:
                {
                    return (float)(value / 0.000621371192);
                }

                case LengthUnit.Mils:
                {
                    return (float)(value / 39370.0787);
                }

                case LengthUnit.Inch:
                {
                    return (float)(value / 39.3700787);
                }

                case LengthUnit.Foot:
                {
                    return (float)(value / 3.2808399);
                }

                case LengthUnit.Yard:
                {
                    return (float)(value / 1.0936133);
                }
            }

            // No conversion necessary: source = Meters (default)
            return value;
        }
        /// <summary>
        /// Example: 2.5 ha / 0.0001 gives 25000 m².
        /// </summary>
        public static float Invert(float value, AreaUnit source)
        {
            switch (source)
            {
                case AreaUnit.Are:
                {
                    return value / 0.01f;
                }

                case AreaUnit.Hectare:
                {
                    return value / 0.0001f;
                }

                case AreaUnit.Acre:
                {
                    return (float)(value / 0.000247105381);
                }

                case AreaUnit.Roe:
                {
                    return (float)(value / 0.07047216);
                }
            }

            // No conversion necessary: source = Square meters (default)
            return value;
        }
        /// <summary>
        /// Example: 14.5037738 psi / 14.5037738 gives 1 bar.
        /// </summary>
        public static float Invert(float value, PressureUnit source)
        {
            switch (source)
            {
                case PressureUnit.Psi:
                    return (float)(value / 14.5037738);

                case PressureUnit.Pascal:
                    return value / 100000.0f;
            }

            // No conversion necessary: source = Bar (default)
            return value;
        }


        /// <summary>
        /// Each GetUoM overload returns the symbol for the members it handles. Any other value gets
        /// the base symbol with a question mark appended, so an unmatched unit still produces a
        /// label instead of failing.
        /// </summary>
        public static string GetUoM(AreaUnit unit)
        {
            switch (unit)
            {
                case AreaUnit.SquareMeter:
                    return "m²";

                case AreaUnit.Hectare:
                    return "ha";

                case AreaUnit.Are:
                    return "are";

                case AreaUnit.Acre:
                    return "ac";

                case AreaUnit.Roe:
                    return "roe";
            }

            return "m²?";
        }
        public static string GetUoM(LengthUnit unit)
        {
            switch (unit)
            {
                case LengthUnit.Meter:
                    return "m";

                case LengthUnit.Centimeter:
                    return "cm";

                case LengthUnit.Kilometer:
                    return "km";

                case LengthUnit.Foot:
                    return "ft";

                case LengthUnit.Inch:
                    return "in";

                case LengthUnit.Mile:
                    return "mi";

                case LengthUnit.Yard:
                    return "yd";

                case LengthUnit.Mils:
                    return "mils";
            }

            return "m?";
        }
        public static string GetUoM(SpeedUnit unit)
        {
            switch (unit)
            {
                case SpeedUnit.MeterPerSecond:
                    return "m/s";

                case SpeedUnit.MeterPerHour:
                    return "m/h";

                case SpeedUnit.KilometerPerHour:
                    return "km/h";

                case SpeedUnit.MilePerHour:
                    return "mph";

                case SpeedUnit.FeetPerHour:
                    return "ft/hr";

                case SpeedUnit.InchPerHour:
                    return "in/hr";

                case SpeedUnit.InchPerSecond:
                    return "in/s";
            }

            return "m/s?";
        }
        public static string GetUoM(PressureUnit unit)
        {
            switch (unit)
            {
                case PressureUnit.Bar:
                    return "Bar";

                case PressureUnit.Psi:
                    return "Psi";

                case PressureUnit.Pascal:
                    return "Pa";
            }

            return "Bar?";
        }
        public static string GetUoM(TemperatureUnit unit)
        {
            switch (unit)
            {
                case TemperatureUnit.Celcius:
                    return "°C";

                case TemperatureUnit.Fahrenheit:
                    return "°F";

                case TemperatureUnit.Kelvin:
                    return "K";
            }

            return "°C?";
        }
    }
}
