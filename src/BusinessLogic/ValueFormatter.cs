using System;
using System.Globalization;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Writes values as text
    /// </summary>
    public static class ValueFormatter
    {
        /// <summary>
        /// Writes a value in Settings.UICulture
        /// </summary>
        /// <param name="value">number, or text of a number; other text is given back as it is</param>
        /// <param name="toDisplay">true: rounded to Settings.RoundingPrecision for display; false: all the digits, to count on</param>
        public static string Format(object value, bool toDisplay)
        {
            double number;
            // A double is taken as is. Anything else goes through its text in Settings.UICulture,
            // so an int 5 and the string "5" both become 5.
            if (value is double)
            {
                number = (double)value;
            }
            else if (!double.TryParse(Convert.ToString(value, Settings.UICulture), NumberStyles.Any, Settings.UICulture, out number))
            {
                // Text that is not a number comes back unchanged; Convert.ToString gives an empty
                // string for null.
                return Convert.ToString(value, Settings.UICulture);
            }

            if (!toDisplay)
            {
                // "R" keeps enough digits to parse back to the same double. NaN and infinities
                // come out as the culture's symbols here, not as Settings.ErrorResult.
                return number.ToString("R", Settings.UICulture);
            }

            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                return Settings.ErrorResult;
            }

            // Halves round away from zero, e.g. 1.125 with precision 2 gives 1.13 and -1.125 gives
            // -1.13.
            return Math.Round(number, Settings.RoundingPrecision, MidpointRounding.AwayFromZero).ToString(Settings.UICulture);
        }
    }
}
