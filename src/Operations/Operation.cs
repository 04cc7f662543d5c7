/*
 * Defines the base type for calculator operations and a static registry holding one instance per
 * operation. Each operation carries display names, an argument count range, a layout, a priority
 * and a trial flag, while subclasses supply the computation by overriding Perform. Callers look up
 * an operation in Items by key and call Perform with numeric argument values; the base Perform
 * only returns Settings.ErrorResult. Because Items holds single shared instances, a property
 * changed on an entry is seen by every caller that uses that key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Blackboard_Calculator_WP7.Units;
using Blackboard_Calculator_WP7.BusinessLogic;

namespace Blackboard_Calculator_WP7.Operations
{
    public class Operation
    {
        #region Members

        public string Id { get; set; }
        public string NameInExpression { get; set; }
        public string NameInGrid { get; set; }
        public string ExcelEquivalent { get; set; } // Excel function name - equivalent of the operation
        /// <summary>
        /// These are inclusive bounds on how many values Perform accepts. The aggregate operations
        /// pass 1 and int.MaxValue, and their Perform returns the error result outside this range.
        /// </summary>
        public int MinNumberOfArguments { get; set; }
        public int MaxNumberOfArguments { get; set; }
        public OperationLayouts Layout { get; set; }
        /// <summary>
        /// Set to 0 by the parameterless constructor; subclasses such as Addition raise it.
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Created empty by the parameterless constructor, so it is not null right after
        /// construction.
        /// </summary>
        public List<OperationArgument> Arguments { get; set; }
        public ExpressionUnit ResultUnit { get; set; }
        public ExpressionUnitGroup UnitGroup { get; set; }
        public DateTime LastUsageTime { get; set; }

        /// <summary>
        /// Defaults to true in the parameterless constructor; subclasses set it to false.
        /// </summary>
        public bool IsTrial { get; set; } // Operation is active in trial versioin

        #endregion

        #region Static members

        /// <summary>
        /// Built once when the Operation type is first used, creating every listed operation
        /// eagerly. Lookups use the dictionary's default case-sensitive string comparison. For the
        /// operations shown, the key matches the Id passed to the base constructor, for example
        /// Addition under "Addition". The field is public and not readonly, so any code can add,
        /// remove or replace entries.
        /// </summary>
        public static Dictionary<string, Operation> Items = new Dictionary<string, Operation>
        {
            {"Addition", new Addition()},
            {"Substraction", new Subtraction()},
            {"Reference", new Reference()},            
            {"Multiplication", new Multiplication()},
            {"Division", new Division()},
            {"ArithmeticMean", new ArithmeticMean()},
            {"GeometricMean", new GeometricMean()},
            {"HarmonicMean", new HarmonicMean()},
            {"Median", new Median()},
            {"Percentage", new Percentage()},
            {"Proportion", new Proportion()},
            {"SquareRoot", new SquareRoot()},
            {"Count", new Count()},
            {"Minimum", new Minimum()},
            {"Maximum", new Maximum()},
            {"Deviation", new Deviation()},
            {"Sin", new Sin()},
            {"Cos", new Cos()},
            {"Tan", new Tan()},
            {"SinH", new SinH()},
            {"CosH", new CosH()},
            {"TanH", new TanH()},
            {"ASin", new ASin()},
            {"ACos", new ACos()},
            {"ATan", new ATan()},
            {"ATan2", new ATan2()},
            {"Power", new Power()},
            {"RectangleArea", new RectangleArea()},
            {"SquareArea", new SquareArea()},
            {"ParallelogramArea", new ParallelogramArea()},
            {"TrapezoidArea", new TrapezoidArea()},
            {"CircleArea", new CircleArea()},
            {"EllipseArea", new EllipseArea()},
            {"TriangleArea", new TriangleArea()},
            {"HeronFormula", new HeronFormula()},
            {"RegularPolygonArea", new RegularPolygonArea()},
            {"CuboidVolume", new CuboidVolume()},
            {"CubeVolume", new CubeVolume()},
            {"PyramidVolume", new PyramidVolume()},
            {"CylinderVolume", new CylinderVolume()},
            {"RegularPrismVolume", new RegularPrismVolume()},
            {"IrregularPrismVolume", new IrregularPrismVolume()},
            {"ConeVolume", new ConeVolume()},
            {"SphereVolume", new SphereVolume()},
            {"EllipsoidVolume", new EllipsoidVolume()},
            {"SquarePerimeter", new SquarePerimeter()},
            {"RectanglePerimeter", new RectanglePerimeter()},
            {"ParallelogramPerimeter", new ParallelogramPerimeter()},
            {"TrianglePerimeter", new TrianglePerimeter()},
            {"CirclePerimeter", new CirclePerimeter()},
            {"CubeSurfaceArea", new CubeSurfaceArea()},
            {"CuboidSurfaceArea", new CuboidSurfaceArea()},
            {"RegularPrismSurfaceArea", new RegularPrismSurfaceArea()},
            {"SphereSurfaceArea", new SphereSurfaceArea()},
            {"CylinderSurfaceArea", new CylinderSurfaceArea()},
            {"ConeSurfaceArea", new ConeSurfaceArea()},
            {"PyramidSurfaceArea", new PyramidSurfaceArea()},
            {"Square", new Square()},
            {"Root", new Root()},
            {"Modulus", new Modulus()},
            {"NaturalLogarithm", new NaturalLogarithm()},
            {"DecimalLogarithm", new DecimalLogarithm()},
            {"Logarithm", new Logarithm()},
            {"Exponent", new Exponent()}
        };
        #endregion

        /// <summary>
        /// Sets the defaults every operation starts from: an empty Arguments list, Priority 0 and
        /// IsTrial true.
        /// </summary>
        public Operation()
        {
            Arguments = new List<OperationArgument>();
            Priority = 0;
            IsTrial = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the defaults are in place before the
        /// identifiers and bounds are stored. Subclass constructor bodies run after this one and
        /// can then override Priority, IsTrial or ExcelEquivalent.
        /// </summary>
        public Operation(string id, string name, string gridName, int minNumberOfArguments, int maxNumberOfArguments,
                OperationLayouts operationLayout)
            :this ()
        {
            Id = id;
            NameInExpression = name;
            NameInGrid = gridName;
            MinNumberOfArguments = minNumberOfArguments;
            MaxNumberOfArguments = maxNumberOfArguments;
            Layout = operationLayout;
        }
        
        /// <summary>
        /// Fallback for types that do not override it: ignores the arguments and always reports the
        /// error result.
        /// </summary>
        public virtual object Perform(List<double> argumentValues)
        {
        return Settings.ErrorResult;
        }

    }    
}
