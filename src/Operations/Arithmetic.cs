/*
 * Implements aggregate operations over a list of doubles: sum, arithmetic, geometric and harmonic
 * means, median and count. Each class passes its identifiers, argument bounds and layout to the
 * Operation base constructor, then overrides Perform. Every Perform first checks the list length
 * against MinNumberOfArguments and MaxNumberOfArguments and returns Settings.ErrorResult when it
 * falls outside. With a minimum of 1, an empty list never reaches the arithmetic. Results come
 * back boxed as object, so callers receive either a number or the error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Blackboard_Calculator_WP7.Units;
using Microsoft.Phone.Controls;
using Blackboard_Calculator_WP7.BusinessLogic;

namespace Blackboard_Calculator_WP7.Operations
{
    public class Addition : Operation
    {
        public Addition()
            : base("Addition", "+", "Sum", 1, int.MaxValue, OperationLayouts.BetweenArguments)
        {
            // Raises the Priority of 0 set by the base constructor to 1; the other operations here
            // keep 0.
            Priority = 1;
            ExcelEquivalent = "SUM";
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            // This is plain left-to-right summation; for example, 1, 2, 3 gives 6.
            double result = 0;
            foreach (var argumentValue in argumentValues)
            {
                result = result + argumentValue;
            }
            return result;
        }
    }

    public class ArithmeticMean : Operation
    {
        public ArithmeticMean()
            : base("ArithmeticMean", "ArithmeticMean", "Avg", 1, int.MaxValue, OperationLayouts.BeforeArguments)
        {
            ExcelEquivalent = "AVERAGE";
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            double result = 0;
            double count = 0;
            foreach (var argumentValue in argumentValues)
            {
                result = result + argumentValue;
                count++;
            }
            // count is at least 1 here because of the bound check, so the division is defined; for
            // example, 2, 4, 9 gives 15 / 3 = 5.
            return result / count;
        }
    }

    public class GeometricMean : Operation
    {
        public GeometricMean()
            : base("GeometricMean", "GeometricMean", "GeoMean", 1, int.MaxValue, OperationLayouts.BeforeArguments)
        {
            // Overrides the base default of IsTrial = true.
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            double result = 1;
            double count = 0;
            foreach (var argumentValue in argumentValues)
            {
                result = result * argumentValue;
                count++;
            }
            // count is a double, so 1 / count is a fractional exponent rather than integer
            // division to zero; for example, 2 and 8 give a product of 16, and 16^(1/2) = 4.
            return Math.Pow(result, 1 / count);
        }
    }

    public class HarmonicMean : Operation
    {
        public HarmonicMean()
            : base("HarmonicMean", "HarmonicMean", "HarMean", 1, int.MaxValue, OperationLayouts.BeforeArguments)
        {
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            double result = 0;
            double count = 0;
            foreach (var argumentValue in argumentValues)
            {
                // A zero argument would make its reciprocal infinite, so the error result is
                // returned at once, before any further values are read.
                if (argumentValue == 0) return Settings.ErrorResult;
                result = result + 1 / argumentValue;
                count++;
            }
            // A reciprocal sum of zero (for example, from 1 and -1) is also rejected. Otherwise 2
            // and 4 give 0.5 + 0.25 = 0.75, and 2 / 0.75 ≈ 2.667.
            return (result != 0) ? count / result : Settings.ErrorResult;
        }
    }

    public class Median : Operation
    {
        public Median()
            : base("Median", "Median", "Median", 1, int.MaxValue, OperationLayouts.BeforeArguments)
        {
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            // Sorts the caller's list in place, so the caller sees its values reordered after this
            // call.
            argumentValues.Sort();
            int count = argumentValues.Count;
            // An odd count takes the middle element: sorted 1, 2, 3 gives index 1, which is 2. An
            // even count averages the two middle elements: 1, 2, 3, 4 gives (3 + 2) / 2 = 2.5.
            if (count % 2 == 1) return argumentValues[count / 2];
            else return (argumentValues[count / 2] + argumentValues[count / 2 - 1]) / 2;
        }
    }

    public class Count : Operation
    {
        public Count()
            : base("Count", "Count", "Cnt", 1, int.MaxValue, OperationLayouts.BeforeArguments)
        {
            ExcelEquivalent = "COUNT";
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments) return Settings.ErrorResult;
            // Returns an int boxed as object rather than a double, and ignores the values
            // themselves.
            return argumentValues.Count;
        }
    }
}
