/*
 * Builds a static registry of operation groups keyed by id and fills it in the static constructor
 * with eight group subclasses, each listing operations taken from Operation.Items. Groups form a
 * tree through ParentGroupId: Geometry holds no operations itself, and Perimeter, Area, Volume and
 * SurfaceArea point to it. AllOperations merges a group's own list with those of its direct
 * subgroups, and GetGroup does the reverse lookup from an operation to a group. Every key used in
 * the subclasses must exist in Operation.Items when this type is first touched, or the dictionary
 * lookup throws and the type cannot initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Blackboard_Calculator_WP7.TextResources;
using Blackboard_Calculator_WP7.Units;

namespace Blackboard_Calculator_WP7.Operations
{
    /// <summary>
    /// Represents group of related operations
    /// </summary>
    public class OperationGroup
    {
        /// <summary>
        /// Each key is the same string as the group's Id, and AllOperations matches subgroups
        /// through that Id.
        /// </summary>
        public static Dictionary<String, OperationGroup> Items;

        /// <summary>
        /// Unique key
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name shown in keyboard and expression
        /// </summary>
        public string NameInExpression { get; set; }

        /// <summary>
        /// Operations in group
        /// </summary>
        public List<Operation> Operations { get; set; }

        /// <summary>
        /// Id of parent operation group
        /// </summary>
        public String ParentGroupId { get; set; }

        /// <summary>
        /// When was this operation last used
        /// </summary>
        public DateTime LastUsageTime { get; set; }

        /// <summary>
        /// Returns all operations from all subordinary groups
        /// </summary>
        public List<Operation> AllOperations
        {
            get
            {
                // Starts from a copy, so changes to the returned list do not alter Operations. For
                // Geometry the result is 0 + 5 + 9 + 9 + 7 = 30 operations from Perimeter, Area,
                // Volume and SurfaceArea.
                List<Operation> resultList = new List<Operation>(this.Operations);

                // Only direct children are found, not grandchildren, in whatever order Items
                // enumerates them. For a group whose Id is null, such as the empty group from
                // GetGroup, the filter matches the top-level groups, whose ParentGroupId is null.
                var subGroups = Items.Values.Where(item => { return item.ParentGroupId == Id; });

                foreach (OperationGroup group in subGroups)
                {
                    resultList.AddRange(group.Operations);
                }

                return resultList;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationGroup()
        {
            // Set defaults
            this.Operations = new List<Operation>();
        }
        
        /// <summary>
        /// Chaining to the default constructor guarantees a non-null Operations list, which the
        /// subclasses then replace.
        /// </summary>
        public OperationGroup(string id, string nameInExpression, string parentGroupId) : this()
        {
            Id = id;
            NameInExpression = nameInExpression;
            ParentGroupId = parentGroupId;
        }

        /// <summary>
        /// Returns the group containing given operation
        /// </summary>
        public static OperationGroup GetGroup(Operation operation)
        {
            // If an operation appears in several groups, the first one in Items' enumeration wins.
            var foundGroups = Items.Values.Where(item => { return item.Operations.Contains(operation); });

            if (foundGroups.Count() > 0)
            {
                return foundGroups.First();
            }

            // A miss returns an empty group with null Id rather than null, so callers can read
            // Operations without a null check.
            return new OperationGroup();
        }

        static OperationGroup()
        {
            // The dictionary is filled locally and assigned to Items only when all eight groups
            // have been built.
            Dictionary<string, OperationGroup> newItems = new Dictionary<string, OperationGroup>();

            newItems.Add("Algebra", new Algebra());
            newItems.Add("Geometry", new Geometry());
            newItems.Add("Perimeter", new Perimeter());
            newItems.Add("Area", new Area());
            newItems.Add("Volume", new Volume());
            newItems.Add("Trigonometry", new Trigonometry());
            newItems.Add("SurfaceArea", new SurfaceArea());
            newItems.Add("Statistics", new Statistics());

            Items = newItems;
        }
        
    }
    
    public class Algebra : OperationGroup
    {
        public Algebra() : base("Algebra", AppResources.Algebra, null)
        {
            // Replaces the list created by the base constructor; the Add order here is the list
            // order.
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["Addition"]);
            Operations.Add(Operation.Items["Substraction"]);
            Operations.Add(Operation.Items["Multiplication"]);
            Operations.Add(Operation.Items["Division"]);
            Operations.Add(Operation.Items["Percentage"]);
            Operations.Add(Operation.Items["Proportion"]);
            Operations.Add(Operation.Items["Root"]);
            Operations.Add(Operation.Items["SquareRoot"]);
            Operations.Add(Operation.Items["Power"]);
            Operations.Add(Operation.Items["Square"]);
            Operations.Add(Operation.Items["Modulus"]);
            Operations.Add(Operation.Items["NaturalLogarithm"]);
            Operations.Add(Operation.Items["DecimalLogarithm"]);
            Operations.Add(Operation.Items["Logarithm"]);
            Operations.Add(Operation.Items["Exponent"]);
        }
    }

    public class Geometry : OperationGroup
    {
        /// <summary>
        /// Stays empty on purpose: Geometry's operations come from the groups whose ParentGroupId
        /// is "Geometry".
        /// </summary>
        public Geometry() : base("Geometry", AppResources.Geometry, null)
        {
            Operations = new List<Operation>();
        }
    }

    public class Perimeter : OperationGroup
    {
        /// <summary>
        /// The parent id "Geometry" must equal Geometry's Id for AllOperations to include this
        /// group. Area, Volume and SurfaceArea use the same link.
        /// </summary>
        public Perimeter() : base("Perimeter", AppResources.Perimeter, "Geometry")
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["SquarePerimeter"]);
            Operations.Add(Operation.Items["RectanglePerimeter"]);
            Operations.Add(Operation.Items["ParallelogramPerimeter"]);
            Operations.Add(Operation.Items["TrianglePerimeter"]);
            Operations.Add(Operation.Items["CirclePerimeter"]);
        }
    }

    public class Area : OperationGroup
    {
        public Area() : base("Area", AppResources.Area, "Geometry")
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["RectangleArea"]);
            Operations.Add(Operation.Items["SquareArea"]);
            Operations.Add(Operation.Items["ParallelogramArea"]);
            Operations.Add(Operation.Items["TrapezoidArea"]);
            Operations.Add(Operation.Items["CircleArea"]);
            Operations.Add(Operation.Items["EllipseArea"]);
            Operations.Add(Operation.Items["TriangleArea"]);
            Operations.Add(Operation.Items["HeronFormula"]);
            Operations.Add(Operation.Items["RegularPolygonArea"]);
        }
    }

    public class Volume : OperationGroup
    {
        public Volume() : base("Volume", AppResources.Volume, "Geometry")
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["CuboidVolume"]);
            Operations.Add(Operation.Items["CubeVolume"]);
            Operations.Add(Operation.Items["PyramidVolume"]);
            Operations.Add(Operation.Items["CylinderVolume"]);
            Operations.Add(Operation.Items["RegularPrismVolume"]);
            Operations.Add(Operation.Items["IrregularPrismVolume"]);
            Operations.Add(Operation.Items["ConeVolume"]);
            Operations.Add(Operation.Items["SphereVolume"]);
            Operations.Add(Operation.Items["EllipsoidVolume"]);
        }
    }

    public class SurfaceArea : OperationGroup
    {
        public SurfaceArea() : base("SurfaceArea", AppResources.SurfaceArea, "Geometry")
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["CubeSurfaceArea"]);
            Operations.Add(Operation.Items["CuboidSurfaceArea"]);
            Operations.Add(Operation.Items["RegularPrismSurfaceArea"]);
            Operations.Add(Operation.Items["SphereSurfaceArea"]);
            Operations.Add(Operation.Items["CylinderSurfaceArea"]);
            Operations.Add(Operation.Items["ConeSurfaceArea"]);
            Operations.Add(Operation.Items["PyramidSurfaceArea"]);
        }
    }

    public class Trigonometry : OperationGroup
    {
        /// <summary>
        /// Trigonometry is a top-level group (null parent) holding ten operations of its own.
        /// </summary>
        public Trigonometry() : base("Trigonometry", AppResources.Trigonometry, null)
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["Sin"]);
            Operations.Add(Operation.Items["Cos"]);
            Operations.Add(Operation.Items["Tan"]);
            Operations.Add(Operation.Items["SinH"]);
            Operations.Add(Operation.Items["CosH"]);
            Operations.Add(Operation.Items["TanH"]);
            Operations.Add(Operation.Items["ASin"]);
            Operations.Add(Operation.Items["ACos"]);
            Operations.Add(Operation.Items["ATan"]);
            Operations.Add(Operation.Items["ATan2"]);
        }
    }

    public class Statistics : OperationGroup
    {
        /// <summary>
        /// Statistics is top-level as well; its eight operations come from Operation.Items in the
        /// order added.
        /// </summary>
        public Statistics()
            : base("Statistics", AppResources.Statistics, null)
        {
            Operations = new List<Operation>();
            Operations.Add(Operation.Items["Count"]);
            Operations.Add(Operation.Items["ArithmeticMean"]);
            Operations.Add(Operation.Items["GeometricMean"]);
            Operations.Add(Operation.Items["HarmonicMean"]);
            Operations.Add(Operation.Items["Median"]);
            Operations.Add(Operation.Items["Deviation"]);
            Operations.Add(Operation.Items["Minimum"]);
            Operations.Add(Operation.Items["Maximum"]);
        }
    }
}
