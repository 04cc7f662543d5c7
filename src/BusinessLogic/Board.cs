/*
 * Keeps every element of a calculator board in one dictionary keyed by id. Parent ids and the id
 * lists Elements and ColumnElements tie expressions to their arguments, references to their
 * targets, grids to their rows and columns, and rows and columns to the cells they share. The
 * public edit methods act on the current selection and change the trees through the private
 * machinery (NewElement, RemoveTree, TransferContent, MoveContent). They record each touched top
 * element in ChangedElements through MarkChanged and end with UpdateValues, which recomputes every
 * value with arguments first. Grid lines are created on demand by index through ReadLine, ReadCell
 * and InsertLine, and the board, history, usage times and settings are saved to and restored from
 * XML strings.
 */
#region References

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using Blackboard_Calculator_WP7.Constants;
using Blackboard_Calculator_WP7.Operations;
using Blackboard_Calculator_WP7.Units;

#endregion

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// The board: its elements (expressions and grids with their rows, columns and cells), the selection and what has to be redrawn
    /// </summary>
    public class Board
    {
        #region Members

        /// <summary>
        /// Only its active mode is used here: in Name mode, WriteContent and DeleteContent edit
        /// element names instead of content.
        /// </summary>
        private readonly Keyboard keyboard = new Keyboard();

        /// <summary>
        /// All elements of the board, children, rows, columns and cells included
        /// </summary>
        public Dictionary<string, Element> Elements { get; set; }

        /// <summary>
        /// The top elements to redraw (deleted ones included)
        /// </summary>
        public List<Element> ChangedElements { get; set; }

        /// <summary>
        /// In Single mode SelectElement first drops every other selected element; in any other mode
        /// new selections are added to the existing ones.
        /// </summary>
        public SelectionModes SelectionMode { get; set; }

        public ActionModes ActionMode { get; set; }

        /// <summary>
        /// The board's own offset, written as the OffsetX and OffsetY attributes of the Board
        /// element by Serialize and read back by Deserialize.
        /// </summary>
        public Point Offset { get; set; }

        /// <summary>
        /// Selected elements in the order they were selected
        /// </summary>
        public List<Element> SelectedElements
        {
            // Recomputed on every read by scanning all elements, and answered as a fresh list, so
            // callers can deselect or delete while looping over it.
            get
            {
                // An element with no SelectOrder sorts as 0, ahead of every element selected
                // through SelectElement.
                return Elements.Values.Where(item => item.IsSelected).OrderBy(item => item.SelectOrder ?? 0).ToList();
            }
        }

        /// <summary>
        /// A new board is empty, in single selection, in the insert action mode and in the Content
        /// keyboard mode.
        /// </summary>
        public Board()
        {
            Elements = new Dictionary<string, Element>();
            ChangedElements = new List<Element>();
            SelectionMode = SelectionModes.Single;
            ActionMode = ActionModes.InsertElement;
            Offset = new Point();
            keyboard.ActiveMode = KeyboardModes.Content;
        }

        #endregion

        #region Reading

        public Element FindElement(string id)
        {
            Element element;
            // A null id answers null instead of reaching TryGetValue, so the ParentElementId of a
            // top element can be passed in directly.
            return id != null && Elements.TryGetValue(id, out element) ? element : null;
        }

        /// <summary>
        /// The element on the board the given one is part of (itself if it is one); null if its tree is broken
        /// </summary>
        public Element FindTopElement(Element element)
        {
            // The depth counter caps the walk at Elements.Count + 1 steps so a parent chain that
            // loops cannot hang the climb; a parent id that is not on the board makes FindElement
            // answer null, which ends the walk.
            int depth = 0;
            while (element != null && element.ParentElementId != null && depth++ <= Elements.Count)
            {
                element = FindElement(element.ParentElementId);
            }
            return element;
        }

        /// <summary>
        /// Ids of the references to the given element
        /// </summary>
        public List<string> ReadReferencingElements(string id)
        {
            // A reference keeps its target's id in its own Elements list, so only reference
            // elements are counted here, not expressions that merely hold the id as an argument.
            return Elements.Values.Where(item => item.IsReference && item.Elements.Contains(id)).Select(item => item.Id).ToList();
        }

        public Element GetCellRow(Element cell)
        {
            // Answers null when the cell's grid is not on the board or when no row lists the cell.
            return GetCellLine(cell, true);
        }

        public Element GetCellColumn(Element cell)
        {
            return GetCellLine(cell, false);
        }

        #endregion

        #region Modes and selection

        public void ChangeKeyboardMode(KeyboardModes mode)
        {
            keyboard.ActiveMode = mode;
        }

        public void ChangeActionMode(ActionModes mode)
        {
            ActionMode = mode;
        }

        public void SelectElement(string id)
        {
            SelectElement(FindElement(id));
        }

        /// <summary>
        /// Selects the element: alone in single selection mode, after the others in multiple selection mode
        /// </summary>
        public void SelectElement(Element element)
        {
            if (element == null)
            {
                return;
            }

            if (SelectionMode == SelectionModes.Single)
            {
                // In Single mode every other selected element is deselected first, and each is
                // marked so its old highlight is redrawn.
                foreach (Element other in SelectedElements.Where(item => item != element))
                {
                    DeselectElement(other.Id);
                }
            }

            // An element that is already selected keeps its old select order, and nothing is
            // marked.
            if (!element.IsSelected)
            {
                // The new order is one more than the highest on the board, 0 when none has one;
                // with orders 1 and 4 present the element gets 5, which keeps SelectedElements in
                // selection order.
                element.SetSelectState(true, Elements.Values.Select(item => item.SelectOrder ?? 0).DefaultIfEmpty(0).Max() + 1);
                MarkSelectionChanged(element);
            }
        }

        public void DeselectElement(string id)
        {
            Element element = FindElement(id);
            if (element != null && element.IsSelected)
            {
                // Clearing the order as well lets the next selection start from the remaining
                // highest order.
                element.SetSelectState(false, null);
                MarkSelectionChanged(element);
            }
        }

        public void RemoveSelection()
        {
            // SelectedElements is a snapshot, so deselecting inside the loop does not disturb it.
            foreach (Element element in SelectedElements)
            {
                DeselectElement(element.Id);
            }
        }

        #endregion

        #region Expressions

        public Element AddElement(Point position)
        {
            // The new top expression starts empty and is not selected here; the caller positions
            // it by the given point.
            Element element = NewElement(null, ElementTypes.Expression);
            element.Offset = position;
            MarkChanged(element);
            return element;
        }

        /// <summary>
        /// Writes into the selected elements: a number's characters into their content, or letters into their name in the name keyboard mode
        /// </summary>
        public void WriteContent(string content)
        {
            // Empty input changes nothing and skips the recalculation.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            foreach (Element element in SelectedElements)
            {
                if (keyboard.ActiveMode == KeyboardModes.Name)
                {
                    // In Name mode the text is appended to every selected element, grids, rows and
                    // columns included.
                    element.Name += content;
                }
                else if (IsValueElement(element))
                {
                    // Typing over a reference first drops the link so the element becomes a plain
                    // number.
                    if (element.IsReference)
                    {
                        ClearContent(element);
                    }
                    // AppendToNumber keeps a single decimal separator and drops a lone leading
                    // zero, so "0" followed by "5" gives "5".
                    element.Content = AppendToNumber(element.Content ?? string.Empty, content);
                }
                // Every selected element is marked, even those left untouched because they are not
                // value elements.
                MarkChanged(element);
            }
            UpdateValues();
        }

        /// <summary>
        /// Back: deletes the last character of the selected elements' content (name in the name keyboard mode), then their unit, then an empty argument itself
        /// </summary>
        public void DeleteContent()
        {
            foreach (Element element in SelectedElements)
            {
                // An earlier pass of this loop can remove elements from the board (through
                // RemoveArgument and MoveContent), so those no longer in the dictionary are
                // skipped.
                if (!Elements.ContainsKey(element.Id))
                {
                    continue;
                }

                MarkChanged(element);
                // The order of checks sets what one press deletes: the name in Name mode, a whole
                // reference, then one character of content, then the unit, and only then the empty
                // argument itself.
                if (keyboard.ActiveMode == KeyboardModes.Name)
                {
                    element.Name = RemoveLastCharacter(element.Name);
                }
                else if (element.IsReference)
                {
                    // A reference is emptied in one step instead of character by character, since
                    // its content only mirrors the target.
                    ClearContent(element);
                }
                else if (!IsValueElement(element))
                {
                    continue;
                }
                else if (!string.IsNullOrEmpty(element.Content))
                {
                    element.Content = RemoveLastCharacter(element.Content);
                }
                else if (element.Unit != null)
                {
                    element.Unit = null;
                }
                else if (ArgumentParent(element) != null)
                {
                    // An empty argument without a unit leaves its expression, and whatever
                    // RemoveArgument answers (a new empty slot, the merged parent or the previous
                    // argument) becomes selected.
                    SelectElement(RemoveArgument(ArgumentParent(element), element, false));
                }
            }
            UpdateValues();
        }

        public void ChangeSign()
        {
            // References are skipped because their content follows their target.
            foreach (Element element in SelectedElements.Where(item => IsValueElement(item) && !item.IsReference))
            {
                string content = element.Content ?? string.Empty;
                // Toggles a leading minus: "12" becomes "-12" and back, and empty content becomes
                // "-".
                element.Content = content.StartsWith("-") ? content.Substring(1) : "-" + content;
                MarkChanged(element);
            }
            UpdateValues();
        }

        public void SetConstant(Constant constant)
        {
            // References pass IsValueElement, so they are included; ClearContent drops their link
            // before the constant is written.
            foreach (Element element in SelectedElements.Where(IsValueElement))
            {
                ClearContent(element);
                // The value is written with the UI culture so it reads back like a typed number.
                element.Content = Convert.ToString(constant.Value, Settings.UICulture);
                MarkChanged(element);
            }
            UpdateValues();
        }

        /// <summary>
        /// Applies the operation to the selection; answers 0 when it was applied, otherwise the number of selected elements left as they were.
        /// Rows and columns take the operation; several elements become its arguments in select order; a single element
        /// becomes its first argument, or with a keyboard operation joins the expression by natural priority.
        /// </summary>
        public int GroupByOperation(Operation operation)
        {
            List<Element> selected = SelectedElements;
            // Nothing selected, or no operation, answers 1, meaning nothing was applied.
            if (selected.Count == 0 || operation == null)
            {
                return 1;
            }

            // The first selected element decides the branch; rows and columns take only an
            // operation with no argument limit, otherwise the selection count is answered
            // unchanged.
            if (selected[0].IsRow || selected[0].IsColumn)
            {
                if (operation.MaxNumberOfArguments != int.MaxValue)
                {
                    return selected.Count;
                }

                // Only the rows and columns in the selection take the operation; any other
                // selected elements are left alone here.
                foreach (Element line in selected.Where(item => item.IsRow || item.IsColumn))
                {
                    line.Operation = operation;
                    MarkChanged(line);
                }
            }
            else if (!(selected.Count > 1 ? GroupSelection(selected, operation) : ApplyOperation(selected[0], operation)))
            {
                return selected.Count;
            }

            UpdateValues();
            return 0;
        }

        public void SetUnit(ExpressionUnit unit)
        {
            // Grids are skipped; a row or column passes the unit to each of its cells before
            // taking it itself.
            foreach (Element element in SelectedElements.Where(item => !item.IsGrid))
            {
                foreach (Element cell in LineCells(element))
                {
                    cell.SetUnit(unit, Elements);
                }
                element.SetUnit(unit, Elements);
                MarkChanged(element);
            }
            UpdateValues();
        }

        public void RemoveUnit()
        {
            foreach (Element element in SelectedElements)
            {
                // The private overload also walks into each element's own arguments and, for
                // lines, into their cells.
                RemoveUnit(element);
            }
            UpdateValues();
        }

        /// <summary>
        /// Makes the selected element a reference to the target: its value follows the target's
        /// </summary>
        public void PassReference(string selectedId, string targetId)
        {
            Element selected = FindElement(selectedId);
            Element target = FindElement(targetId);
            // Refused when either id is unknown, when the referring element is a grid or line,
            // when the target is the selected element or one of its parts (ClearContent would
            // remove it), or when the target's value already follows the selected element, which
            // would make a loop.
            if (selected == null || target == null || selected.IsGrid || selected.IsRow || selected.IsColumn
                || IsInTree(target, selected) || DependsOn(target, selected))
            {
                return;
            }

            MarkChanged(selected);
            ClearContent(selected);
            // The reference keeps the target id as the only entry in its Elements list, which is
            // what ReadReferencingElements, DependsOn and UpdateValue follow.
            selected.Operation = Operation.Items["Reference"];
            selected.Elements.Add(target.Id);
            // The target's top element is marked too, so it is redrawn along with the new link.
            MarkChanged(target);
            UpdateValues();
        }

        /// <summary>
        /// Puts an element of a history board into the selected element: one of this board as a reference to it, others as a copy
        /// </summary>
        public void InsertFromHistory(Board board, string elementId)
        {
            List<Element> selected = SelectedElements;
            Element source = board == null ? null : board.FindElement(elementId);
            // Exactly one selected element and an existing source element are required.
            if (selected.Count != 1 || source == null)
            {
                return;
            }

            Element element = selected[0];
            // Picking from this same board links to the element instead of copying it.
            if (board == this)
            {
                PassReference(element.Id, source.Id);
                return;
            }

            // Grids and lines cannot receive anything, and a grid source goes only into a top
            // element, because the copied grid then takes that element's place.
            if (element.IsGrid || element.IsRow || element.IsColumn || (source.IsGrid && element.ParentElementId != null))
            {
                return;
            }

            MarkChanged(element);
            // Maps every element of the source tree on the other board to an id here: the source
            // itself, unless it is a grid, maps onto the selected element, and each other element
            // gets a new Guid so links inside the tree can be remapped.
            Dictionary<string, string> ids = board.Elements.Values.Where(item => board.IsInTree(item, source))
                .ToDictionary(item => item.Id, item => item == source && !source.IsGrid ? element.Id : Guid.NewGuid().ToString());
            // The selected element is emptied only when it takes the source's content; a grid
            // source is placed beside it and then replaces it.
            if (!source.IsGrid)
            {
                ClearContent(element);
            }

            foreach (KeyValuePair<string, string> pair in ids)
            {
                Element original = board.Elements[pair.Key];
                // Every part other than the source has its parent in the source tree, so its
                // parent id is always in the map; a copied grid becomes a top element.
                Element copy = pair.Value == element.Id ? element
                    : AddToBoard(new Element(original == source ? null : ids[original.ParentElementId], original.Type) { Id = pair.Value });
                copy.Content = original.Content;
                copy.Unit = original.Unit;
                copy.Operation = original.Operation;
                copy.DefaultRowOperation = original.DefaultRowOperation;
                copy.DefaultColumnOperation = original.DefaultColumnOperation;
                // The selected element keeps its own name unless it has none.
                if (copy != element || string.IsNullOrEmpty(element.Name))
                {
                    copy.Name = original.Name;
                }
                // Only links to elements inside the copied tree are carried over; links to
                // anything outside it are dropped.
                foreach (string id in original.Elements.Where(item => item != null && ids.ContainsKey(item)))
                {
                    copy.Elements.Add(ids[id]);
                }
                foreach (string id in original.ColumnElements.Where(item => item != null && ids.ContainsKey(item)))
                {
                    copy.ColumnElements.Add(ids[id]);
                }
                // A reference whose target lay outside the copied tree loses its operation and
                // keeps the copied content as a plain value.
                if (copy.IsReference && copy.Elements.Count == 0)
                {
                    copy.Operation = null;
                }
            }

            // A copied grid takes the selected element's position, the selected element is
            // removed, and the grid becomes the selection.
            if (source.IsGrid)
            {
                Element grid = FindElement(ids[source.Id]);
                grid.Offset = element.Offset;
                RemoveTree(element);
                SelectElement(grid);
                MarkChanged(grid);
            }
            UpdateValues();
        }

        #endregion

        #region Deleting

        public void DeleteElements(List<string> ids)
        {
            // Ids that are not on the board reach DeleteElement as null and are ignored.
            foreach (string id in ids)
            {
                DeleteElement(FindElement(id));
            }
        }

        /// <summary>
        /// Deletes the element with its parts: a cell is only emptied, an argument leaves its expression
        /// </summary>
        public void DeleteElement(Element element)
        {
            // Null elements and elements already removed, such as parts of a tree deleted earlier,
            // are ignored.
            if (element == null || !Elements.ContainsKey(element.Id))
            {
                return;
            }

            Element parent = FindElement(element.ParentElementId);
            // Marked before removal so its top element can still be found through the parent
            // chain.
            MarkChanged(element);
            if (element.IsCell)
            {
                // A cell stays in its grid and only loses its content and its name.
                ClearContent(element);
                element.Name = null;
            }
            else if (parent != null && (element.IsRow || element.IsColumn))
            {
                RemoveLine(parent, element);
            }
            else if (parent != null)
            {
                // An argument is removed without keeping its slot, so in a keyboard operation it
                // may leave the expression entirely.
                RemoveArgument(parent, element, false);
            }
            else
            {
                // A top element goes with its whole tree; references to it keep their last value.
                RemoveTree(element);
            }
            UpdateValues();
        }

        /// <summary>
        /// Deletes empty elements, and empty rows and columns of grids, unless they are selected or hold the selection
        /// </summary>
        public void ClearEmptyElements()
        {
            // A snapshot of the top elements, since deletions change the dictionary while looping.
            foreach (Element top in Elements.Values.Where(item => item.ParentElementId == null).ToList())
            {
                // An earlier deletion in this loop may already have removed this element.
                if (!Elements.ContainsKey(top.Id))
                {
                    continue;
                }

                if (top.IsGrid)
                {
                    // Rows and columns are read from a snapshot because RemoveLine edits the
                    // grid's lists.
                    foreach (Element line in top.Elements.Concat(top.ColumnElements).Select(item => FindElement(item)).Where(item => item != null).ToList())
                    {
                        // A line goes only when it is unnamed, not selected, not a drop target,
                        // and every cell is empty with nothing selected inside; a line with no
                        // cells counts as empty.
                        if (string.IsNullOrEmpty(line.Name) && !line.IsSelected && !line.IsDropTarget
                            && LineCells(line).All(cell => cell.IsEmptyElement && !HasSelection(cell)))
                        {
                            MarkChanged(line);
                            RemoveLine(top, line);
                        }
                    }

                    // A grid left with no rows or columns, no name and no selection is deleted as
                    // a whole.
                    if (top.Elements.Count == 0 && top.ColumnElements.Count == 0 && string.IsNullOrEmpty(top.Name) && !top.IsSelected)
                    {
                        DeleteElement(top);
                    }
                }
                else if (top.IsEmptyElement && !HasSelection(top))
                {
                    DeleteElement(top);
                }
            }
            UpdateValues();
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// Takes a dragged argument or cell off its parent as an expression of its own (a cell stays, emptied)
        /// </summary>
        public Element TakeChildElementOff(Element element)
        {
            // A null element answers null; top elements, rows and columns come back unchanged.
            Element parent = element == null ? null : FindElement(element.ParentElementId);
            if (parent == null || element.IsRow || element.IsColumn)
            {
                return element;
            }

            MarkChanged(element);
            Element top = element;
            if (element.IsCell)
            {
                // A cell cannot leave its grid, so its content moves into a new top expression and
                // the cell stays, emptied and deselected.
                top = NewElement(null, ElementTypes.Expression);
                TransferContent(element, top);
                element.SetSelectState(false, null);
            }
            else
            {
                // The argument's slot is filled with a new empty expression at the same index, and
                // the argument becomes a top element under its own id, so references to it keep
                // following it.
                parent.Elements[parent.Elements.IndexOf(element.Id)] = NewElement(parent.Id, ElementTypes.Expression).Id;
                element.ParentElementId = null;
            }

            // For a cell, the new expression starts where the cell was.
            top.Offset = element.Offset;
            MarkChanged(top);
            UpdateValues();
            return top;
        }

        /// <summary>
        /// Marks the target as the drop target of the dragged element if it can take it; answers whether it can
        /// </summary>
        public bool SetDropTarget(string targetId, string draggedId)
        {
            Element target = FindElement(targetId);
            // CanDrop refuses a null target, so an unknown target id only clears the flags.
            bool accepted = CanDrop(FindElement(draggedId), target);
            // Clears the flag on every element except the accepted target, or on all of them when
            // the drop is refused, so at most one drop target remains.
            foreach (Element element in Elements.Values.Where(item => item.IsDropTarget && (!accepted || item != target)).ToList())
            {
                element.IsDropTarget = false;
                MarkChanged(element);
            }

            if (accepted && !target.IsDropTarget)
            {
                target.IsDropTarget = true;
                MarkChanged(target);
            }
            return accepted;
        }

        public void MoveElement(string id, Point position)
        {
            Element element = FindElement(id);
            if (element != null)
            {
                // Only top elements take a position; a child is still marked so its top element is
                // redrawn.
                if (element.ParentElementId == null)
                {
                    element.Offset = position;
                }
                MarkChanged(element);
            }
        }

        /// <summary>
        /// Puts the dragged expression into the target: as a new argument of an expression, in place of a value or a cell's content,
        /// or into a new cell of a row or column
        /// </summary>
        public void DropElement(Element dragged, Element target)
        {
            // Drop target flags are cleared whether or not the drop succeeds.
            foreach (Element element in Elements.Values.Where(item => item.IsDropTarget))
            {
                element.IsDropTarget = false;
                MarkChanged(element);
            }

            if (!CanDrop(dragged, target))
            {
                return;
            }

            Element grid = FindElement(target.ParentElementId);
            // A row or column target gets a new cell past its end: dropping on row 1 of a grid
            // with 3 columns reads the cell at row 1, column 3, and ReadCell creates that column
            // with its cells.
            if (target.IsRow)
            {
                target = ReadCell(grid, grid.Elements.IndexOf(target.Id), grid.ColumnElements.Count);
            }
            else if (target.IsColumn)
            {
                target = ReadCell(grid, grid.Elements.Count, grid.ColumnElements.IndexOf(target.Id));
            }

            MarkChanged(target);
            // A target with a real operation takes the dragged expression as a new argument;
            // anything else gets the dragged content in place of its own, and the dragged element
            // leaves the board.
            if (target.Operation != null && !target.IsReference && !target.IsCell)
            {
                MarkChanged(dragged);
                dragged.ParentElementId = target.Id;
                target.AddChild(dragged);
            }
            else
            {
                MoveContent(dragged, target);
            }
            UpdateValues();
        }

        #endregion

        #region Grids

        /// <summary>
        /// Enter: makes a grid of the selected expressions (one a row) and goes on to a new row; in a grid goes on to the next row or column
        /// </summary>
        public void CreateGrid()
        {
            // GridAnchor lifts each selected argument to its top expression or cell, and Distinct
            // merges duplicates, so two arguments of one expression give one entry.
            List<Element> selected = SelectedElements.Select(GridAnchor).Distinct().ToList();
            if (selected.Count == 0)
            {
                return;
            }

            Element first = selected[0];
            // The first entry decides: a grid is itself, a cell, row or column finds its grid
            // through its parent, and a top expression has none.
            Element grid = first.IsGrid ? first : FindElement(first.ParentElementId);
            Element next;
            if (grid != null)
            {
                // A cell needs its column to know its row position; a cell no column lists stops
                // here.
                Element column = first.IsCell ? GetCellColumn(first) : null;
                if (first.IsCell && column == null)
                {
                    return;
                }

                // The next target is the cell below a cell (row index plus one in the same column,
                // so row 2, column 1 leads to row 3, column 1), the next row after a row, the next
                // column after a column, or a cell in a new last row for a grid; the read methods
                // create what is missing.
                next = first.IsCell ? ReadCell(grid, column.Elements.IndexOf(first.Id) + 1, grid.ColumnElements.IndexOf(column.Id))
                    : first.IsRow ? ReadRow(grid, grid.Elements.IndexOf(first.Id) + 1)
                    : first.IsColumn ? ReadColumn(grid, grid.ColumnElements.IndexOf(first.Id) + 1)
                    : ReadCell(grid, grid.Elements.Count, 0);
            }
            else
            {
                // Only top expressions in the selection become rows.
                List<Element> expressions = selected.Where(item => item.IsExpression).ToList();
                if (expressions.Count == 0)
                {
                    return;
                }

                grid = NewElement(null, ElementTypes.Grid);
                grid.Offset = expressions[0].Offset;
                // New rows and columns of a grid made here default to the operation registered as
                // "Addition".
                grid.DefaultRowOperation = Operation.Items["Addition"];
                grid.DefaultColumnOperation = Operation.Items["Addition"];
                for (int i = 0; i < expressions.Count; i++)
                {
                    // Expression i goes into the cell at row i, column 0, creating that row and
                    // the first column; its name moves to the row and its content to the cell, and
                    // MoveContent removes it from the board.
                    Element cell = ReadCell(grid, i, 0);
                    FindElement(grid.Elements[i]).Name = expressions[i].Name;
                    expressions[i].Name = null;
                    MoveContent(expressions[i], cell);
                }
                // Input goes on in the first column of the row after the last one.
                next = ReadCell(grid, expressions.Count, 0);
            }

            // The selection is reset to single mode with the next cell or line alone selected.
            RemoveSelection();
            SelectionMode = SelectionModes.Single;
            SelectElement(next);
            MarkChanged(grid);
            UpdateValues();
        }

        public Element ReadRow(Element grid, int index)
        {
            // Creates rows with their cells up to the index if needed; a null grid or a negative
            // index answers null.
            return ReadLine(grid, index, true, true);
        }

        public Element ReadColumn(Element grid, int index)
        {
            return ReadLine(grid, index, false, true);
        }

        public Element ReadCell(Element grid, int rowIndex, int columnIndex)
        {
            return ReadCell(grid, rowIndex, columnIndex, true);
        }

        /// <summary>
        /// The row, or a new one not put on the board (the grid's input row)
        /// </summary>
        public Element ReadRowWithoutCreation(Element grid, int index)
        {
            // Past the last row the answer is a detached line carrying the grid's default row
            // operation; nothing is added to the board or the grid.
            return ReadLine(grid, index, true, false);
        }

        public Element ReadColumnWithoutCreation(Element grid, int index)
        {
            return ReadLine(grid, index, false, false);
        }

        public Element ReadCellWithoutCreation(Element grid, int rowIndex, int columnIndex)
        {
            // A missing cell comes back as a new cell that is not on the board.
            return ReadCell(grid, rowIndex, columnIndex, false);
        }

        /// <summary>
        /// Sorts the grid's rows by the selected column's values (columns by a selected row's); cells without a number go last
        /// </summary>
        public void SortRowColumn(SortDirections direction)
        {
            // The first selected row or column drives the sort; a line whose grid is not found
            // does nothing.
            Element line = SelectedElements.FirstOrDefault(item => item.IsRow || item.IsColumn);
            Element grid = line == null ? null : FindElement(line.ParentElementId);
            if (grid == null)
            {
                return;
            }

            int sign = direction == SortDirections.Ascending ? 1 : -1;
            // Sorting by a column reorders the rows, sorting by a row reorders the columns.
            ObservableCollection<string> lines = line.IsColumn ? grid.Elements : grid.ColumnElements;
            // Cell i of the line belongs to crossing line i; numbers come first, ordered by value
            // times the sign. For values 3, empty, 1 ascending the keys give the order 2, 0, 1;
            // ties keep their old order because OrderBy is stable.
            List<int> order = Enumerable.Range(0, lines.Count).OrderBy(index => ReadNumber(line, index).HasValue ? 0 : 1)
                .ThenBy(index => sign * (ReadNumber(line, index) ?? 0)).ToList();
            // The same order is applied to the grid's line list and to every crossing line's
            // cells, so each cell stays aligned with its row and column.
            Reorder(lines, order);
            foreach (Element cross in (line.IsColumn ? grid.ColumnElements : grid.Elements).Select(item => FindElement(item)).Where(item => item != null))
            {
                Reorder(cross.Elements, order);
            }
            MarkChanged(grid);
            UpdateValues();
        }

        /// <summary>
        /// Inserts a new row before the selected row (column before the selected column) and selects it
        /// </summary>
        public void InsertBefore()
        {
            Element line = SelectedElements.FirstOrDefault(item => item.IsRow || item.IsColumn);
            Element grid = line == null ? null : FindElement(line.ParentElementId);
            if (grid != null)
            {
                // The index of the selected line is used so the new one goes before it and later
                // lines shift down.
                Element inserted = InsertLine(grid, line.IsRow, (line.IsRow ? grid.Elements : grid.ColumnElements).IndexOf(line.Id));
                RemoveSelection();
                SelectElement(inserted);
                UpdateValues();
            }
        }

        /// <summary>
        /// Gives the selected row's (column's) operation to all rows (columns) of its grid and to the new ones
        /// </summary>
        public void ApplyToAll()
        {
            Element line = SelectedElements.FirstOrDefault(item => item.IsRow || item.IsColumn);
            Element grid = line == null ? null : FindElement(line.ParentElementId);
            if (grid == null)
            {
                return;
            }

            // Every line of the same kind takes the operation, the selected line included.
            foreach (Element other in (line.IsRow ? grid.Elements : grid.ColumnElements).Select(item => FindElement(item)).Where(item => item != null))
            {
                other.Operation = line.Operation;
            }
            // The grid's default is updated too, so lines added later by InsertLine start with
            // this operation.
            if (line.IsRow)
            {
                grid.DefaultRowOperation = line.Operation;
            }
            else
            {
                grid.DefaultColumnOperation = line.Operation;
            }
            MarkChanged(grid);
            UpdateValues();
        }

        /// <summary>
        /// Copies the selected cell's expression to the other cells of its row or column; references to cells of the grid move along
        /// </summary>
        public void CopyFormulaForCells(ElementTypes type)
        {
            Element cell = SelectedElements.FirstOrDefault(item => item.IsCell);
            Element grid = cell == null ? null : FindElement(cell.ParentElementId);
            // GetCellRow and GetCellColumn answer null for a null cell, so the single check below
            // covers a missing cell too.
            Element row = GetCellRow(cell);
            Element column = GetCellColumn(cell);
            if (grid == null || row == null || column == null)
            {
                return;
            }

            // The template is read from the selected cell and stored on it, so all cells of the
            // line share it.
            cell.DefaultExpression = ReadDefaultExpression(cell, grid);
            // Row spreads across the cell's row; any other type spreads down its column.
            foreach (Element other in LineCells(type == ElementTypes.Row ? row : column).Where(item => item != cell).ToList())
            {
                ClearContent(other);
                // Shifts are the row and column index differences from the source cell: copying
                // from row 2 to row 5 gives a row shift of 3, so a relative reference to row 1
                // becomes a reference to row 4.
                WriteDefaultExpression(cell.DefaultExpression, other, grid,
                    grid.Elements.IndexOf(GetCellRow(other).Id) - grid.Elements.IndexOf(row.Id),
                    grid.ColumnElements.IndexOf(GetCellColumn(other).Id) - grid.ColumnElements.IndexOf(column.Id));
                other.DefaultExpression = cell.DefaultExpression;
            }
            MarkChanged(grid);
            UpdateValues();
        }

        public void ClearDefaultExpressions()
        {
            // Only drops the stored templates; nothing is marked or recomputed.
            foreach (Element element in Elements.Values.Where(item => item.DefaultExpression != null))
            {
                element.DefaultExpression = null;
            }
        }

        #endregion

        #region Saving

        public string Serialize()
        {
            // Every element, children included, is written one after another under a Board element
            // in dictionary order; Deserialize puts them back into the dictionary by Id.
            return Write(writer =>
            {
                writer.WriteStartElement("Board");
                // The invariant culture keeps the saved numbers readable on any locale.
                writer.WriteAttributeString("OffsetX", Convert.ToString(Offset.X, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("OffsetY", Convert.ToString(Offset.Y, CultureInfo.InvariantCulture));
                foreach (Element element in Elements.Values)
                {
                    element.Serialize(writer);
                }
                writer.WriteEndElement();
            });
        }

        public static Board Deserialize(string xmlData)
        {
            Board board = new Board();
            // Null or empty text gives a new empty board.
            if (string.IsNullOrEmpty(xmlData))
            {
                return board;
            }

            using (XmlReader reader = XmlReader.Create(new StringReader(xmlData), new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Board")
                    {
                        board.Offset = new Point(Convert.ToDouble(reader.GetAttribute("OffsetX") ?? "0", CultureInfo.InvariantCulture),
                            Convert.ToDouble(reader.GetAttribute("OffsetY") ?? "0", CultureInfo.InvariantCulture));
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Element")
                    {
                        Element element = new Element();
                        // ReadSubtree confines Element.Deserialize to this element, and disposing
                        // it leaves the outer reader at the element's end so the loop goes on
                        // after it.
                        using (XmlReader subtree = reader.ReadSubtree())
                        {
                            element.Deserialize(subtree);
                        }
                        // An element whose Id appears twice is replaced by the later one.
                        board.Elements[element.Id] = element;
                    }
                }
            }

            // Values are recomputed after loading, then the changed list is cleared so loading
            // does not count as an edit.
            board.UpdateValues();
            board.ChangedElements.Clear();
            return board;
        }

        /// <summary>
        /// One text holding the board, the history, the usage order of operations and units, and the settings
        /// </summary>
        public string Backup()
        {
            return Write(writer =>
            {
                writer.WriteStartElement("Backup");
                // WriteElementString escapes the nested XML, so the board and the history are
                // stored as text inside the backup.
                writer.WriteElementString("Board", Serialize());
                writer.WriteElementString("History", Settings.History.Serialize());
                writer.WriteElementString("OperationUnitPreferences", SerializeUnitOperationPreferences());
                writer.WriteStartElement("Settings");
                // The settings are attributes of one element; booleans are written as their
                // Convert text, which Convert.ToBoolean reads back in Restore.
                writer.WriteAttributeString("RoundingPrecision", Convert.ToString(Settings.RoundingPrecision, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("ConfirmationOnExit", Convert.ToString(Settings.ConfirmationOnExit));
                writer.WriteAttributeString("ShowWatchDemoOption", Convert.ToString(Settings.ShowWatchDemoOption));
                writer.WriteEndElement();
                writer.WriteEndElement();
            });
        }

        /// <summary>
        /// Brings back the history, the preferences and the settings of a backup, and answers its board
        /// </summary>
        public static Board Restore(string backup)
        {
            Dictionary<string, string> parts = new Dictionary<string, string>();
            // The reader is created without ignoring whitespace, unlike Deserialize.
            using (XmlReader reader = XmlReader.Create(new StringReader(backup)))
            {
                reader.MoveToContent();
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Settings")
                    {
                        // A missing attribute reads as 0 or false, because Convert turns a null
                        // string into those.
                        Settings.RoundingPrecision = Convert.ToInt32(reader.GetAttribute("RoundingPrecision"), CultureInfo.InvariantCulture);
                        Settings.ConfirmationOnExit = Convert.ToBoolean(reader.GetAttribute("ConfirmationOnExit"));
                        Settings.ShowWatchDemoOption = Convert.ToBoolean(reader.GetAttribute("ShowWatchDemoOption"));
                        // Read moves past the Settings start tag; an empty element has nothing
                        // more to skip.
                        reader.Read();
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.LocalName != "Backup")
                    {
                        // Any other element but the root is kept as text by its local name;
                        // ReadElementContentAsString also moves past it, which is why this branch
                        // does not call Read.
                        parts[reader.LocalName] = reader.ReadElementContentAsString();
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }

            string value;
            // A missing part gives null history text, and empty text for the preferences and the
            // board.
            Settings.History = History.Deserialize(parts.TryGetValue("History", out value) ? value : null);
            Settings.OperationUnitPreferences = parts.TryGetValue("OperationUnitPreferences", out value) ? value : string.Empty;
            // The usage times go back into the static registries before the board is parsed.
            DeserializeUnitOperationPreferences(Settings.OperationUnitPreferences);
            // The restored board text also becomes the current board setting, then it is parsed as
            // the answer.
            Settings.CurrentBoard = parts.TryGetValue("Board", out value) ? value : string.Empty;
            return Deserialize(Settings.CurrentBoard);
        }

        /// <summary>
        /// When operations, their groups, units, unit groups and constants were last used
        /// </summary>
        public static string SerializeUnitOperationPreferences()
        {
            return Write(writer =>
            {
                // One child element per item of the five registries that has been used at least
                // once.
                writer.WriteStartElement("Preferences");
                WriteUsage(writer, "Operation", Operation.Items.Values.Select(item => new KeyValuePair<string, DateTime>(item.Id, item.LastUsageTime)));
                WriteUsage(writer, "OperationGroup", OperationGroup.Items.Values.Select(item => new KeyValuePair<string, DateTime>(item.Id, item.LastUsageTime)));
                WriteUsage(writer, "Unit", ExpressionUnit.Items.Values.Select(item => new KeyValuePair<string, DateTime>(item.Id, item.LastUsageTime)));
                WriteUsage(writer, "UnitGroup", ExpressionUnitGroup.Items.Values.Select(item => new KeyValuePair<string, DateTime>(item.Id, item.LastUsageTime)));
                WriteUsage(writer, "Constant", Constant.Items.Values.Select(item => new KeyValuePair<string, DateTime>(item.Id, item.LastUsageTime)));
                writer.WriteEndElement();
            });
        }

        public static void DeserializeUnitOperationPreferences(string xmlData)
        {
            if (string.IsNullOrEmpty(xmlData))
            {
                return;
            }

            using (XmlReader reader = XmlReader.Create(new StringReader(xmlData)))
            {
                while (reader.Read())
                {
                    // Any element with an Id attribute counts; the Preferences root has none and
                    // is skipped.
                    string id = reader.NodeType == XmlNodeType.Element ? reader.GetAttribute("Id") : null;
                    if (id == null)
                    {
                        continue;
                    }

                    // The round-trip kind reads back the "o" format written by WriteUsage; a
                    // missing or malformed time throws and ends the read.
                    DateTime time = DateTime.Parse(reader.GetAttribute("LastUsageTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    // Ids no longer in their registry and unknown element names are ignored.
                    switch (reader.LocalName)
                    {
                        case "Operation":
                            if (Operation.Items.ContainsKey(id)) Operation.Items[id].LastUsageTime = time;
                            break;
                        case "OperationGroup":
                            if (OperationGroup.Items.ContainsKey(id)) OperationGroup.Items[id].LastUsageTime = time;
                            break;
                        case "Unit":
                            if (ExpressionUnit.Items.ContainsKey(id)) ExpressionUnit.Items[id].LastUsageTime = time;
                            break;
                        case "UnitGroup":
                            if (ExpressionUnitGroup.Items.ContainsKey(id)) ExpressionUnitGroup.Items[id].LastUsageTime = time;
                            break;
                        case "Constant":
                            if (Constant.Items.ContainsKey(id)) Constant.Items[id].LastUsageTime = time;
                            break;
                    }
                }
            }
        }

        private static void WriteUsage(XmlWriter writer, string name, IEnumerable<KeyValuePair<string, DateTime>> usages)
        {
            // Items never used still hold the default DateTime and are not written.
            foreach (KeyValuePair<string, DateTime> usage in usages.Where(item => item.Value != default(DateTime)))
            {
                writer.WriteStartElement(name);
                writer.WriteAttributeString("Id", usage.Key);
                writer.WriteAttributeString("LastUsageTime", usage.Value.ToString("o", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
        }

        private static string Write(Action<XmlWriter> write)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without a declaration the text can be nested inside another document, as Backup
            // does.
            settings.OmitXmlDeclaration = true;
            // The writer is disposed before the builder is read, which flushes everything it
            // wrote.
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                write(writer);
            }
            return sb.ToString();
        }

        #endregion

        #region Machinery

        private Element AddToBoard(Element element)
        {
            // An element with an Id already on the board replaces the old entry.
            Elements[element.Id] = element;
            return element;
        }

        private Element NewElement(string parentElementId, ElementTypes type)
        {
            // The element is keyed by the Id it is created with.
            return AddToBoard(new Element(parentElementId, type));
        }

        /// <summary>
        /// Puts the element's top element among the changed ones
        /// </summary>
        private void MarkChanged(Element element)
        {
            // A null element or a broken parent chain gives no top element and nothing is marked;
            // each top element is listed once.
            Element top = FindTopElement(element);
            if (top != null && !ChangedElements.Contains(top))
            {
                ChangedElements.Add(top);
            }
        }

        /// <summary>
        /// A reference shows its target highlighted while selected
        /// </summary>
        private void MarkSelectionChanged(Element element)
        {
            MarkChanged(element);
            if (element.IsReference)
            {
                // FindElement answers null for a missing target, which MarkChanged skips.
                foreach (string id in element.Elements)
                {
                    MarkChanged(FindElement(id));
                }
            }
        }

        /// <summary>
        /// Recounts every value (arguments first), marking the elements whose value or unit changed
        /// </summary>
        private void UpdateValues()
        {
            // The shared set makes each element computed once per pass, and the snapshot keeps the
            // loop safe while values change.
            HashSet<string> updated = new HashSet<string>();
            foreach (Element element in Elements.Values.ToList())
            {
                UpdateValue(element, updated);
            }
        }

        private void UpdateValue(Element element, HashSet<string> updated)
        {
            // An element already in the set is done or being computed, which also stops a loop of
            // links from recursing forever.
            if (element == null || !updated.Add(element.Id))
            {
                return;
            }

            // Arguments, reference targets and a line's cells all sit in Elements, so each is
            // computed before the element that reads them.
            foreach (string id in element.Elements.ToList())
            {
                UpdateValue(FindElement(id), updated);
            }

            // The old content and unit are kept to tell whether anything changed.
            string content = element.Content;
            ExpressionUnit unit = element.Unit;
            try
            {
                element.UpdateValue(Elements);
            }
            catch
            {
                // Any exception while computing turns the content into the error result instead of
                // stopping the pass.
                element.Content = Settings.ErrorResult;
            }

            // Only elements whose content or unit changed are marked; units are compared by
            // reference.
            if (content != element.Content || unit != element.Unit)
            {
                MarkChanged(element);
            }
        }

        /// <summary>
        /// Whether the value of element follows the value of other (through its arguments, cells and references)
        /// </summary>
        private bool DependsOn(Element element, Element other)
        {
            // A depth-first walk over the Elements lists, which hold arguments, line cells and
            // reference targets; the visited set stops loops. If A references B and C is an
            // argument of B, then DependsOn(A, C) is true.
            HashSet<string> visited = new HashSet<string>();
            Stack<Element> stack = new Stack<Element>();
            stack.Push(element);
            while (stack.Count > 0)
            {
                Element current = stack.Pop();
                if (current == null || !visited.Add(current.Id))
                {
                    continue;
                }
                if (current == other)
                {
                    return true;
                }
                foreach (string id in current.Elements)
                {
                    stack.Push(FindElement(id));
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the element is root or one of its parts
        /// </summary>
        private bool IsInTree(Element element, Element root)
        {
            // Climbs the parent chain from the element, capped like FindTopElement so a looping
            // chain ends.
            int depth = 0;
            while (element != null && depth++ <= Elements.Count)
            {
                if (element == root)
                {
                    return true;
                }
                element = FindElement(element.ParentElementId);
            }
            return false;
        }

        private bool HasSelection(Element root)
        {
            // Scans every element on the board.
            return Elements.Values.Any(item => item.IsSelected && IsInTree(item, root));
        }

        /// <summary>
        /// An element holding a value that can be typed: not a grid, row or column, nor an expression with an operation (a reference may be replaced)
        /// </summary>
        private static bool IsValueElement(Element element)
        {
            // Cells and plain expressions qualify; an element with a non-reference operation holds
            // arguments, not a typed value.
            return !element.IsGrid && !element.IsRow && !element.IsColumn && (element.Operation == null || element.IsReference);
        }

        /// <summary>
        /// The expression the element is an argument of (null for top elements, cells, rows and columns)
        /// </summary>
        private Element ArgumentParent(Element element)
        {
            Element parent = FindElement(element.ParentElementId);
            return parent != null && parent.Operation != null && !parent.IsReference && !parent.IsGrid && !parent.IsRow && !parent.IsColumn ? parent : null;
        }

        /// <summary>
        /// The top expression or the cell the element belongs to (rows, columns and grids stay themselves)
        /// </summary>
        private Element GridAnchor(Element element)
        {
            Element parent;
            // Climbs only through expressions and stops below a grid, so an argument inside a cell
            // ends at that cell.
            while (element.IsExpression && (parent = FindElement(element.ParentElementId)) != null && !parent.IsGrid)
            {
                element = parent;
            }
            return element;
        }

        private static string AppendToNumber(string number, string content)
        {
            string separator = Settings.UICulture.NumberFormat.NumberDecimalSeparator;
            // Both "." and "," mean the decimal separator of the UI culture.
            if (content == "." || content == ",")
            {
                content = separator;
            }

            if (content == separator)
            {
                // A second separator is ignored, and a leading one gets a zero: "" becomes "0.",
                // "-" becomes "-0.".
                return number.Contains(separator) ? number : (number.Length == 0 || number == "-" ? number + "0" : number) + separator;
            }
            // A lone zero is replaced by the digit: "0" then "7" gives "7", "-0" then "7" gives
            // "-7"; "0.5" is kept as it is.
            return (number == "0" || number == "-0" ? number.Substring(0, number.Length - 1) : number) + content;
        }

        private static string RemoveLastCharacter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            // A trailing Environment.NewLine is removed whole, otherwise one character.
            return text.Substring(0, text.Length - (text.EndsWith(Environment.NewLine) ? Environment.NewLine.Length : 1));
        }

        /// <summary>
        /// Single selected element: joins a keyboard operation by natural priority (a higher priority operation takes
        /// the last argument), otherwise it becomes the operation's first argument; the first empty argument gets selected
        /// </summary>
        private bool ApplyOperation(Element element, Operation operation)
        {
            // A grid cannot become an argument.
            if (element.IsGrid)
            {
                return false;
            }

            bool between = operation.Layout == OperationLayouts.BetweenArguments;
            Element target = element;
            Element parent;
            // Climbs while the target is the last argument of a keyboard parent whose operation is
            // the same or has at least the new one's priority. With the caret on 3 in 2*3, adding
            // + climbs to 2*3 when multiplication has the higher priority; in 2+3, adding * stays
            // on 3.
            while (between && (parent = ArgumentParent(target)) != null && parent.Operation.Layout == OperationLayouts.BetweenArguments
                && parent.Elements.LastOrDefault() == target.Id && (parent.Operation == operation || parent.Operation.Priority >= operation.Priority))
            {
                target = parent;
            }

            Element selection;
            // The same operation with room left appends a new empty argument: 2+3 followed by +
            // gives 2+3+_.
            if (between && target.Operation == operation && target.Elements.Count < operation.MaxNumberOfArguments)
            {
                selection = NewElement(target.Id, ElementTypes.Expression);
                target.AddChild(selection);
            }
            else
            {
                // Otherwise the target's content moves into a new inner argument and the target
                // takes the operation; the target keeps its id, so references to it now follow the
                // whole new expression.
                Element inner = NewElement(target.Id, ElementTypes.Expression);
                TransferContent(target, inner);
                target.Operation = operation;
                target.AddChild(inner);
                // An operation taking more than one argument gets at least two, so one empty slot
                // is ready for input.
                FillArguments(target, operation.MaxNumberOfArguments > 1 ? 2 : 1);
                selection = FirstEmptyArgument(target) ?? target;
            }

            RemoveSelection();
            SelectionMode = SelectionModes.Single;
            SelectElement(selection);
            MarkChanged(target);
            return true;
        }

        /// <summary>
        /// Several selected elements become the arguments of a new expression: top expressions move in, others are referenced
        /// </summary>
        private bool GroupSelection(List<Element> selected, Operation operation)
        {
            List<Element> arguments = selected.Where(item => !item.IsGrid).ToList();
            // Grids are dropped; too many remaining elements, or none, leave everything unchanged.
            if (arguments.Count == 0 || arguments.Count > operation.MaxNumberOfArguments)
            {
                return false;
            }

            Element top = FindTopElement(arguments[0]);
            Element group = NewElement(null, ElementTypes.Expression);
            // A top-element argument gives its position to the group; a nested one puts the group
            // 20 below its top element.
            group.Offset = top == arguments[0] ? top.Offset : new Point(top.Offset.X, top.Offset.Y + top.Height + 20);
            group.Operation = operation;
            // The selection is cleared before the arguments change parents.
            RemoveSelection();
            foreach (Element argument in arguments)
            {
                // Top elements move into the group; nested elements stay where they are and are
                // linked through new reference arguments, keeping selection order.
                if (argument.ParentElementId == null)
                {
                    MarkChanged(argument);
                    argument.ParentElementId = group.Id;
                    group.AddChild(argument);
                }
                else
                {
                    Element reference = NewElement(group.Id, ElementTypes.Expression);
                    reference.Operation = Operation.Items["Reference"];
                    reference.Elements.Add(argument.Id);
                    group.AddChild(reference);
                }
            }

            // Tops the group up to the operation's minimum.
            FillArguments(group, 1);
            SelectionMode = SelectionModes.Single;
            SelectElement(FirstEmptyArgument(group) ?? group);
            MarkChanged(group);
            return true;
        }

        /// <summary>
        /// Adds empty arguments up to what the operation needs (at least the given count, if the operation takes that many)
        /// </summary>
        private void FillArguments(Element element, int count)
        {
            // The operation's minimum and its named argument count are never undercut: minimum 2
            // with count 1 gives 2 arguments.
            count = Math.Max(Math.Max(element.Operation.MinNumberOfArguments, element.Operation.Arguments.Count), count);
            while (element.Elements.Count < count)
            {
                element.AddChild(NewElement(element.Id, ElementTypes.Expression));
            }
        }

        private Element FirstEmptyArgument(Element element)
        {
            // Only the element's own children count, not reference targets, and only those without
            // an operation or content.
            return element.Elements.Select(item => FindElement(item))
                .FirstOrDefault(item => item != null && item.ParentElementId == element.Id && item.Operation == null && string.IsNullOrEmpty(item.Content));
        }

        /// <summary>
        /// Removes an argument: a keyboard operation's argument leaves (an expression left with one argument becomes it),
        /// otherwise (or to keep the slot) an empty argument takes its place; answers the element to select next
        /// </summary>
        private Element RemoveArgument(Element parent, Element child, bool keepSlot)
        {
            // The index is taken first because RemoveTree drops the child's id from the parent's
            // list.
            int index = parent.Elements.IndexOf(child.Id);
            RemoveTree(child);
            // The slot is kept when asked, for operations that are not keyboard operations, and
            // for those with named arguments; the empty expression goes back at the old index,
            // clamped to the list.
            if (keepSlot || parent.Operation.Layout != OperationLayouts.BetweenArguments || parent.Operation.Arguments.Count > 0)
            {
                Element empty = NewElement(parent.Id, ElementTypes.Expression);
                parent.Elements.Insert(Math.Min(Math.Max(index, 0), parent.Elements.Count), empty.Id);
                return empty;
            }

            // Removing 3 from 2+3 leaves 2: the parent takes its content, the 2 leaves the board,
            // and the parent is selected.
            if (parent.Elements.Count == 1)
            {
                Element only = FindElement(parent.Elements[0]);
                parent.Elements.Clear();
                parent.Operation = null;
                MoveContent(only, parent);
                return parent;
            }

            if (parent.Elements.Count == 0)
            {
                parent.Operation = null;
                return parent;
            }
            // Otherwise the previous argument is selected, or the first when the first was
            // removed.
            return FindElement(parent.Elements[Math.Max(index - 1, 0)]);
        }

        /// <summary>
        /// Removes the element and its parts from the board; references to them keep their last value
        /// </summary>
        private void RemoveTree(Element root)
        {
            // Everything whose parent chain reaches the root, the root included.
            List<Element> removed = Elements.Values.Where(item => IsInTree(item, root)).ToList();
            foreach (Element element in removed)
            {
                Elements.Remove(element.Id);
            }

            HashSet<string> ids = new HashSet<string>(removed.Select(item => item.Id));
            foreach (Element element in Elements.Values)
            {
                // References into the removed tree become plain values that keep their last
                // computed content.
                if (element.IsReference && element.Elements.Any(ids.Contains))
                {
                    element.Operation = null;
                    element.Elements.Clear();
                    MarkChanged(element);
                }
                // The removed ids are dropped from every remaining list so no link points off the
                // board.
                foreach (string id in element.Elements.Where(ids.Contains).ToList())
                {
                    element.Elements.Remove(id);
                }
                foreach (string id in element.ColumnElements.Where(ids.Contains).ToList())
                {
                    element.ColumnElements.Remove(id);
                }
            }
        }

        /// <summary>
        /// Empties the element: no value, unit, operation or arguments
        /// </summary>
        private void ClearContent(Element element)
        {
            // Only children this element owns are removed; reference targets share the list but
            // have another parent and stay.
            foreach (Element child in element.Elements.Select(item => FindElement(item)).Where(item => item != null && item.ParentElementId == element.Id).ToList())
            {
                RemoveTree(child);
            }
            element.Elements.Clear();
            element.Operation = null;
            element.Content = string.Empty;
            element.Unit = null;
        }

        /// <summary>
        /// Moves value, unit, operation and arguments from one element to another, leaving the first empty
        /// </summary>
        private void TransferContent(Element from, Element to)
        {
            // The receiver is emptied first, its own children removed.
            ClearContent(to);
            to.Content = from.Content;
            to.Unit = from.Unit;
            to.Operation = from.Operation;
            foreach (string id in from.Elements)
            {
                to.Elements.Add(id);
                Element child = FindElement(id);
                // Only owned children are moved to the new parent; a listed reference target keeps
                // its parent. The child ids do not change.
                if (child != null && child.ParentElementId == from.Id)
                {
                    child.ParentElementId = to.Id;
                }
            }
            from.Elements.Clear();
            from.Operation = null;
            from.Content = string.Empty;
            from.Unit = null;
        }

        /// <summary>
        /// Puts an element in place of another's content: its references, name and selection pass to the other, and it leaves the board
        /// </summary>
        private void MoveContent(Element from, Element to)
        {
            TransferContent(from, to);
            // References to the moved element now point to its new place; the receiver is left out
            // so it never references itself.
            foreach (Element reference in Elements.Values.Where(item => item != to && item.IsReference && item.Elements.Contains(from.Id)).ToList())
            {
                reference.Elements[reference.Elements.IndexOf(from.Id)] = to.Id;
            }
            // Cells do not take names.
            if (string.IsNullOrEmpty(to.Name) && !to.IsCell)
            {
                to.Name = from.Name;
            }
            if (from.IsSelected && !to.IsSelected)
            {
                // The selection passes on with the same select order.
                to.SetSelectState(true, from.SelectOrder);
            }
            // Marked before removal so its top element can still be found; after the transfer it
            // has no children, so only the element itself is removed.
            MarkChanged(from);
            RemoveTree(from);
        }

        private void RemoveUnit(Element element)
        {
            element.Unit = null;
            MarkChanged(element);
            // Follows a line's cells and the element's own arguments, not reference targets.
            foreach (Element child in LineCells(element).Concat(element.Elements.Select(item => FindElement(item))
                .Where(item => item != null && item.ParentElementId == element.Id)).ToList())
            {
                RemoveUnit(child);
            }
        }

        private bool CanDrop(Element dragged, Element target)
        {
            // Only top expressions can be dropped, never onto a grid, onto themselves or their
            // parts, or onto something whose value the dragged expression already follows, which
            // would make a loop.
            if (dragged == null || target == null || dragged.ParentElementId != null || !dragged.IsExpression || target.IsGrid
                || IsInTree(target, dragged) || DependsOn(dragged, target))
            {
                return false;
            }
            // Cells, lines, plain values and references always accept; an expression with an
            // operation accepts only while it has room and no named argument list.
            return target.IsCell || target.IsRow || target.IsColumn || target.Operation == null || target.IsReference
                || (target.Elements.Count < target.Operation.MaxNumberOfArguments && target.Operation.Arguments.Count == 0);
        }

        #endregion

        #region Grid machinery

        /// <summary>
        /// The cells of a row or column (nothing for other elements)
        /// </summary>
        private IEnumerable<Element> LineCells(Element line)
        {
            if (!line.IsRow && !line.IsColumn)
            {
                return Enumerable.Empty<Element>();
            }
            // Ids not on the board are skipped, and the list is a snapshot the callers can edit
            // around.
            return line.Elements.Select(item => FindElement(item)).Where(item => item != null).ToList();
        }

        private Element GetCellLine(Element cell, bool isRow)
        {
            Element grid = cell == null ? null : FindElement(cell.ParentElementId);
            if (grid == null)
            {
                return null;
            }
            // A cell does not store its row or column, so the grid's lines are searched for the
            // one that lists it.
            return (isRow ? grid.Elements : grid.ColumnElements).Select(item => FindElement(item))
                .FirstOrDefault(item => item != null && item.Elements.Contains(cell.Id));
        }

        private Element ReadLine(Element grid, int index, bool isRow, bool create)
        {
            if (grid == null || index < 0)
            {
                return null;
            }

            ObservableCollection<string> lines = isRow ? grid.Elements : grid.ColumnElements;
            // Past the end without creation, a detached line with the grid's default operation is
            // answered and nothing is added.
            if (index >= lines.Count && !create)
            {
                return new Element(grid.Id, isRow ? ElementTypes.Row : ElementTypes.Column)
                {
                    Operation = isRow ? grid.DefaultRowOperation : grid.DefaultColumnOperation
                };
            }

            // Creates every missing line up to the index: with 2 rows, index 4 adds rows 2, 3 and
            // 4, each with cells for every column.
            while (lines.Count <= index)
            {
                InsertLine(grid, isRow, lines.Count);
            }
            return FindElement(lines[index]);
        }

        private Element ReadCell(Element grid, int rowIndex, int columnIndex, bool create)
        {
            Element row = ReadLine(grid, rowIndex, true, create);
            Element column = ReadLine(grid, columnIndex, false, create);
            if (row == null || column == null)
            {
                return null;
            }

            // A cell's position in its row's list is its column index.
            Element cell = columnIndex < row.Elements.Count ? FindElement(row.Elements[columnIndex]) : null;
            if (cell == null)
            {
                // A missing cell is created; only with creation does it join the board and get
                // inserted into its row and column at matching positions.
                cell = new Element(grid.Id, ElementTypes.Cell);
                if (create)
                {
                    AddToBoard(cell);
                    row.InsertChild(cell, columnIndex);
                    column.InsertChild(cell, rowIndex);
                }
            }
            return cell;
        }

        /// <summary>
        /// Inserts a row (column) with its cells at the index; it carries the grid's default operation for rows (columns)
        /// </summary>
        private Element InsertLine(Element grid, bool isRow, int index)
        {
            Element line = NewElement(grid.Id, isRow ? ElementTypes.Row : ElementTypes.Column);
            // A new line starts with the grid's default operation for its kind.
            line.Operation = isRow ? grid.DefaultRowOperation : grid.DefaultColumnOperation;
            (isRow ? grid.Elements : grid.ColumnElements).Insert(index, line.Id);
            // One new cell per crossing line, listed in the new line in crossing order and
            // inserted at the index into each crossing line, so positions stay aligned.
            foreach (Element cross in (isRow ? grid.ColumnElements : grid.Elements).Select(item => FindElement(item)).Where(item => item != null).ToList())
            {
                Element cell = NewElement(grid.Id, ElementTypes.Cell);
                line.Elements.Add(cell.Id);
                if (index <= cross.Elements.Count)
                {
                    cross.Elements.Insert(index, cell.Id);
                }
                else
                {
                    cross.InsertChild(cell, index);
                }
            }
            MarkChanged(grid);
            return line;
        }

        /// <summary>
        /// Removes a row (column) with its cells
        /// </summary>
        private void RemoveLine(Element grid, Element line)
        {
            // The index is needed first to remove the matching cell from each crossing line.
            int index = (line.IsRow ? grid.Elements : grid.ColumnElements).IndexOf(line.Id);
            foreach (Element cross in (line.IsRow ? grid.ColumnElements : grid.Elements).Select(item => FindElement(item)).Where(item => item != null))
            {
                if (index >= 0 && index < cross.Elements.Count)
                {
                    cross.Elements.RemoveAt(index);
                }
            }
            // The cells are removed first, then the line; references to any of them keep their
            // last value.
            foreach (Element cell in LineCells(line).ToList())
            {
                RemoveTree(cell);
            }
            RemoveTree(line);
        }

        private double? ReadNumber(Element line, int index)
        {
            double value;
            Element cell = index < line.Elements.Count ? FindElement(line.Elements[index]) : null;
            // Reads the cell at the position with the UI culture; a missing cell or non-number
            // answers null.
            return cell != null && double.TryParse(cell.Content, NumberStyles.Any, Settings.UICulture, out value) ? value : (double?)null;
        }

        private static void Reorder(ObservableCollection<string> list, List<int> order)
        {
            // The order lists old positions in their new sequence: [a, b, c] with order 2, 0, 1
            // becomes [c, a, b]; positions past the list's end are skipped.
            List<string> items = order.Where(index => index < list.Count).Select(index => list[index]).ToList();
            list.Clear();
            foreach (string item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Describes a cell's expression: numbers, operations with their arguments, and references (relative ones to cells of the same grid)
        /// </summary>
        private CellDefaultExpression ReadDefaultExpression(Element element, Element grid)
        {
            CellDefaultExpression expression = new CellDefaultExpression();
            expression.Operation = element.Operation;
            if (element.IsReference)
            {
                Element target = FindElement(element.Elements.FirstOrDefault());
                expression.RelativeElementId = target == null ? null : target.Id;
                // A reference to a cell of the same grid is Relative and moves when copied; any
                // other reference stays fixed to its target.
                expression.Type = target != null && target.IsCell && target.ParentElementId == grid.Id ? DefaultExpressionValueType.Relative : DefaultExpressionValueType.Reference;
            }
            else
            {
                expression.Type = DefaultExpressionValueType.Number;
                // Only a plain value keeps its content; an operation keeps its arguments, read
                // recursively.
                expression.Value = element.Operation == null ? element.Content : null;
                expression.Unit = element.Unit;
                foreach (Element argument in element.Elements.Select(item => FindElement(item)).Where(item => item != null))
                {
                    expression.Arguments.Add(ReadDefaultExpression(argument, grid));
                }
            }
            return expression;
        }

        /// <summary>
        /// Writes a described expression into an empty element, relative references shifted by the given rows and columns
        /// </summary>
        private void WriteDefaultExpression(CellDefaultExpression expression, Element element, Element grid, int rowShift, int columnShift)
        {
            Element target = FindElement(expression.RelativeElementId);
            // A relative target is found by its own row and column indexes plus the shifts: row 1,
            // column 0 with a row shift of 2 reads row 3, column 0; positions outside the grid
            // give no target.
            if (expression.Type == DefaultExpressionValueType.Relative && target != null)
            {
                Element row = GetCellRow(target);
                Element column = GetCellColumn(target);
                int rowIndex = row == null ? -1 : grid.Elements.IndexOf(row.Id) + rowShift;
                int columnIndex = column == null ? -1 : grid.ColumnElements.IndexOf(column.Id) + columnShift;
                target = rowIndex >= 0 && columnIndex >= 0 && rowIndex < grid.Elements.Count && columnIndex < grid.ColumnElements.Count
                    ? ReadCell(grid, rowIndex, columnIndex) : null;
            }

            if (expression.Type != DefaultExpressionValueType.Number)
            {
                // A reference is written only to an existing target that does not already follow
                // this element; otherwise the element stays empty.
                if (target != null && !DependsOn(target, element))
                {
                    element.Operation = Operation.Items["Reference"];
                    element.Elements.Add(target.Id);
                }
                return;
            }

            // Numbers and operations are rebuilt with the same value, unit and operation, and
            // their arguments recursively with the same shifts.
            element.Content = expression.Value ?? string.Empty;
            element.Unit = expression.Unit;
            element.Operation = expression.Operation;
            foreach (CellDefaultExpression argument in expression.Arguments)
            {
                Element child = NewElement(element.Id, ElementTypes.Expression);
                element.AddChild(child);
                WriteDefaultExpression(argument, child, grid, rowShift, columnShift);
            }
        }

        #endregion
    }
}
