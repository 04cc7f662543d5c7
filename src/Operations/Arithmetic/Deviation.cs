/*
 * Computes a standard deviation as the square root of the average squared difference from the
 * mean. The ArithmeticMean operation supplies the mean and the Count operation supplies the
 * divisor, and if either result cannot be read back as a number the whole call returns
 * Settings.ErrorResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.IO.IsolatedStorage;
using System.Globalization;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Units;

namespace Blackboard_Calculator_WP7.Operations
    {
    public class Deviation : Operation
        {
        public Deviation()
            :
            base("Deviation", "Standart Deviation", "StDev", 1, int.MaxValue, OperationLayouts.BeforeArguments)
            {
            ExcelEquivalent = "STDEV";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            double result = 0;
            double number;
            double average;
            // Perform on another operation returns object, which may be the error result. It is
            // therefore written out as text in the UI culture and parsed back with that same
            // culture, and any value that does not parse as a double stops the calculation.
            if(!double.TryParse(Convert.ToString(new ArithmeticMean().Perform(argumentValues), Settings.UICulture), NumberStyles.Any, Settings.UICulture, out average))
                return Settings.ErrorResult;
            if (!double.TryParse(Convert.ToString(new Count().Perform(argumentValues), Settings.UICulture), NumberStyles.Any, Settings.UICulture, out number))
                return Settings.ErrorResult;

            foreach (var item in argumentValues)
                {
                result += Math.Pow(item - average, 2);
                }

            // Example: for 2,4,4,4,5,5,7,9 with a mean of 5 and a count of 8, the squared
            // differences add up to 32, and sqrt(32 / 8) gives 2.
            return Math.Sqrt(result / number);
            }
        }
    }
