/*
 * Models one node of a calculation board: an expression, grid, row, column or cell, stored with
 * its siblings in a dictionary keyed by Id, with its children linked by Id rather than by
 * reference. When an Operation is set, EstimateValue parses each child's Content, converts it into
 * a shared unit and applies the operation, while GetUnit and GetExpressionUnitStructure infer the
 * result unit by walking the child tree recursively. UpdateValue must run on children before
 * parents, because a parent reads the children's Content and Unit as they stand. Property setters
 * raise PropertyChanged for binding, and Serialize and Deserialize round-trip the node through
 * XML.
 */
#region References

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml;
using Blackboard_Calculator_WP7.Operations;
using Blackboard_Calculator_WP7.Units;

#endregion

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Board node whose value is either its own Content or the result of its Operation over the
    /// child elements named in Elements.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Backing fields for Content, Unit and Operation; their setters raise "Value", but
        /// UpdateValue writes content and unit here directly, so recalculation raises no
        /// notification.
        /// </summary>
        private string content;
        private string name;
        private ExpressionUnit unit;
        private Operation operation;
        private bool isSelected;
        /// <summary>
        /// Null means the element has no parent; Deserialize turns an empty attribute back into
        /// null to keep that rule.
        /// </summary>
        private string parentElementId;

        /// <summary>
        /// Key of this element in the boardElements dictionary that every unit and value method
        /// takes; the constructor fills it with a fresh GUID string and Deserialize overwrites it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Raises "Value" rather than "Content", the same name the Unit and Operation setters and
        /// child list changes use, so bindings have one name to watch for anything that changes the
        /// shown value.
        /// </summary>
        public string Content
        {
            get { return content; }
            set
            {
                if (content != value)
                {
                    content = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public ExpressionUnit Unit
        {
            get { return unit; }
            set
            {
                if (unit != value)
                {
                    unit = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Ordered child Ids used as operands; the position matters, because index i is matched
        /// against Operation.Arguments[i] and the first two entries act as base and exponent, or
        /// dividend and divisor; entries may be null placeholders left by InsertChild.
        /// </summary>
        public ObservableCollection<String> Elements { get; set; }

        /// <summary>
        /// A second list of child Ids; unlike Elements it is not hooked to change notification and
        /// is not used by the value or unit calculations.
        /// </summary>
        public ObservableCollection<string> ColumnElements { get; set; }

        public Operation Operation
        {
            get { return operation; }
            set
            {
                if (operation != value)
                {
                    operation = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public Operation DefaultRowOperation { get; set; }

        public Operation DefaultColumnOperation { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Nullable order of selection, set together with IsSelected by SetSelectState; Deserialize
        /// leaves it unchanged when the attribute is empty.
        /// </summary>
        public int? SelectOrder { get; set; }

        public Point Offset { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        private bool isDropTarget;

        public bool IsDropTarget
        {
            get { return isDropTarget; }
            set
            {
                if (isDropTarget != value)
                {
                    isDropTarget = value;
                    OnPropertyChanged("IsDropTarget");
                }
            }
        }

        public string ParentElementId
        {
            get { return parentElementId; }
            set
            {
                if (parentElementId != value)
                {
                    parentElementId = value;
                    OnPropertyChanged("ParentElementId");
                }
            }
        }

        /// <summary>
        /// Defaults to Expression in the constructor; Row and Column types make SetUnit check the
        /// unit group even with no children.
        /// </summary>
        public ElementTypes Type { get; set; }

        public bool IsFavourite { get; set; }

        /// <summary>
        /// True only when there is no content, no name and the element is not a drop target;
        /// multiplication and the default case of GetExpressionUnitStructure skip such children.
        /// </summary>
        public bool IsEmptyElement
        {
            get
            {
                return string.IsNullOrEmpty(Content) && string.IsNullOrEmpty(Name) && !IsDropTarget;
            }
        }

        public bool IsExpression
        {
            get
            {
                return Type == ElementTypes.Expression;
            }
        }

        public bool IsGrid
        {
            get
            {
                return Type == ElementTypes.Grid;
            }
        }

        public bool IsRow
        {
            get
            {
                return Type == ElementTypes.Row;
            }
        }

        public bool IsColumn
        {
            get
            {
                return Type == ElementTypes.Column;
            }
        }

        public bool IsCell
        {
            get
            {
                return Type == ElementTypes.Cell;
            }
        }

        /// <summary>
        /// Exact type comparison, so an operation of a type derived from Reference does not count
        /// as a reference.
        /// </summary>
        public bool IsReference
        {
            get
            {
                return Operation != null && Operation.GetType() == typeof(Reference);
            }
        }

        public CellDefaultExpression DefaultExpression { get; set; }

        /// <summary>
        /// Set to the local time at construction and round-tripped through XML in the invariant
        /// culture.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        public void OnPropertyChanged(string propertyName)
        {
            // The event has no subscribers during construction, so the setter calls made by the
            // constructor raise nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName, this));
            }
        }

        /// <summary>
        /// Subscribed to Elements.CollectionChanged in the constructor, so adding, replacing or
        /// padding children raises "Value".
        /// </summary>
        public void ElementsCollectionChanged(object sender, EventArgs args)
        {
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// Builds an empty, parentless expression with its own GUID Id; the collections are created
        /// here, so they are never null afterwards.
        /// </summary>
        public Element()
        {
            Id = Guid.NewGuid().ToString();
            Content = string.Empty;
            Offset = new Point();
            Elements = new ObservableCollection<String>();
            // Only Elements is subscribed; ColumnElements changes raise nothing.
            Elements.CollectionChanged += ElementsCollectionChanged;
            ColumnElements = new ObservableCollection<string>();
            ParentElementId = null;
            Type = ElementTypes.Expression;
            Timestamp = DateTime.Now;
        }

        /// <summary>
        /// Runs the default constructor first, so the element still gets a fresh Id and empty
        /// collections before the parent and type are applied.
        /// </summary>
        public Element(string parentElementId, ElementTypes type)
            : this()
        {
            ParentElementId = parentElementId;
            Type = type;
        }

        /// <summary>
        /// Recomputes unit and content from the children in boardElements without raising
        /// PropertyChanged.
        /// </summary>
        public void UpdateValue(Dictionary<string, Element> boardElements)
        {
            // The unit is assigned first because EstimateValue reads Unit both to pick the unit
            // group and as the target of conversions.
            unit = GetUnit(boardElements);
            // A null result, when no child has content, becomes an empty string;
            // Settings.ErrorResult is stored as its string form.
            content = Convert.ToString(EstimateValue(boardElements));
        }

        /// <summary>
        /// Goes through the IsSelected setter, so a change raises "IsSelected"; SelectOrder is a
        /// plain property and raises nothing.
        /// </summary>
        public void SetSelectState(bool isSelected, int? selectOrder)
        {
            this.IsSelected = isSelected;
            this.SelectOrder = selectOrder;
        }

        public void MoveTo(double x, double y)
        {
            Offset = new Point(x, y);
        }

        /// <summary>
        /// Returns Content unchanged when there is no Operation; otherwise returns the operation's
        /// result converted into Unit, Settings.ErrorResult if a child's content does not parse, or
        /// null if no child has content.
        /// </summary>
        public object EstimateValue(Dictionary<string, Element> boardElements)
        {
            if (Operation != null)
            {
                List<double> values = new List<double>();

                // The group of this element's own unit; every child is compared against it.
                ExpressionUnitGroup group = ExpressionUnitGroup.GetUnitGroup(Unit);

                // Stays true while every child that has a unit is in the same group as this
                // element; a child whose group is NoUnitGroup does not break it.
                bool singleUnitGroup = true;

                // First pass only classifies the units; boardElements[elemId] throws
                // KeyNotFoundException if an Id is not in the dictionary.
                foreach (var elemId in Elements)
                {
                    if (!string.IsNullOrEmpty(elemId))
                    {
                        ExpressionUnitGroup otherGroup = ExpressionUnitGroup.GetUnitGroup(boardElements[elemId].Unit);
                        if (otherGroup.Id != "NoUnitGroup" && group != otherGroup)
                        {
                            singleUnitGroup = false;
                            break;
                        }
                    }
                }

                // Second pass parses and converts each child; null or empty Ids and children with
                // empty Content are skipped and add no value.
                foreach (var elemId in Elements)
                {
                    if (!string.IsNullOrEmpty(elemId))
                    {
                        Element elem = boardElements[elemId];
                        if (elem != null && !string.IsNullOrEmpty(elem.Content))
                        {
                            double value;
                            // Parsing uses Settings.UICulture, so content has to be in that
                            // culture's number format; a single unparseable child stops the whole
                            // evaluation with the error result.
                            if (!double.TryParse(elem.Content, NumberStyles.Any, Settings.UICulture, out value))
                            {
                                return Settings.ErrorResult;
                            }

                            ExpressionUnitGroup otherGroup = ExpressionUnitGroup.GetUnitGroup(elem.Unit);
                            // With one shared group, each value is converted straight into this
                            // element's Unit; otherwise each is brought to the base unit of its
                            // own group, so mixed groups are at least each in their own base.
                            ExpressionUnit expectedUnit = singleUnitGroup ? Unit : otherGroup.GetBaseUnit();
                            // ExpressionUnit.Convert returns an object, so the value is converted
                            // back to double before it is added.
                            value = Convert.ToDouble(ExpressionUnit.Convert(elem.Unit, expectedUnit, value));

                            values.Add(value);
                        }
                    }
                }

                // values is empty when every child is empty or skipped; the method then returns
                // null rather than calling Perform on nothing.
                if (values.Count > 0)
                {
                    // The result is treated as being in Operation.ResultUnit when set, else in the
                    // group's base unit when the groups were mixed, else already in Unit, and is
                    // then converted into Unit; in the shared-group case source and target are
                    // both Unit.
                    return ExpressionUnit.Convert(Operation.ResultUnit != null ? Operation.ResultUnit : !singleUnitGroup ? group.GetBaseUnit() : Unit, Unit, Operation.Perform(values));

                }

                return null;
            }
            else
            {
                // Without an operation the element is a literal, so its text is its value.
                return Content;
            }
        }

        /// <summary>
        /// Appends the child's Id; the child itself is not put into boardElements here.
        /// </summary>
        public void AddChild(Element element)
        {
            Elements.Add(element.Id);
        }

        /// <summary>
        /// Puts the child at an exact operand slot, since position decides which argument the child
        /// fills.
        /// </summary>
        public void InsertChild(Element element, int position)
        {
            // -1 means append at the end.
            if (position == -1)
            {
                AddChild(element);
            }
            else
            {
                // Pads with null placeholders until the slot exists; for example, with one child
                // and position 3, nulls go in at indexes 1, 2 and 3, and index 3 is then
                // overwritten, each Add raising "Value".
                while (Elements.Count <= position)
                {
                    Elements.Add(null);
                }
                // When the slot already exists, the Id that was there is replaced, not shifted
                // along.
                Elements[position] = element.Id;
            }
        }

        /// <summary>
        /// Changes the element's unit, converting a literal Content into the new unit; the call has
        /// no effect if the unit would change the group the children produce.
        /// </summary>
        public void SetUnit(ExpressionUnit unit, Dictionary<string, Element> boardElements)
        {
            // Elements with children, and rows and columns, take their unit group from GetUnit, so
            // the new unit has to stay in that group or the call returns with nothing changed.
            if (Elements.Count > 0 || Type == ElementTypes.Column || Type == ElementTypes.Row)
            {
                ExpressionUnit currentUnit = GetUnit(boardElements);
                if (ExpressionUnitGroup.GetUnitGroup(currentUnit) != ExpressionUnitGroup.GetUnitGroup(unit))
                {
                    return;
                }
            }

            // Content is converted only when there was a previous unit and there is some text;
            // with no previous unit the number is kept and just relabelled.
            if (this.Unit != null && !string.IsNullOrEmpty(Content))
            {
                this.Content = Convert.ToString(ExpressionUnit.Convert(this.Unit, unit, Content));
            }

            // The Unit setter raises "Value" only when the unit really changes.
            this.Unit = unit;
        }

        /// <summary>
        /// Clears the unit here and, recursively, on every non-null child in boardElements.
        /// </summary>
        public void RemoveUnit(Dictionary<string, Element> boardElements)
        {
            Unit = null;
            // Null placeholders are skipped; an Id missing from boardElements throws.
            foreach (string childId in Elements.Where(item => item != null))
            {
                boardElements[childId].RemoveUnit(boardElements);
            }
        }

        /// <summary>
        /// Works out which unit the element's value is in: the stored Unit for literals, otherwise
        /// a unit chosen from the group that the operation and its children produce.
        /// </summary>
        public ExpressionUnit GetUnit(Dictionary<string, Element> boardElements)
        {
            // Literal elements keep whatever unit was set on them.
            if (Operation == null)
            {
                return Unit;
            }

            // unitStructure stays empty unless the default branch fills it, so FindUnit below is
            // given an empty structure in the NoUnit and Unsupported cases.
            ExpressionUnitGroupStructure groupStructure;
            ExpressionUnitStructure unitStructure = new ExpressionUnitStructure();
            ExpressionUnitGroup actualGroup;

            switch (ArgumentsStatus(boardElements))
            {
                case ElementArgumentUnitsStatus.NoUnit:
                    // With unitless children the operation's own group is used only if the
                    // operation declares one and every declared argument expects NoUnitGroup; an
                    // operation with no arguments also passes this test.
                    if (Operation.UnitGroup != null && Operation.Arguments.Where(item => item.UnitGroup == null || item.UnitGroup.Id != "NoUnitGroup").Count() == 0)
                    {
                        actualGroup = Operation.UnitGroup;
                    }
                    else
                    {
                        actualGroup = ExpressionUnitGroup.Items["NoUnitGroup"];
                    }
                    break;
                // Mismatched child groups map to the fixed UnsupportedGroup entry.
                case ElementArgumentUnitsStatus.Unsupported:
                    actualGroup = ExpressionUnitGroup.Items["UnsupportedGroup"];
                    break;
                // HasUnits: the group is found from the combined numerator and denominator group
                // structure of the children.
                default:
                    this.GetExpressionUnitStructure(boardElements, out groupStructure, out unitStructure);
                    actualGroup = ExpressionUnitGroup.FindByStructure(groupStructure);
                    break;
            }

            // An existing Unit already in the chosen group is kept, so the unit the user picked
            // survives recalculation.
            if (Unit != null && ExpressionUnitGroup.GetUnitGroup(Unit) == actualGroup)
            {
                return Unit;
            }

            // Groups that are not selectable always report their base unit.
            if (!actualGroup.IsSelectable)
            {
                return actualGroup.GetBaseUnit();
            }

            // Otherwise the unit is looked up from the composed unit structure within the group.
            return ExpressionUnit.FindUnit(actualGroup, unitStructure);
        }

        /// <summary>
        /// Recursively builds, as out parameters, the group Ids and unit Ids that make up this
        /// element's value, split into numerator and denominator; GetUnit uses the group part to
        /// find a group and the unit part to find a unit.
        /// </summary>
        public void GetExpressionUnitStructure(Dictionary<string, Element> boardElements, out ExpressionUnitGroupStructure groupStructure, out ExpressionUnitStructure unitStructure)
        {
            groupStructure = new ExpressionUnitGroupStructure();
            unitStructure = new ExpressionUnitStructure();

            // A literal contributes its own group as a single numerator entry, plus its unit's own
            // structure when it is composite, or else its single unit Id.
            if (Operation == null)
            {
                if (Unit != null)
                {
                    groupStructure.NumeratorGroupIds.Add(ExpressionUnitGroup.GetUnitGroup(Unit).Id);
                    if (Unit.Structure != null)
                    {
                        unitStructure.NumeratorUnitIds.AddRange(Unit.Structure.NumeratorUnitIds);
                        unitStructure.DenominatorUnitIds.AddRange(Unit.Structure.DenominatorUnitIds);
                    }
                    else
                    {
                        unitStructure.NumeratorUnitIds.Add(Unit.Id);
                    }
                }
            }
            else if (Elements.Count > 0)
            {
                // When the operation declares a unit group, that group alone forms the group
                // structure and child groups are not merged in; unit Ids are still collected from
                // the children below.
                bool groupSelected = false;
                if (Operation.UnitGroup != null)
                {
                    groupSelected = true;
                    if (ArgumentsStatus(boardElements) == ElementArgumentUnitsStatus.HasUnits)
                    {
                        groupStructure.NumeratorGroupIds.Add(Operation.UnitGroup.Id);
                    }
                    else
                    {
                        groupStructure.NumeratorGroupIds.Add("NoUnitGroup");
                    }
                }

                // Each case shapes the unit structure after the arithmetic: products concatenate,
                // quotients invert the divisor, powers repeat, roots split.
                switch (Operation.Id)
                {
                    // Every non-empty child's structure is concatenated; for example children with
                    // units A and B/C give numerator [A, B] and denominator [C].
                    case "Multiplication":
                        foreach (var elemId in Elements)
                        {
                            if (!string.IsNullOrEmpty(elemId))
                            {
                                if (boardElements[elemId].IsEmptyElement)
                                {
                                    continue;
                                }

                                ExpressionUnitGroupStructure tempGroupStructure;
                                ExpressionUnitStructure tempUnitStructure;

                                boardElements[elemId].GetExpressionUnitStructure(boardElements, out tempGroupStructure, out tempUnitStructure);

                                if (!groupSelected)
                                {
                                    groupStructure.NumeratorGroupIds.AddRange(tempGroupStructure.NumeratorGroupIds);
                                    groupStructure.DenominatorGroupIds.AddRange(tempGroupStructure.DenominatorGroupIds);
                                }

                                unitStructure.NumeratorUnitIds.AddRange(tempUnitStructure.NumeratorUnitIds);
                                unitStructure.DenominatorUnitIds.AddRange(tempUnitStructure.DenominatorUnitIds);
                            }
                        }
                        break;
                    // Power reads its exponent from the second child's Content; Square, or Power
                    // with one child, uses 2.
                    case "Power":
                    case "Square":

                        string parameter = "2";
                        if (Operation.Id == "Power" && Elements.Count > 1)
                        {
                            parameter = boardElements[Elements.ElementAt(1)].Content;
                        }

                        double exponent;

                        if (double.TryParse(parameter, NumberStyles.Any, Settings.UICulture, out exponent))
                        {
                            // The exponent is floored and the base structure is appended that many
                            // times, so 3.7 gives three copies and zero or a negative value adds
                            // nothing; text that does not parse also adds nothing.
                            exponent = Math.Floor(exponent);

                            for (int i = 0; i < exponent; i++)
                            {
                                ExpressionUnitGroupStructure tempGroupStructure;
                                ExpressionUnitStructure tempUnitStructure;

                                boardElements[Elements.ElementAt(0)].GetExpressionUnitStructure(boardElements, out tempGroupStructure, out tempUnitStructure);

                                if (!groupSelected)
                                {
                                    groupStructure.NumeratorGroupIds.AddRange(tempGroupStructure.NumeratorGroupIds);
                                    groupStructure.DenominatorGroupIds.AddRange(tempGroupStructure.DenominatorGroupIds);
                                }

                                unitStructure.NumeratorUnitIds.AddRange(tempUnitStructure.NumeratorUnitIds);
                                unitStructure.DenominatorUnitIds.AddRange(tempUnitStructure.DenominatorUnitIds);
                            }
                        }

                        break;
                    // The first child is the dividend, and its structure is taken as is.
                    case "Division":

                        ExpressionUnitGroupStructure divGroupStructure;
                        ExpressionUnitStructure divUnitStructure;

                        boardElements[Elements.ElementAt(0)].GetExpressionUnitStructure(boardElements, out divGroupStructure, out divUnitStructure);

                        if (!groupSelected)
                        {
                            groupStructure.NumeratorGroupIds.AddRange(divGroupStructure.NumeratorGroupIds);
                            groupStructure.DenominatorGroupIds.AddRange(divGroupStructure.DenominatorGroupIds);
                        }

                        unitStructure.NumeratorUnitIds.AddRange(divUnitStructure.NumeratorUnitIds);
                        unitStructure.DenominatorUnitIds.AddRange(divUnitStructure.DenominatorUnitIds);

                        // A second child is the divisor: its numerator and denominator are swapped
                        // before being appended, so A divided by B/C gives numerator [A, C] and
                        // denominator [B].
                        if (Elements.Count > 1)
                        {
                            boardElements[Elements.ElementAt(1)].GetExpressionUnitStructure(boardElements, out divGroupStructure, out divUnitStructure);

                            if (!groupSelected)
                            {
                                groupStructure.NumeratorGroupIds.AddRange(divGroupStructure.DenominatorGroupIds);
                                groupStructure.DenominatorGroupIds.AddRange(divGroupStructure.NumeratorGroupIds);
                            }

                            unitStructure.NumeratorUnitIds.AddRange(divUnitStructure.DenominatorUnitIds);
                            unitStructure.DenominatorUnitIds.AddRange(divUnitStructure.NumeratorUnitIds);
                        }

                        break;
                    // Root reads its degree from the second child; SquareRoot, or Root with one
                    // child, uses degree 2.
                    case "Root":
                    case "SquareRoot":
                        string param = "2";

                        if (Operation.Id == "Root" && Elements.Count > 1)
                        {
                            param = boardElements[Elements.ElementAt(1)].Content;
                        }

                        double degree;

                        if (double.TryParse(param, NumberStyles.Any, Settings.UICulture, out degree))
                        {
                            degree = Math.Floor(degree);

                            ExpressionUnitGroupStructure rootGroupStructure;
                            ExpressionUnitStructure rootUnitStructure;

                            boardElements[Elements.ElementAt(0)].GetExpressionUnitStructure(boardElements, out rootGroupStructure, out rootUnitStructure);

                            // A radicand with no units adds nothing to either structure.
                            if (rootUnitStructure.IsEmpty())
                            {
                                break;
                            }

                            if (!groupSelected)
                            {
                                // The group structure is simplified first so that its counts can
                                // be compared against the degree.
                                rootGroupStructure.Simplify();
                                if (degree == 1)
                                {
                                    groupStructure.NumeratorGroupIds.AddRange(rootGroupStructure.NumeratorGroupIds);
                                    groupStructure.DenominatorGroupIds.AddRange(rootGroupStructure.DenominatorGroupIds);
                                }
                                else
                                {
                                    // A root of degree n is expressible only when, after
                                    // simplifying, exactly n numerator groups remain and no
                                    // denominator; for example a square root of [G, G] gives [G],
                                    // while [G] alone under a square root marks the group as
                                    // unsupported.
                                    if (rootGroupStructure.NumeratorGroupIds.Count == degree && rootGroupStructure.DenominatorGroupIds.Count == 0)
                                    {
                                        groupStructure.NumeratorGroupIds.Add(rootGroupStructure.NumeratorGroupIds.First());
                                    }
                                    else
                                    {
                                        groupStructure.NumeratorGroupIds.Add("UnsupportedGroup");
                                    }
                                }
                            }

                            // The unit Ids follow the same rule, but a structure that does not fit
                            // the degree just adds no units instead of an unsupported marker.
                            rootUnitStructure.Simplify();
                            if (degree == 1)
                            {
                                unitStructure.NumeratorUnitIds.AddRange(rootUnitStructure.NumeratorUnitIds);
                                unitStructure.DenominatorUnitIds.AddRange(rootUnitStructure.DenominatorUnitIds);
                            }
                            else
                            {
                                if (rootUnitStructure.NumeratorUnitIds.Count == degree && rootUnitStructure.DenominatorUnitIds.Count == 0)
                                {
                                    unitStructure.NumeratorUnitIds.Add(rootUnitStructure.NumeratorUnitIds.First());
                                }
                            }
                        }

                        break;
                    // Proportion inverts the first child's structure, moving numerator entries to
                    // the denominator and the other way round.
                    case "Proportion":

                        ExpressionUnitGroupStructure propGroupStructure;
                        ExpressionUnitStructure propUnitStructure;

                        boardElements[Elements.ElementAt(0)].GetExpressionUnitStructure(boardElements, out propGroupStructure, out propUnitStructure);

                        if (!groupSelected)
                        {
                            groupStructure.NumeratorGroupIds.AddRange(propGroupStructure.DenominatorGroupIds);
                            groupStructure.DenominatorGroupIds.AddRange(propGroupStructure.NumeratorGroupIds);
                        }

                        unitStructure.NumeratorUnitIds.AddRange(propUnitStructure.DenominatorUnitIds);
                        unitStructure.DenominatorUnitIds.AddRange(propUnitStructure.NumeratorUnitIds);

                        break;
                    // Any other operation works element by element, so all operands should share
                    // one group.
                    default:

                        // Collects the distinct groups of non-empty children; more than one gives
                        // UnsupportedGroup, exactly one gives that group, none adds nothing.
                        if (!groupSelected)
                        {
                            List<ExpressionUnitGroup> foundUnitGroups = new List<ExpressionUnitGroup>();
                            int index = -1;
                            foreach (var elemId in Elements)
                            {
                                if (!string.IsNullOrEmpty(elemId))
                                {
                                    if (boardElements[elemId].IsEmptyElement)
                                    {
                                        continue;
                                    }

                                    ExpressionUnitGroup otherGroup = ExpressionUnitGroup.GetUnitGroup(boardElements[elemId].Unit);
                                    // IndexOf returns the first position holding this Id, so a
                                    // child listed twice is checked against the argument of its
                                    // first slot.
                                    index = Elements.IndexOf(elemId);
                                    // A unitless child is left out only when the operation
                                    // declares, at that position, an argument that expects
                                    // NoUnitGroup; in every other case its group counts.
                                    if (otherGroup.Id != "NoUnitGroup" || Operation.Arguments.Count() <= index || Operation.Arguments[index].UnitGroup == null || Operation.Arguments[index].UnitGroup.Id !="NoUnitGroup")
                                    {
                                        if (!foundUnitGroups.Contains(otherGroup))
                                        {
                                            foundUnitGroups.Add(otherGroup);
                                        }
                                    }
                                }
                            }

                            if (foundUnitGroups.Count > 1)
                            {
                                groupStructure.NumeratorGroupIds.Add("UnsupportedGroup");
                            }
                            else if (foundUnitGroups.Count == 1 && foundUnitGroups.First() != null)
                            {
                                groupStructure.NumeratorGroupIds.Add(foundUnitGroups.First().Id);
                            }
                        }

                        // Unit Ids are taken from every non-null child that has a unit, empty ones
                        // included, and sorted by Coeficient so that the same set of units always
                        // gives the same order.
                        List<ExpressionUnit> foundUnits = new List<ExpressionUnit>();
                        foreach (var elemId in Elements)
                        {
                            if (!string.IsNullOrEmpty(elemId))
                            {
                                ExpressionUnit elementUnit = boardElements[elemId].Unit;
                                if (elementUnit != null)
                                {
                                    foundUnits.Add(elementUnit);
                                }
                            }                            
                        }

                        unitStructure.NumeratorUnitIds.AddRange(foundUnits.OrderBy(item=>item.Coeficient).Select(item=>item.Id).ToList());

                        break;
                }
            }

            // NoUnitGroup entries are stripped from both structures, so unitless parts add nothing
            // to the result.
            groupStructure.RemoveGroup("NoUnitGroup");
            unitStructure.RemoveGroup("NoUnitGroup");
        }

        /// <summary>
        /// Sorts the children's units into NoUnit, Unsupported or HasUnits for GetUnit and
        /// GetExpressionUnitStructure; Operation must be non-null, as both callers ensure.
        /// </summary>
        public ElementArgumentUnitsStatus ArgumentsStatus(Dictionary<string, Element> boardElements)
        {
            bool haveElementUnits = false;
            bool unsupportedUnits = false;
            // Operations that declare no arguments skip the check of each position.
            bool haveArguments = Operation.Arguments.Count > 0;
            // Null placeholders are skipped but still take up an index, so positions stay aligned
            // with Operation.Arguments.
            for(int i=0;i < Elements.Count; i++){
                if (Elements[i] != null)
                {
                    Element elem = boardElements[Elements[i]];
                    ExpressionUnitGroup elemUnitGroup = ExpressionUnitGroup.GetUnitGroup(elem.Unit);
                    if (!haveElementUnits && elemUnitGroup.Id != "NoUnitGroup")
                    {
                        haveElementUnits = true;
                    }
                    // A child is a mismatch when the operation declares a group for that position
                    // and the child's group is different; positions past the declared arguments
                    // are not checked.
                    if (haveArguments && i < Operation.Arguments.Count && Operation.Arguments[i].UnitGroup != null && elemUnitGroup != Operation.Arguments[i].UnitGroup)
                    {
                        unsupportedUnits = true;
                    }                   
                }
            }

            // A mismatch counts as unsupported only if some child has a real unit; if all are
            // unitless, the result is still NoUnit.
            if (unsupportedUnits)
            {
                if (!haveElementUnits)
                {
                    return ElementArgumentUnitsStatus.NoUnit;
                }
                else
                {
                    return ElementArgumentUnitsStatus.Unsupported;
                }
            }
            else if (!haveElementUnits)
            {
                // No mismatch and no child with a unit.
                return ElementArgumentUnitsStatus.NoUnit;
            }

            // Reached only when no child mismatched and at least one child has a unit.
            return ElementArgumentUnitsStatus.HasUnits;            
        }

        /// <summary>
        /// Writes one Element XML element: scalar fields as attributes, references as Ids in child
        /// elements, and both child lists as ChildId entries in order.
        /// </summary>
        public void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement("Element");
            writer.WriteAttributeString("Id", Id);
            writer.WriteAttributeString("Content", Content);
            writer.WriteAttributeString("ParentElementId", ParentElementId);
            writer.WriteAttributeString("Type", Convert.ToString((int)Type));
            writer.WriteAttributeString("IsSelected", Convert.ToString(IsSelected));
            // A null SelectOrder is written as an empty string, which Deserialize reads as absent.
            writer.WriteAttributeString("SelectOrder", Convert.ToString(SelectOrder));
            writer.WriteAttributeString("IsFavourite", Convert.ToString(IsFavourite));
            writer.WriteStartElement("Name");
            writer.WriteValue(Name);
            writer.WriteEndElement();
            writer.WriteStartElement("UnitId");
            // Unit and operations are stored by Id, with an empty string for none; Deserialize
            // resolves them through ExpressionUnit.Items and Operation.Items.
            writer.WriteValue(Unit == null ? string.Empty : Unit.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("OperationId");
            writer.WriteValue(Operation == null ? string.Empty : Operation.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("DefaultRowOperationId");
            writer.WriteValue(DefaultRowOperation == null ? string.Empty : DefaultRowOperation.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("DefaultColumnOperationId");
            writer.WriteValue(DefaultColumnOperation == null ? string.Empty : DefaultColumnOperation.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("Offset");
            writer.WriteAttributeString("X", Convert.ToString(Offset.X));
            writer.WriteAttributeString("Y", Convert.ToString(Offset.Y));
            writer.WriteEndElement();

            // The default expression is written only when present; Deserialize creates one only if
            // its element is found.
            if (DefaultExpression != null)
            {
                DefaultExpression.Serialize(writer);
            }

            writer.WriteStartElement("Elements");
            // Null placeholders are written as empty ChildId elements, and Deserialize turns them
            // back into null, so operand positions survive the round trip.
            foreach (string childId in Elements)
            {
                writer.WriteStartElement("ChildId");
                writer.WriteValue(childId);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("ColumnElements");
            foreach (string childId in ColumnElements)
            {
                writer.WriteStartElement("ChildId");
                writer.WriteValue(childId);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Timestamp");
            // The invariant culture is used, matching the parse in Deserialize.
            writer.WriteValue(Convert.ToString(Timestamp, CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the reader to its end, assigning fields as each element name comes up; the child
        /// lists are appended to, so on a new Element they end up exactly as written.
        /// </summary>
        public void Deserialize(XmlReader reader)
        {
            // Records whether ChildId entries belong to Elements or ColumnElements, according to
            // the most recent list start element seen.
            string currentList = string.Empty;

            // The checks below are separate ifs, so when a branch calls Read, the node it moves to
            // is still tested by the later checks in the same pass; this is how a ChildId right
            // after a list start element is not missed.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // The Element attributes overwrite the Id made by the constructor, and
                    // Content, ParentElementId and IsSelected go through setters that raise
                    // notifications.
                    if (reader.LocalName == "Element")
                    {
                        Id = reader.GetAttribute("Id");
                        Content = reader.GetAttribute("Content");
                        // An empty or missing ParentElementId is stored as null, the same form the
                        // constructor uses for no parent.
                        ParentElementId = string.IsNullOrEmpty(reader.GetAttribute("ParentElementId")) ? null : reader.GetAttribute("ParentElementId");
                        Type = (ElementTypes)Convert.ToInt32(reader.GetAttribute("Type"));
                        IsSelected = Convert.ToBoolean(reader.GetAttribute("IsSelected"));
                        // A missing or empty attribute leaves SelectOrder as it was, which is null
                        // on a new instance.
                        if (!string.IsNullOrEmpty(reader.GetAttribute("SelectOrder")))
                        {
                            SelectOrder = Convert.ToInt32(reader.GetAttribute("SelectOrder"));
                        }
                        IsFavourite = Convert.ToBoolean(reader.GetAttribute("IsFavourite"));
                    }

                    // Read moves onto the text node so that Value holds the element's text.
                    if (reader.LocalName == "Name")
                    {
                        reader.Read();
                        Name = reader.Value;
                    }

                    if (reader.LocalName == "UnitId")
                    {
                        reader.Read();
                        string unitId = reader.Value;
                        // Unknown Ids make the dictionary indexer throw; an empty Id means no
                        // unit.
                        Unit = string.IsNullOrEmpty(unitId) ? null : ExpressionUnit.Items[unitId];
                    }

                    if (reader.LocalName == "OperationId")
                    {
                        reader.Read();
                        string operationId = reader.Value;
                        Operation = string.IsNullOrEmpty(operationId) ? null : Operation.Items[operationId];
                    }

                    if (reader.LocalName == "DefaultRowOperationId")
                    {
                        reader.Read();
                        string operationId = reader.Value;
                        DefaultRowOperation = string.IsNullOrEmpty(operationId) ? null : Operation.Items[operationId];
                    }

                    if (reader.LocalName == "DefaultColumnOperationId")
                    {
                        reader.Read();
                        string operationId = reader.Value;
                        DefaultColumnOperation = string.IsNullOrEmpty(operationId) ? null : Operation.Items[operationId];
                    }

                    if (reader.LocalName == "Offset")
                    {
                        Offset = new Point(Convert.ToDouble(reader.GetAttribute("X")), Convert.ToDouble(reader.GetAttribute("Y")));
                    }

                    // The nested default expression is read through a subtree reader by
                    // CellDefaultExpression.
                    if (reader.LocalName == "DefaultExpression")
                    {
                        DefaultExpression = new CellDefaultExpression();
                        DefaultExpression.Deserialize(reader.ReadSubtree());
                    }

                    // Marks the start of the operand list; the Read moves past the start element,
                    // and any ChildId it lands on is handled by the check further down in this
                    // same pass.
                    if (reader.LocalName == "Elements")
                    {
                        reader.Read();
                        currentList = "Elements";
                    }

                    if (reader.LocalName == "ColumnElements")
                    {
                        reader.Read();
                        currentList = "ColumnElements";
                    }

                    // An empty ChildId element has no text node, so the reader stays on the
                    // element and its empty Value becomes null.
                    if (reader.LocalName == "ChildId")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                        }
                        string childId = reader.Value;
                        if (string.IsNullOrEmpty(childId))
                        {
                            childId = null;
                        }
                        // With no list element seen yet, the Id is dropped.
                        if (currentList == "Elements")
                        {
                            Elements.Add(childId);
                        }
                        else if (currentList == "ColumnElements")
                        {
                            ColumnElements.Add(childId);
                        }
                    }

                    // Parsed in the invariant culture, as Serialize wrote it.
                    if (reader.LocalName == "Timestamp")
                    {
                        reader.Read();
                        Timestamp = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
                    }
                }
            }
        }
    }
}
