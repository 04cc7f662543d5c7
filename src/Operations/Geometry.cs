/*
 * Packages geometry formulas as Operation subclasses. Each constructor passes its class name for
 * all three name parameters, an equal minimum and maximum argument count, and the BeforeArguments
 * layout. It then adds one OperationArgument per input with that input's unit group, and sets the
 * unit group of the result. Perform receives the values as doubles in the order the constructor
 * added the arguments, returns Settings.ErrorResult for any other count, and otherwise returns the
 * formula's value. Most classes set IsTrial to false; CuboidVolume, CubeVolume, SquarePerimeter,
 * RectanglePerimeter and CubeSurfaceArea leave the base value.
 */
using System;
using Blackboard_Calculator_WP7;
using Blackboard_Calculator_WP7.BusinessLogic;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Operations
{
    public class RegularPolygonArea : Operation
    {
        public RegularPolygonArea()
            : base("RegularPolygonArea", "RegularPolygonArea", "RegularPolygonArea", 2, 2, OperationLayouts.BeforeArguments)
        {
            // The side count is a plain number, so it uses NoUnitGroup rather than a length group.
            this.Arguments.Add(new OperationArgument("NumberOfSides", "# sides", Units.ExpressionUnitGroup.Items["NoUnitGroup"]));
            // The circumradius is the distance from the center to a vertex, which the sine formula
            // in Perform expects.
            this.Arguments.Add(new OperationArgument("Circumradius", "circumradius", Units.ExpressionUnitGroup.Items["Length"]));

            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            // Minimum and maximum are both 2, so exactly two values pass. Any other count returns
            // the error result before the list is indexed.
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Sums n isosceles triangles with legs r and apex angle 2π/n: n·r²·sin(2π/n)/2. For
            // n=4, r=1: 4·sin(π/2)·1/2 = 2, and for n=6, r=1 the result is about 2.598. With n=0,
            // 2π/0 is infinite and Math.Sin of infinity is NaN.
            return argumentValues[0] * Math.Sin(2 * Math.PI / argumentValues[0]) * Math.Pow(argumentValues[1], 2) / 2;
        }
    }

    public class CuboidVolume : Operation
    {
        public CuboidVolume()
            : base("CuboidVolume", "CuboidVolume", "CuboidVolume", 3, 3, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Width", "width", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Length", "length", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Multiplies the three lengths; 2, 3 and 4 give 24.
            return argumentValues[0] * argumentValues[1] * argumentValues[2];
        }
    }

    public class CubeVolume : Operation
    {
        public CubeVolume()
            : base("CubeVolume", "CubeVolume", "CubeVolume", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Side", "side", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Cubes the side; 3 gives 27.
            return Math.Pow(argumentValues[0], 3);
        }
    }

    public class PyramidVolume : Operation
    {
        public PyramidVolume()
            : base("PyramidVolume", "PyramidVolume", "PyramidVolume", 2, 2, OperationLayouts.BeforeArguments)
        {
            // The base area input is already in the Area group, and multiplying it by a length
            // gives the Volume result group.
            this.Arguments.Add(new OperationArgument("BaseArea", "base area", Units.ExpressionUnitGroup.Items["Area"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // One third of base times height; base 9 and height 4 give 12.
            return argumentValues[0] * argumentValues[1] / 3;
        }
    }

    public class CylinderVolume : Operation
    {
        public CylinderVolume()
            : base("CylinderVolume", "CylinderVolume", "CylinderVolume", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Computes πr²h; r=1 and h=2 give 2π, about 6.283.
            return Math.PI * Math.Pow(argumentValues[0], 2) * argumentValues[1];
        }
    }

    public class RegularPrismVolume : Operation
    {
        public RegularPrismVolume()
            : base("RegularPrismVolume", "RegularPrismVolume", "RegularPrismVolume", 3, 3, OperationLayouts.BeforeArguments)
        {
            // The side count becomes a divisor inside the sine, so 0 yields NaN. The value is not
            // rounded, so 4.5 still computes.
            this.Arguments.Add(new OperationArgument("NumberOfSides", "# sides", Units.ExpressionUnitGroup.Items["NoUnitGroup"]));
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Takes the regular polygon area n/2·r²·sin(2π/n) from RegularPolygonArea and
            // multiplies it by the height. Index 2 is the height and index 1 the radius, matching
            // the order the arguments were added. For n=4, r=1, h=3: 2·3·1·1 = 6.
            return argumentValues[0] / 2 * argumentValues[2] * Math.Pow(argumentValues[1], 2) * Math.Sin(2 * Math.PI / argumentValues[0]);
        }
    }

    public class IrregularPrismVolume : Operation
    {
        public IrregularPrismVolume()
            : base("IrregularPrismVolume", "IrregularPrismVolume", "IrregularPrismVolume", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("BaseArea", "base area", Units.ExpressionUnitGroup.Items["Area"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Base area times height with no assumption about the base shape; 5 and 2 give 10.
            return argumentValues[0] * argumentValues[1];
        }
    }

    public class ConeVolume : Operation
    {
        public ConeVolume()
            : base("ConeVolume", "ConeVolume", "ConeVolume", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // One third of the cylinder with the same radius and height; r=3 and h=1 give 3π,
            // about 9.425.
            return Math.PI * Math.Pow(argumentValues[0], 2) * argumentValues[1] / 3; ;
        }
    }

    public class SphereVolume : Operation
    {
        public SphereVolume()
            : base("SphereVolume", "SphereVolume", "SphereVolume", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Evaluates 4/3·πr³ left to right as (π·r³·4)/3; r=3 gives 36π, about 113.1.
            return Math.PI * Math.Pow(argumentValues[0], 3) * 4 / 3;
        }
    }

    public class EllipsoidVolume : Operation
    {
        public EllipsoidVolume()
            : base("EllipsoidVolume", "EllipsoidVolume", "EllipsoidVolume", 3, 3, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Axis1", "axis 1", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Axis2", "axis 2", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Axis3", "axis 3", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Volume"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Multiplies the three values by 4π/3, so three values of 1 match the sphere volume
            // for radius 1, about 4.189.
            return argumentValues[0] * argumentValues[1] * argumentValues[2] * Math.PI * 4 / 3;
        }
    }

    public class SquarePerimeter : Operation
    {
        public SquarePerimeter()
            : base("SquarePerimeter", "SquarePerimeter", "SquarePerimeter", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Side", "side", Units.ExpressionUnitGroup.Items["Length"]));
            // The result stays in the Length group, the same as the input.
            UnitGroup = Units.ExpressionUnitGroup.Items["Length"];
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Four equal sides; 2.5 gives 10.
            return 4 * argumentValues[0];
        }
    }

    public class RectanglePerimeter : Operation
    {
        public RectanglePerimeter()
            : base("RectanglePerimeter", "RectanglePerimeter", "RectanglePerimeter", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Width", "width", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Length", "length", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Length"];
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Computes 2w + 2l; 3 and 5 give 16.
            return 2 * argumentValues[0] + 2 * argumentValues[1];
        }
    }

    public class ParallelogramPerimeter : Operation
    {
        public ParallelogramPerimeter()
            : base("ParallelogramPerimeter", "ParallelogramPerimeter", "ParallelogramPerimeter", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Width", "width", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Length", "length", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Length"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Uses the rectangle formula because the perimeter depends only on the two side
            // lengths, not the angle; 3 and 5 give 16 here too.
            return 2 * argumentValues[0] + 2 * argumentValues[1];
        }
    }

    public class TrianglePerimeter : Operation
    {
        public TrianglePerimeter()
            : base("TrianglePerimeter", "TrianglePerimeter", "TrianglePerimeter", 3, 3, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Side1", "side 1", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Side2", "side 2", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Side3", "side 3", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Length"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Adds the three sides with no triangle-inequality check, so 1, 1 and 5 return 7.
            return (argumentValues[0] + argumentValues[1] + argumentValues[2]);

        }
    }

    public class CirclePerimeter : Operation
    {
        public CirclePerimeter()
            : base("CirclePerimeter", "CirclePerimeter", "CirclePerimeter", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Length"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Computes 2πr; r=1 gives about 6.283.
            return 2 * Math.PI * argumentValues[0];
        }
    }

    public class CubeSurfaceArea : Operation
    {
        public CubeSurfaceArea()
            : base("CubeSurfaceArea", "CubeSurfaceArea", "CubeSurfaceArea", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Side", "side", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Six square faces; s=2 gives 6·4 = 24.
            return 6 * Math.Pow(argumentValues[0], 2);
        }
    }

    public class CuboidSurfaceArea : Operation
    {
        public CuboidSurfaceArea()
            : base("CuboidSurfaceArea", "CuboidSurfaceArea", "CuboidSurfaceArea", 3, 3, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Width", "width", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Length", "length", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Two faces of each pair, 2(wl + wh + lh); 2, 3 and 4 give 2(6 + 8 + 12) = 52.
            return 2 * (argumentValues[0] * argumentValues[1] + argumentValues[0] * argumentValues[2] + argumentValues[1] * argumentValues[2]);
        }
    }

    public class RegularPrismSurfaceArea : Operation
    {
        public RegularPrismSurfaceArea()
            : base("RegularPrismSurfaceArea", "RegularPrismSurfaceArea", "RegularPrismSurfaceArea", 3, 3, OperationLayouts.BeforeArguments)
        {
            // As in the other regular-polygon formulas, the side count divides π inside both
            // sines, so 0 gives NaN.
            this.Arguments.Add(new OperationArgument("NumberOfSides", "# sides", Units.ExpressionUnitGroup.Items["NoUnitGroup"]));
            this.Arguments.Add(new OperationArgument("Circumradius", "circumradius", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // The first term, n·r²·sin(2π/n), is the two polygon bases (twice the
            // RegularPolygonArea value). The second term is n side faces, each with base
            // 2r·sin(π/n) and the given height. For n=4, r=1, h=1: the bases give 4, each side is
            // √2 ≈ 1.414, the sides give about 5.657, and the total is about 9.657.
            return argumentValues[0] * Math.Pow(argumentValues[1], 2) * Math.Sin(2 * Math.PI / argumentValues[0]) + argumentValues[0] * 2 * argumentValues[1] * Math.Sin(Math.PI / argumentValues[0]) * argumentValues[2];
        }
    }

    public class SphereSurfaceArea : Operation
    {
        public SphereSurfaceArea()
            : base("SphereSurfaceArea", "SphereSurfaceArea", "SphereSurfaceArea", 1, 1, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Computes 4πr²; r=1 gives about 12.566.
            return 4 * Math.PI * Math.Pow(argumentValues[0], 2);
        }
    }

    public class CylinderSurfaceArea : Operation
    {
        public CylinderSurfaceArea()
            : base("CylinderSurfaceArea", "CylinderSurfaceArea", "CylinderSurfaceArea", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            this.Arguments.Add(new OperationArgument("Height", "height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Two end disks, 2πr², plus the curved side, 2πrh; r=1 and h=1 give 4π, about 12.566.
            return 2 * Math.PI * Math.Pow(argumentValues[0], 2) + 2 * Math.PI * argumentValues[0] * argumentValues[1];
        }
    }

    public class ConeSurfaceArea : Operation
    {
        public ConeSurfaceArea()
            : base("ConeSurfaceArea", "ConeSurfaceArea", "ConeSurfaceArea", 2, 2, OperationLayouts.BeforeArguments)
        {
            this.Arguments.Add(new OperationArgument("Radius", "radius", Units.ExpressionUnitGroup.Items["Length"]));
            // The second input is the slant height, not the vertical height, because the lateral
            // term πrl needs it.
            this.Arguments.Add(new OperationArgument("SlantHeight", "slant height", Units.ExpressionUnitGroup.Items["Length"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Lateral area πrl plus base πr²; r=3 and l=5 give 15π + 9π = 24π, about 75.4.
            return Math.PI * argumentValues[0] * argumentValues[1] + Math.PI * Math.Pow(argumentValues[0], 2);
        }
    }

    public class PyramidSurfaceArea : Operation
    {
        public PyramidSurfaceArea()
            : base("PyramidSurfaceArea", "PyramidSurfaceArea", "PyramidSurfaceArea", 2, 2, OperationLayouts.BeforeArguments)
        {
            // Both inputs are already areas, so the operation only adds them and its result stays
            // in the Area group.
            this.Arguments.Add(new OperationArgument("LateralSurfaceArea", "lateral surface area", Units.ExpressionUnitGroup.Items["Area"]));
            this.Arguments.Add(new OperationArgument("BaseArea", "base area", Units.ExpressionUnitGroup.Items["Area"]));
            UnitGroup = Units.ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
        }

        public override object Perform(List<double> argumentValues)
        {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // Lateral area plus base area; 40 and 16 give 56.
            return argumentValues[0] + argumentValues[1];
        }
    }
}
