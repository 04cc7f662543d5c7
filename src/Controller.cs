/*
 * Routes the board page's UI events into the shared Board model and keeps the canvas in step with
 * it. Keyboard, tap, drag, history, scroller and option handlers change Controller.Board, set
 * CurrentAction, and then usually call OnBoardChanged. OnBoardChanged clears default expressions
 * and runs UpdateBoard, which syncs canvas controls with Board.ChangedElements. It then refreshes
 * the keyboard, history, video list and scroller, and pans the board so the newest selected
 * element stays on screen. Static state carries context between these calls: CurrentAction,
 * DragDirection, DraggedElementId and BoardElementsMapping. The same class also writes spreadsheet
 * XML for export and builds the scroller lists for operations, units, constants and options.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Constants;
using Blackboard_Calculator_WP7.Controls;
using Blackboard_Calculator_WP7.Operations;
using Blackboard_Calculator_WP7.TextResources;
using Blackboard_Calculator_WP7.Units;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Xml;
namespace Blackboard_Calculator_WP7
{
    /// <summary>
    /// Every member is static, so the model, the page reference and the interaction state are
    /// shared by the whole process. Handlers depend on each other's side effects on this shared
    /// state, so the order of calls within a handler matters.
    /// </summary>
    public static class Controller
    {
        // maps element IDs to FrameworkElements with the same name as the IDs (helpful for dragging purposes)
        public static Dictionary<string, FrameworkElement> BoardElementsMapping = new Dictionary<string, FrameworkElement>();

        /// <summary>
        /// Milliseconds that KeyboardContentButtonClicked measured for its last keyboard mode
        /// change, content write and empty-element clearing. It is overwritten on each content key
        /// press and is not assigned elsewhere in this class.
        /// </summary>
        public static double EstimationTimeNeeded = 0;
        public static double RedrawTimeNeeded = 0;
        
        /// <summary>
        /// Inside this class, the bare name Board resolves two ways. Board.Deserialize calls the
        /// static method of the Board type, while Board.Elements, Board.FindElement and similar
        /// calls use this field. Both refer to the same model that Controller.Board names.
        /// </summary>
        public static Board Board;
        /// <summary>
        /// Read by OnBoardChanged and MoveBoardToKeepFocusedElementVisible. Its default value, like
        /// DragBoard, skips the keep-visible pan, so a handler must set it before calling
        /// OnBoardChanged for that pan to happen.
        /// </summary>
        public static InteractionTypes CurrentAction { get; set; }
        /// <summary>
        /// Set by BoardDragDelta and reset to Static at the end of OnBoardChanged. The keep-visible
        /// pan therefore sees a drag direction only during the refresh that directly follows the
        /// drag.
        /// </summary>
        public static DragDirections DragDirection { get; set; }
        
        #region Main UI

        /// <summary>
        /// Gets if the device should be used in dark theme mode.
        /// </summary>
        public static bool IsDarkTheme
        {
            // Both checks are needed: if the resource key is missing, the result is false without
            // attempting the Visibility cast on a null lookup.
            get
            {
                // determines if a dark mode is to be used
                return Application.Current.Resources.Contains("PhoneDarkThemeVisibility") && (Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible;
            }
        }

        #region Properties

        // main page
        public static MainPage BoardPage { get; set; }
        /// <summary>
        /// Gets and sets the ID of the element currently being dragged.
        /// </summary>
        public static string DraggedElementId { get; set; }

        /// <summary>
        /// Indicates if the alpabetic keyboard's ABC button has been pressed once.
        /// <para>If it has been pressed twice within a short time, a new line has to be started.</para>
        /// </summary>
        public static bool IsAlphabeticKeyButtonPressedOnce { get; set; }

        #endregion

        #region static constructor

        /// <summary>
        /// Runs once, before the first use of any Controller member. The board is rebuilt from the
        /// serialized Settings.CurrentBoard first, because the unit and operation preferences are
        /// then applied to that freshly created instance.
        /// </summary>
        static Controller()
        {
            // set element preferences
            Board = Board.Deserialize(Settings.CurrentBoard);
            Board.DeserializeUnitOperationPreferences(Settings.OperationUnitPreferences);
        }

        #endregion

        #region Event handlers

        #region Keyboard buttons

        /// <summary>
        /// Two consecutive presses from the alphabetic keyboard work as a toggle. The first press
        /// writes a line break into the selected element's name and sets
        /// IsAlphabeticKeyButtonPressedOnce. A second press while the flag is still set removes
        /// that line break with a name-mode back press and then creates a grid. Any alphabetic key
        /// in between clears the flag through AlphabeticKeyboardContentButtonClicked.
        /// </summary>
        public static void KeyboardGroupButtonClicked(bool comesFromAlphabetic)
        {
            // Trace: the flag is false and comesFromAlphabetic is true, so this branch runs. It
            // calls AlphabeticKeyboardContentButtonClicked, which resets the flag to false, so the
            // flag is set to true only after that call returns.
            if (comesFromAlphabetic && !IsAlphabeticKeyButtonPressedOnce)
            {
                Controller.AlphabeticKeyboardContentButtonClicked(Environment.NewLine);
                IsAlphabeticKeyButtonPressedOnce = true;

                CurrentAction = InteractionTypes.CreateElement;
                Controller.Board.ClearEmptyElements();
                Controller.OnBoardChanged();
            }
            else
            {
                if (comesFromAlphabetic)
                {
                    // Undoes the line break written by the first press before the grid is made, so
                    // the name does not keep a trailing new line.
                    Controller.KeyboardBackButtonClicked(KeyboardModes.Name);
                }
                // A press from the non-alphabetic keyboard reaches here directly and creates a
                // grid without touching the name.
                Controller.Board.CreateGrid();

                CurrentAction = InteractionTypes.CreateElement;
                Controller.Board.ClearEmptyElements();
                Controller.OnBoardChanged();
            }
        }

        // handles regular buttons = numbers, operations
        public static void KeyboardContentButtonClicked(string content)
        {
            // write to content
            DateTime start = DateTime.Now;

            // The keyboard mode must be switched before WriteContent, because that mode decides
            // whether the text goes to the element's content or to its name.
            Controller.Board.ChangeKeyboardMode(KeyboardModes.Content);
            Controller.Board.WriteContent(content);

            Controller.Board.ClearEmptyElements();

            DateTime end = DateTime.Now;
            // Example: if start is at 0 ms and end at 35 ms, the stored estimate is 35. The timing
            // ends before OnBoardChanged, so redraw time is not included.
            EstimationTimeNeeded = (end - start).TotalMilliseconds;

            CurrentAction = InteractionTypes.ChangeElementContent;
            Controller.OnBoardChanged();
        }

        // handles Ref button
        public static void KeyboardReferenceButtonClicked()
        {
            List<Element> selectedElements = Controller.Board.SelectedElements;
            // A reference can only be passed from exactly one selected element. With no selection
            // or several selections, nothing happens and the history stays hidden.
            if (selectedElements.Count() == 1)
            {
                // OnBoardChanged is deliberately not called here, because it resets ActionMode to
                // InsertElement. The AddReference mode must survive until TapOnElement receives
                // the target tap.
                Controller.Board.ChangeActionMode(ActionModes.AddReference);

                // show history
                Controller.BoardPage.History.ShowHistory();
            }
        }

        public static void AlphabeticKeyboardContentButtonClicked(string content)
        {
            // write to name
            Controller.Board.ChangeKeyboardMode(KeyboardModes.Name);
            Controller.Board.WriteContent(content);

            // Any typed letter breaks the ABC double-press sequence, so a later ABC press starts
            // over with a new line instead of creating a grid.
            Controller.IsAlphabeticKeyButtonPressedOnce = false;

            CurrentAction = InteractionTypes.ChangeElementName;
            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void KeyboardSignButtonClicked()
        {
            Controller.Board.ChangeSign();

            CurrentAction = InteractionTypes.ChangeElementContent;
            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void KeyboardFormulaButtonClicked()
        {
            // LoadScrollerUnitOperationsData branches on this ActionMode to decide between
            // operation and unit lists. No refresh follows, because OnBoardChanged would reset the
            // mode before the user picks an item.
            Controller.Board.ActionMode = ActionModes.InsertOperation;
            Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.UnitOperationsData, null);
        }

        public static void KeyboardUnitButtonClicked()
        {
            // Same pattern as the formula button, but the scroller lists unit groups filtered by
            // GetAllowedUnitGroups.
            Controller.Board.ActionMode = ActionModes.InsertUnit;
            Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.UnitOperationsData, null);
        }

        public static void KeyboardBackButtonClicked(KeyboardModes keyboardMode)
        {
            // The mode passed in decides whether DeleteContent removes from the content or from
            // the name. KeyboardGroupButtonClicked passes Name to remove its line break.
            Controller.Board.ChangeKeyboardMode(keyboardMode);
            Controller.Board.DeleteContent();

            CurrentAction = InteractionTypes.ChangeElementContent;
            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void KeyboardBackButtonHeld()
        {
            // The selected ids are copied into a list first, so the deletion does not enumerate
            // the selection while it is changing. Every selected element is deleted, including
            // when several are selected.
            Controller.Board.DeleteElements(Controller.Board.SelectedElements.Select(item => item.Id).ToList());

            CurrentAction = InteractionTypes.DeleteElement;
            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void KeyboardClearButtonClicked()
        {
            // An empty board is not added to history, so clearing twice in a row leaves a single
            // history entry.
            if (Board.Elements.Count > 0)
            {
                // create history element
                Settings.History.Add(Board);
            }

            // clear all non-selected elements
            Controller.ClearBoard();
            // ClearBoard swaps in a new Board, so this refresh, and every later Controller.Board
            // access, works on the empty model.
            Controller.OnBoardChanged();
        }
        #endregion

        #region Element tap events

        public static void TapOnElement(string elementId)
        {
            // In reference mode the tap names the reference target rather than changing the
            // selection. The single selected element receives a reference to the tapped element
            // id, and CurrentAction keeps its previous value. The following OnBoardChanged resets
            // the mode to InsertElement, so only one target is taken per Ref press.
            if (Controller.Board.ActionMode == ActionModes.AddReference)
            {
                List<Element> selected = Controller.Board.SelectedElements;
                int selectedCount = selected.Count;
                if (selectedCount == 1)
                {
                    Element e = selected.First();
                    Controller.Board.PassReference(e.Id, elementId);
                }
            }
            else
            {
                // An unknown id is ignored here, but the empty-element cleanup and refresh below
                // still run.
                Element element = Controller.Board.FindElement(elementId);
                if (element != null)
                {
                    // Tapping toggles selection, so a second tap on a selected element deselects
                    // it.
                    if (element.IsSelected)
                    {
                        Controller.Board.DeselectElement(elementId);
                    }
                    else
                    {
                        Controller.Board.SelectElement(elementId);
                    }
                }
                CurrentAction = InteractionTypes.SelectElement;
            }

            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();

        }

        public static void DoubleTapOnElement(string elementId)
        {
            // set selection mode to single selected element
            Controller.Board.SelectionMode = SelectionModes.Multiple;
            // The existing selection is cleared first, so the double-tapped element ends up as the
            // only selected element.
            Controller.Board.RemoveSelection();
            Controller.Board.SelectElement(elementId);

            // center the tapped element on the screen
            Controller.CenterElement(elementId);

            CurrentAction = InteractionTypes.SelectElement;
            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void ElementDragStarted(string elementId)
        {
            Element element = Controller.Board.FindElement(elementId);
            if (element != null)
            {
                // The condition below reduces to "root, or selected child". A root element can be
                // dragged at any time, while a child of a grid can be dragged only once it is
                // selected.
                bool elementIsRoot = element.ParentElementId == null;

                if ((element.IsSelected && !elementIsRoot) || elementIsRoot)
                {
                    if (!elementIsRoot)
                    {
                        // if the element is not empty (remove it from its parent, but keep it selected), otherwise return
                        if (String.IsNullOrEmpty(element.Content))
                        {
                            return;
                        }
                        else
                        {
                            // The detached element returned here replaces the child reference, so
                            // DraggedElementId and the selection point at the element that now
                            // lives as a root.
                            element = Controller.Board.TakeChildElementOff(element);
                        }
                    }

                    Controller.DraggedElementId = element.Id;
                    Controller.Board.SelectElement(element);
                }
            }
            else
            {
                // A drag that begins on an id with no model element, such as a stale control, is
                // treated as dragging the board.
                Controller.DragBoardStarted();
            }

            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        public static void ElementDragDelta(double horizontalChange, double verticalChange, Point position)
        {
            if (Controller.DraggedElementId != null)
            {
                // move the element being dragged
                FrameworkElement fwElement = (FrameworkElement)Controller.BoardPage.Board.FindName(Controller.DraggedElementId);
                if (fwElement != null)
                {
                    // The control is moved live through the Canvas attached properties, which
                    // makes the drag visible without touching the model. The model is updated only
                    // once, in ElementDragCompleted.
                    double top = Convert.ToDouble(fwElement.GetValue(Canvas.TopProperty)) + verticalChange;
                    double left = Convert.ToDouble(fwElement.GetValue(Canvas.LeftProperty)) + horizontalChange;

                    fwElement.SetValue(Canvas.TopProperty, top);
                    fwElement.SetValue(Canvas.LeftProperty, left);
                }

                // find if there is a drop target under the mouse
                IEnumerable<UIElement> hostElements = VisualTreeHelper.FindElementsInHostCoordinates(position, Application.Current.RootVisual);
                // A drop candidate must carry FrameworkElementData in its Tag with ToBeDropTarget
                // set, and must not be the dragged control itself. The last condition stops an
                // element from becoming its own target.
                IEnumerable<UIElement> hostElementsFound = hostElements.Where(item => ((item as FrameworkElement).Tag is FrameworkElementData && ((item as FrameworkElement).Tag as FrameworkElementData).ToBeDropTarget && (item as FrameworkElement).Name != Controller.DraggedElementId));

                if (hostElementsFound.Count() > 0)
                {
                    foreach (UIElement hostElement in hostElementsFound)
                    {
                        // check for data
                        object data = ((hostElement as FrameworkElement).Tag as FrameworkElementData).Data;

                        // if cell (or empty cell) was tapped to be dropped target, the top grid is to be taken and drop target set for the cell
                        if (data != null && data is CellData)
                        {
                            // The first hit carrying cell data ends the loop either way: its
                            // resolved element becomes the target, or, if it resolves to null,
                            // nothing is marked.
                            CellData cellData = data as CellData;
                            Element dropTargetElement = null;
                            Element gridElement = Controller.Board.FindElement(cellData.GridId);
                            // An index of -1 marks a header. RowIndex -1 means a column header, so
                            // the column element is used. ColumnIndex -1 means a row header, so
                            // the row element is used. Otherwise the data points to a single cell.
                            if (cellData.RowIndex == -1)
                            {
                                dropTargetElement = Controller.Board.ReadColumn(gridElement, cellData.ColumnIndex);
                            }
                            else if (cellData.ColumnIndex == -1)
                            {
                                dropTargetElement = Controller.Board.ReadRow(gridElement, cellData.RowIndex);
                            }
                            else
                            {
                                dropTargetElement = Controller.Board.ReadCell(gridElement, cellData.RowIndex, cellData.ColumnIndex);
                            }

                            if (dropTargetElement == null)
                            {
                                break;
                            }

                            Controller.Board.SetDropTarget(dropTargetElement.Id, Controller.DraggedElementId);
                            break;
                        }

                        // otherwise simply set drop target
                        if (Controller.Board.SetDropTarget((hostElement as FrameworkElement).Name, Controller.DraggedElementId))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Nothing under the finger clears any earlier drop target, so releasing over
                    // empty space moves the element without dropping it into another one.
                    Controller.Board.SetDropTarget(null, null);
                }

                CurrentAction = InteractionTypes.DragElement;
                Controller.Board.ClearEmptyElements();
                Controller.OnBoardChanged();
            }
        }

        public static void ElementDragCompleted()
        {
            if (Controller.DraggedElementId != null)
            {
                // get the element being dragged
                FrameworkElement fwElement = (FrameworkElement)Controller.BoardPage.Board.FindName(Controller.DraggedElementId);
                // The model element is looked up before MoveElement and DropElement run, so the
                // same instance is handed to DropElement.
                Element element = Controller.Board.FindElement(Controller.DraggedElementId);

                // move
                if (fwElement != null)
                {
                    double top = Convert.ToDouble(fwElement.GetValue(Canvas.TopProperty));
                    double left = Convert.ToDouble(fwElement.GetValue(Canvas.LeftProperty));

                    Point point = new Point(left, top);

                    // Commits the final Canvas.Left and Canvas.Top values accumulated during
                    // ElementDragDelta to the model.
                    Controller.Board.MoveElement(Controller.DraggedElementId, point);
                }

                // find the drop target
                IEnumerable<Element> dropTargetElements = Controller.Board.Elements.Values.Where(item => item.IsDropTarget);
                // Only the first flagged element is used. Its flag is cleared after the drop so it
                // does not stay highlighted as a target for the next drag.
                if (dropTargetElements.Count() > 0)
                {
                    Element dropTarget = dropTargetElements.First();
                    Controller.Board.DropElement(element, dropTarget);

                    dropTarget.IsDropTarget = false;
                }

                // Clearing the id ends the drag. BoardDragDelta stops forwarding to
                // ElementDragDelta, and this method becomes a no-op until a new drag starts.
                Controller.DraggedElementId = null;
                Controller.Board.ClearEmptyElements();
                Controller.OnBoardChanged();
            }
        }

        #endregion

        #region History
        /// <summary>
        /// Builds a spreadsheet sheetData fragment from a history element. An expression becomes
        /// one row. A grid becomes a header row, one row per grid row plus a result column, and a
        /// footer row of column results. The XML is then handed to HandleExportHelper, and any
        /// exception is turned into a service error after the progress message is hidden.
        /// </summary>
        public static void ElementExport(ListBoxHistoryItem hItem)
        {
            // The network check comes before the progress message, so an offline user sees only
            // the connection error.
            if (!Settings.NetworkIsAvailable)
            {
                ErrorManager.HandleNoInternetConnectionError();
                return;
            }

            Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.ProgressMessage, AppResources.ExportInProgress);

            try
            {
                //Necessary because function can retrieve values from templates, current board and stored boards
                Dictionary<string, Element> boardElements;
                // The element may come from the template board, from the live board's Elements
                // field, or from a stored board deserialized by id. Later lookups by child id must
                // use the same dictionary, so boardElements is passed down to the formula helpers.
                boardElements = hItem.IsTemplate ? Settings.History.Templates.Elements : (hItem.IsFromCurrentBoard ? Board.Elements : Board.Deserialize(Settings.History.Container[hItem.BoardId]).Elements);

                Element currentElement = boardElements[hItem.ElementId];

                //Export to Excel
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                    // Columns are letters produced by incrementing a char, and rows are 1-based
                    // numbers. A cell reference is the two joined together, for example 'B' and 3
                    // give "B3".
                    int rowIndex = 1;
                    char columnIndex = 'A';
                    writer.WriteStartElement("sheetData");
                    // Declares the x prefix on the root, so the x-prefixed row and cell elements
                    // written below share that namespace declaration.
                    writer.WriteAttributeString("xmlns", "x", null, "x");
                    if (currentElement.IsExpression)
                    {
                        writer.WriteStartElement("x", "row", "x");
                        writer.WriteAttributeString("r", rowIndex.ToString());
                        if (!String.IsNullOrEmpty(currentElement.Name))
                        {
                            InsertTextCell(writer, columnIndex.ToString() + rowIndex.ToString(), currentElement.Name);
                        }

                        // The column advances even when the name is empty, so an expression's
                        // value always lands in column B of row 1.
                        columnIndex++;
                        InsertValueCell(writer, columnIndex.ToString() + rowIndex.ToString(), GetElementFormula(currentElement, boardElements), currentElement.Content);
                        writer.WriteEndElement();
                    }

                    // Example: a grid with 2 columns and 3 rows. Row 1 holds the grid name in A1
                    // and the column names in B1 and C1. Rows 2 to 4 hold the row name in A, the
                    // cells in B and C, and the row result in D. Row 5 holds the column results in
                    // B5 and C5.
                    if (currentElement.IsGrid)
                    {
                        writer.WriteStartElement("x", "row", "x");
                        writer.WriteAttributeString("r", rowIndex.ToString());
                        if (!String.IsNullOrEmpty(currentElement.Name))
                        {
                            InsertTextCell(writer, columnIndex.ToString() + rowIndex.ToString(), currentElement.Name);
                        }

                        foreach (string columnElementId in currentElement.ColumnElements) //Columns first row
                        {
                            columnIndex++;
                            Element columnElement = boardElements[columnElementId];
                            // The guard tests the column element's Id but writes its Name, so a
                            // column with an id and an empty name still produces an inline string
                            // cell.
                            if (!String.IsNullOrEmpty(columnElement.Id))
                            {
                                InsertTextCell(writer, columnIndex.ToString() + rowIndex.ToString(), columnElement.Name);
                            }
                        }
                        writer.WriteEndElement();


                        foreach (string elementId in currentElement.Elements) //Rows
                        {
                            rowIndex++;
                            columnIndex = 'A';
                            writer.WriteStartElement("x", "row", "x");
                            writer.WriteAttributeString("r", rowIndex.ToString());
                            Element element = boardElements[elementId];
                            if (!String.IsNullOrEmpty(element.Name))
                            {
                                InsertTextCell(writer, columnIndex.ToString() + rowIndex.ToString(), element.Name);
                            }

                            foreach (string cellElementId in element.Elements) //Cells of a row
                            {
                                columnIndex++;
                                // An empty cell id still advances the column, so later cells in
                                // the row keep their positions under the right column header.
                                if (!String.IsNullOrEmpty(cellElementId))
                                {
                                    Element cellElement = boardElements[cellElementId];
                                    InsertValueCell(writer, columnIndex.ToString() + rowIndex.ToString(), GetElementFormula(cellElement, boardElements), cellElement.Content);
                                }
                            }

                            // The result column is computed rather than taken from the loop, so it
                            // stays fixed even when a row has fewer cell ids. With 2 columns it is
                            // (char)(65 + 2 + 1) = 'D'.
                            columnIndex = (char)(65 + currentElement.ColumnElements.Count + 1);
                            InsertResultCell(writer, rowIndex, columnIndex, element, boardElements);
                            writer.WriteEndElement();
                        }

                        // The footer row sits directly below the last grid row. With 3 rows that
                        // is row 3 + 2 = 5, since row 1 is the header.
                        rowIndex = currentElement.Elements.Count + 2;
                        writer.WriteStartElement("x", "row", "x");
                        writer.WriteAttributeString("r", rowIndex.ToString());
                        columnIndex = 'A';
                        foreach (string columnElementId in currentElement.ColumnElements) //Last Row (containing calculation)
                        {
                            columnIndex++;
                            Element columnElement = boardElements[columnElementId];
                            InsertResultCell(writer, rowIndex, columnIndex, columnElement, boardElements);
                        }
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                // The success path does not hide the progress message in this method. Only the
                // catch block below calls SwitchScroller(true).
                HandleExportHelper.HandleExport(sb.ToString());
            }
            catch
            {
                // Hides the progress message that was opened before the try, then reports the
                // failure. Any exception, including a missing element id or board id, ends up
                // here.
                Controller.SwitchScroller(true);
                ErrorManager.HandleServiceError();
            }
        }

        /// <summary>
        /// Writes a cell of inline-string type: a c element with its reference and t="inlineStr",
        /// wrapping is and then t around the text. The three WriteEndElement calls close t, is and
        /// c in that order.
        /// </summary>
        public static void InsertTextCell(XmlWriter writer, string cellIndex, string value)
        {
            writer.WriteStartElement("x", "c", "x");
            writer.WriteAttributeString("r", cellIndex);
            writer.WriteAttributeString("t", "inlineStr");
            writer.WriteStartElement("x", "is", "x");
            writer.WriteStartElement("x", "t", "x");
            writer.WriteString(value);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a numeric cell. The formula element is included only when a formula exists, and
        /// the displayed Content is always written as the cached value.
        /// </summary>
        public static void InsertValueCell(XmlWriter writer, string cellIndex, string formula, string value)
        {
            writer.WriteStartElement("x", "c", "x");
            writer.WriteAttributeString("r", cellIndex);
            if (!String.IsNullOrEmpty(formula))
            {
                writer.WriteStartElement("x", "f", "x");
                // The spreadsheet formula is prefixed with "=" here. GetElementFormula returns
                // formulas without it.
                writer.WriteString("=" + formula);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("x", "v", "x");
            writer.WriteString(value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Turns an element into a formula fragment for InsertValueCell. A reference to a cell in
        /// the same top-level grid becomes a cell address. A numeric element whose operation has an
        /// ExcelEquivalent becomes that function applied recursively to its child elements. Every
        /// other case returns the element's Content.
        /// </summary>
        public static string GetElementFormula(Element element, Dictionary<string, Element> boardElements)
        {
            double tempdouble;
            string formula = null;
            if (element.IsReference)
            {
                if (element.Elements.Count > 0)
                {
                    Element referencedElement = boardElements[element.Elements.First()];
                    if (referencedElement.IsCell)
                    {
                        Element referencedElementParent = boardElements[referencedElement.ParentElementId];
                        // The reference is only turned into an address when the referenced cell's
                        // parent is the same top-level element that holds the referencing element.
                        // References across grids fall through to Content.
                        if (referencedElementParent == Board.FindTopElement(element))
                        {
                            Element row = Board.GetCellRow(referencedElement);
                            Element column = Board.GetCellColumn(referencedElement);
                            int rowIndex = row.Elements.IndexOf(referencedElement.Id);
                            int columnIndex = column.Elements.IndexOf(referencedElement.Id);
                            // The position inside the row picks the letter, offset from 'B', and
                            // the position inside the column picks the number, offset by 2 for the
                            // header row. Trace: position 1 in its row and 0 in its column gives
                            // (char)(66 + 1) = 'C' and 0 + 2 = 2, so "C2". This matches the grid
                            // layout written by ElementExport.
                            formula = (char)(66 + rowIndex) + (columnIndex + 2).ToString();
                        }
                    }
                }
            }
            else if (Double.TryParse(element.Content, NumberStyles.Any, Settings.UICulture, out tempdouble) && element.Operation != null && !string.IsNullOrEmpty(element.Operation.ExcelEquivalent))
            {
                formula = element.Operation.ExcelEquivalent + "(";
                foreach (string rowElementId in element.Elements) //Row
                {
                    Element rowElement = boardElements[rowElementId];
                    formula += GetElementFormula(rowElement, boardElements) + ",";
                }
                // The last character, the comma after the final argument, is replaced with the
                // closing parenthesis. Example: with an equivalent F and children "B2" and "3",
                // "F(B2,3," becomes "F(B2,3)".
                formula = formula.Substring(0, formula.Length - 1) + ")";
            }

            if (String.IsNullOrEmpty(formula))
            {
                return element.Content;
            }
            else
            {
                return formula;
            }
        }

        /// <summary>
        /// Writes a result cell with style index 1. When the operation has an ExcelEquivalent and
        /// the element has children, a range formula is added over the row's cells or the column's
        /// cells. The computed Content is always written as the value.
        /// </summary>
        public static void InsertResultCell(XmlWriter writer, int rowIndex, char columnIndex, Element element, Dictionary<string, Element> boardElements)
        {
            writer.WriteStartElement("x", "c", "x");
            writer.WriteAttributeString("r", columnIndex.ToString() + rowIndex.ToString());
            writer.WriteAttributeString("s", "1");

            string formula = null;
            if (element.Operation != null && !string.IsNullOrEmpty(element.Operation.ExcelEquivalent) && element.Elements.Count > 0)
            {
                formula += element.Operation.ExcelEquivalent + "(";
                if (element.IsRow)
                {
                    // The prefix decrement moves to the column left of the result before it is
                    // used, and the r attribute above was already written with the original
                    // letter. Trace: row 3 with result column 'D' writes r="D3" and the range
                    // "B3:C3".
                    formula += "B" + rowIndex.ToString() + ":" + (--columnIndex) + rowIndex.ToString();
                }

                if (element.IsColumn)
                {
                    // The range runs from row 2, the first data row, to the row above the footer.
                    // Trace: footer row 5 in column 'B' gives "B2:B4".
                    formula += columnIndex + "2" + ":" + columnIndex + (rowIndex - 1).ToString();
                }
                formula += ")";

                writer.WriteStartElement("x", "f", "x");
                writer.WriteString(formula);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("x", "v", "x");
            writer.WriteString(element.Content);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        #endregion

        #region General events
        /// <summary>
        /// Payload data is treated as a history item only when its runtime type is exactly
        /// ListBoxHistoryItem. Any other payload leaves item null for the history-related options.
        /// OnBoardChanged runs after every option, including export and history edits, which also
        /// resets ActionMode and the scroller.
        /// </summary>
        public static void ApplyElementOption(AvailableElementOptions option, object data = null)
        {
            ListBoxHistoryItem item = null;
            if (data != null && data.GetType() == typeof(ListBoxHistoryItem))
            {
                item = (ListBoxHistoryItem)data;
            }
            switch (option)
            {
                case AvailableElementOptions.SortAscending:
                    Controller.Board.SortRowColumn(SortDirections.Ascending);
                    break;
                case AvailableElementOptions.SortDescending:
                    Controller.Board.SortRowColumn(SortDirections.Descending);
                    break;
                case AvailableElementOptions.Insert:
                    Controller.ReferenceItemSelected(item);
                    break;
                case AvailableElementOptions.ExportToExcel:
                    Controller.ElementExport(item);
                    break;
                case AvailableElementOptions.AddAsFavourite:
                    Controller.ElementIsFavouriteChange(item);
                    break;
                case AvailableElementOptions.Delete:
                    Controller.DeleteElementFromHistory(item);
                    break;
                case AvailableElementOptions.RemoveFromFavourites:
                    Controller.ElementIsFavouriteChange(item);
                    break;
                case AvailableElementOptions.CopyToRowCells:
                    Controller.Board.CopyFormulaForCells(ElementTypes.Row);
                    break;
                case AvailableElementOptions.CopyToColumnCells:
                    Controller.Board.CopyFormulaForCells(ElementTypes.Column);
                    break;
                case AvailableElementOptions.InsertBefore:
                    Controller.Board.InsertBefore();
                    break;
                case AvailableElementOptions.ApplyToAll:
                    Controller.Board.ApplyToAll();
                    break;
                default:
                    break;
            }

            Controller.OnBoardChanged();
        }

        /// <summary>
        /// Only WatchDemo has an action. No board refresh follows, because showing the video list
        /// does not change the model.
        /// </summary>
        public static void ApplyBoardOption(BoardOptions option, object data = null)
        {
            switch (option)
            {
                case BoardOptions.WatchDemo:
                Controller.BoardPage.VideoList.ShowVideoList();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the model is updated, with no refresh, so reacting to a control's own size change
        /// cannot trigger another redraw.
        /// </summary>
        public static void ElementSizeChanged(string elementId, Size newSize)
        {
            Element element = Controller.Board.FindElement(elementId);
            if (element != null)
            {
                element.Width = newSize.Width;
                element.Height = newSize.Height;
            }
        }

        /// <summary>
        /// Like ElementSizeChanged, this writes the model only and leaves the canvas alone.
        /// </summary>
        public static void ElementOffsetChanged(string elementId, Point offset)
        {
            Element element = Controller.Board.FindElement(elementId);
            if (element != null)
            {
                element.Offset = offset;
            }
        }
        #endregion

        #region Board events

        public static void TapOnBoard(Point position)
        {
            // Tapping empty board space always returns to single selection mode.
            Controller.Board.SelectionMode = SelectionModes.Single;

            // A tap on the board with a selection only deselects. A new element is created only
            // when nothing was selected, so reaching a new element from a selection takes two
            // taps.
            if (Controller.Board.SelectedElements.Count > 0)
            {
                // deselect all elements
                Controller.Board.RemoveSelection();
            }
            else
            {
                // create new element
                Element element = Controller.Board.AddElement(position);

                // set it as selected
                Controller.Board.SelectElement(element);
                CurrentAction = InteractionTypes.SelectElement;
            }

            Controller.Board.ClearEmptyElements();
            Controller.OnBoardChanged();
        }

        /// <summary>
        /// Prepares for dragging the board.
        /// </summary>
        public static void DragBoardStarted()
        {
            // Clearing the id makes later BoardDragDelta calls pan the board instead of forwarding
            // to ElementDragDelta.
            Controller.DraggedElementId = null;

            CurrentAction = InteractionTypes.DragBoard;
        }

        /// <summary>
        /// Handles the board (or the selected element) being dragged.
        /// </summary>
        /// <param name="horizontalChange">The horizontal change.</param>
        /// <param name="verticalChange">The vertical change.</param>
        public static void BoardDragDelta(double horizontalChange, double verticalChange, Point position)
        {
            // determine the drag direction
            if (verticalChange < 0)
            {
                // The sign of each delta picks one of eight directions. Trace: (-5, -3) gives
                // TopLeft. A purely horizontal move (4, 0) gives Right, and (0, 0) also falls into
                // Right because only a negative horizontal change selects Left.
                if (horizontalChange < 0)
                {
                    DragDirection = DragDirections.TopLeft;
                }
                else if (horizontalChange > 0)
                {
                    DragDirection = DragDirections.TopRight;
                }
                else
                {
                    DragDirection = DragDirections.Top;
                }
            }
            else if (verticalChange > 0)
            {
                if (horizontalChange < 0)
                {
                    DragDirection = DragDirections.BottomLeft;
                }
                else if (horizontalChange > 0)
                {
                    DragDirection = DragDirections.BottomRight;
                }
                else
                {
                    DragDirection = DragDirections.Bottom;
                }
            }
            else
            {
                if (horizontalChange < 0)
                {
                    DragDirection = DragDirections.Left;
                }
                else
                {
                    DragDirection = DragDirections.Right;
                }
            }

            // if something is being dragged, only move it
            if (!String.IsNullOrEmpty(Controller.DraggedElementId))
            {
                // While an element is being dragged, the gesture moves that element only and the
                // board does not pan. The direction set above is still kept for the keep-visible
                // pass.
                Controller.ElementDragDelta(horizontalChange, verticalChange, position);
                return;
            }

            CurrentAction = InteractionTypes.DragBoard;
            // The board is panned by the raw deltas. MoveBoard stores the new translation in
            // Board.Offset.
            Controller.MoveBoard(horizontalChange, verticalChange);
        }

        /// <summary>
        /// Handles the board being drawn.
        /// </summary>
        public static void DrawBoard()
        {
            // delete all visual elements
            Controller.BoardPage.Board.Children.Clear();

            // set changed elements (ommit elements that are not part of any tree)
            Controller.Board.ChangedElements = Board.Elements.Values.Where(item => item.ParentElementId == null).ToList();

            // set board move direction
            Controller.BoardPage.BoardTranslateTransform.X = Controller.Board.Offset.X;
            Controller.BoardPage.BoardTranslateTransform.Y = Controller.Board.Offset.Y;

            // DrawBoard clears the canvas and marks every root element as changed, so UpdateBoard
            // recreates all of their controls. LoadBoard is neither the default action nor
            // DragBoard, so the refresh also runs the keep-visible pan. The board translation is
            // restored from the model offset before the refresh.
            CurrentAction = InteractionTypes.LoadBoard;
            Controller.OnBoardChanged();
        }

        public static void UpdateBoard()
        {
            // Reset to a single space at the start of each update.
            Controller.BoardPage.DebugInformation.Text = " ";
            // Iterates over a copy, so anything that changes ChangedElements during drawing does
            // not break the loop.
            foreach (Element element in Controller.Board.ChangedElements.Select(item => item).ToList())
            {
                // Canvas controls are found by name, which relies on each control being named with
                // its element id.
                FrameworkElement visualElement = (FrameworkElement)Controller.BoardPage.Board.FindName(element.Id);

                // Case 1: the element has no control yet and still exists in the model. A control
                // is created only for root elements: ElementControl for expressions and
                // GridControl for anything else. A child has no own control because its grid draws
                // it.
                if (visualElement == null && Controller.Board.Elements.Keys.Contains(element.Id))
                {
                    // add element if it is a root - it means it was turned into an element and is no longer only a part of a tree (grid)
                    if (element.ParentElementId == null)
                    {
                        // need to check first if the element is expression or a grid
                        if (element.IsExpression)
                        {
                            ElementControl control = new ElementControl();
                            control.DrawElement(element, null);

                            Controller.BoardPage.Board.Children.Add(control);
                        }
                        else
                        {
                            GridControl control = new GridControl();
                            control.DrawGrid(element);

                            Controller.BoardPage.Board.Children.Add(control);
                        }
                    }
                }
                else if (!Controller.Board.Elements.ContainsKey(element.Id) || element.ParentElementId != null)
                {
                    // remove the visual element if something caused it to be part of a tree
                    Controller.BoardPage.Board.Children.Remove(visualElement);
                }
                else
                {
                    // Case 3: the control exists and the element is still a root, so it is updated
                    // in place. The cast assumes the control type still matches the element kind.
                    if (element.IsExpression)
                    {
                        ((ElementControl)visualElement).UpdateElement(element, null);
                    }
                    else
                    {
                        ((GridControl)visualElement).UpdateGrid(element);
                    }
                }
            }

            // delete frameworkelement mappings for deleted elements
            List<string> toDelete = new List<string>();
            // Mappings whose element is gone, or no longer reaches a top element, are collected
            // first and removed afterwards, because a dictionary cannot be changed while its keys
            // are being enumerated.
            foreach (string elementId in Controller.BoardElementsMapping.Keys)
            {
                Element element = Controller.Board.FindElement(elementId);
                if (element == null || Controller.Board.FindTopElement(element) == null)
                {
                    toDelete.Add(elementId);
                }
            }
            foreach (string elementId in toDelete)
            {
                Controller.BoardElementsMapping.Remove(elementId);
            }

            // Emptying the list makes the next update handle only elements changed after this
            // point.
            Controller.Board.ChangedElements.Clear();

            // Forces layout right away, so the rectangle measurements taken later in
            // OnBoardChanged by the keep-visible pan see the new sizes.
            Controller.BoardPage.UpdateLayout();
        }

        public static void ClearBoard()
        {
            // A fresh Board replaces the model and every canvas child is removed.
            // BoardElementsMapping is left as is; UpdateBoard's cleanup drops the entries whose
            // elements no longer exist.
            Controller.Board = new Board();
            Controller.BoardPage.Board.Children.Clear();
        }

        public static void OnBoardChanged()
        {
            // Shared refresh run after almost every change. The order matters: the model is tidied
            // and drawn first, panels and scroller are refreshed next, and only then is the board
            // panned. The per-gesture state is reset last.
            Controller.Board.ClearDefaultExpressions();
            Controller.UpdateBoard();

            bool isInGridMode = Controller.IsInGridMode();

            // Pushed straight onto the keyboard control, because the keyboard reads it from this
            // property rather than from the Controller.
            Controller.BoardPage.KeyBoard.IsInGridModeSource = isInGridMode; //controller property wont take effect, so must be loaded when navigating to the scroller

            Controller.BoardPage.History.HideHistory();
            Controller.BoardPage.VideoList.HideVideoList();
            // Any open history, video list or progress message gives way to the scroller that
            // matches the current selection.
            Controller.SwitchScroller(false);

            // make sure the selected element is not hidden by the virtual keyboard
            if (Controller.CurrentAction != default(InteractionTypes) && Controller.CurrentAction != InteractionTypes.DragBoard)
            {
                // Panning to keep the selection visible is skipped for the default action and for
                // board drags. Otherwise it would fight the user's own pan.
                Controller.MoveBoardToKeepFocusedElementVisible();
            }
            Controller.DragDirection = DragDirections.Static;
            // ActionMode returns to InsertElement after each refresh. Modes such as AddReference,
            // InsertOperation and InsertUnit last only until the next OnBoardChanged.
            Controller.Board.ActionMode = ActionModes.InsertElement;
            if (Controller.Board.SelectedElements.Count == 0)
            {
                // Once nothing is selected, multiple-selection mode set by DoubleTapOnElement
                // falls back to single.
                Controller.Board.SelectionMode = SelectionModes.Single;
            }
        }

        /// <summary>
        /// Switches the scroller for operations and units to grid mode.
        /// </summary>
        /// <param name="toHideProgressMessage">If active progress message is supposed to be hidden</param>
        public static void SwitchScroller(bool toHideProgressMessage)
        {
            // The scroller is chosen by priority. A selected row or column shows grid options, a
            // selected cell shows copy options, and otherwise the scroller shows the watch-demo
            // option or hides. Passing true skips both option lists so the progress message can be
            // hidden.
            if (!toHideProgressMessage && Controller.IsInGridMode())
            {
                Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.ElementOption, new List<AvailableElementOptions>() { AvailableElementOptions.InsertBefore, AvailableElementOptions.SortAscending, AvailableElementOptions.SortDescending, AvailableElementOptions.ApplyToAll });
                return;
            }

            if (!toHideProgressMessage && Controller.IsInCellMode())
            {
                Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.ElementOption, new List<AvailableElementOptions>() { AvailableElementOptions.CopyToRowCells, AvailableElementOptions.CopyToColumnCells });
                return;
            }

            if (toHideProgressMessage)
            {
                Controller.BoardPage.Scroller.HideProgressMessage();
            }

            // Reached only with no grid or cell option list shown, so the watch-demo entry never
            // replaces those options.
            if (Settings.ShowWatchDemoOption)
            {
                Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.BoardOption, BoardOptions.WatchDemo);
            }
            else
            {
                Controller.BoardPage.Scroller.HideScroller();
            }
        }
        #endregion

        #region History events

        #region History loading and scrolling

        /// <summary>
        /// Builds history items either from templates or from the live board plus every stored
        /// board. The All section includes every root element, while other sections keep only
        /// favourites. Unnamed empty or error expressions are dropped by IsToBeIncludedInHistory,
        /// and the result is sorted newest first.
        /// </summary>
        public static List<ListBoxHistoryItem> LoadHistory(HistorySections section)
        {
            List<ListBoxHistoryItem> result = new List<ListBoxHistoryItem>();

            // First() expects a selection; calling this with nothing selected throws
            // InvalidOperationException.
            Element selElement = Controller.Board.SelectedElements.First();

            if (section == HistorySections.Templates)
            {
                Board templates = Settings.History.Templates;
                IOrderedEnumerable<Element> templateElements = templates.Elements.Values.Where(item => item.ParentElementId == null).OrderByDescending(item => item.Timestamp);
                foreach (var element in templateElements)
                {
                    if (element.ParentElementId == null && Controller.IsToBeIncludedInHistory(element.Name, element.Content, element.IsGrid))
                    {
                        ListBoxHistoryItem item = new ListBoxHistoryItem();
                        item.Name = element.Name + (element.IsGrid ? "(grid)" : "(" + element.Content + ")");
                        item.Date = string.Empty;
                        item.IsTemplate = true;
                        // A grid cannot be inserted into an element that is itself part of a tree.
                        // When the selected element has a parent, grid items are listed but
                        // disabled.
                        item.IsEnabled = (selElement.ParentElementId == null || !element.IsGrid);
                        item.ElementId = element.Id;

                        result.Add(item);
                    }
                }
            }
            else
            {
                // Roots only, because children appear inside their grid's entry. The section test
                // lets All through and otherwise requires IsFavourite.
                IEnumerable<Element> currentBoardElements = Controller.Board.Elements.Values.Where(item => item.ParentElementId == null && (section == HistorySections.All || item.IsFavourite == true));
                foreach (var element in currentBoardElements)
                {
                    if (element.ParentElementId == null && Controller.IsToBeIncludedInHistory(element.Name, element.Content, element.IsGrid))
                    {
                        ListBoxHistoryItem item = new ListBoxHistoryItem();
                        item.Name = element.Name + (element.IsGrid ? "(grid)" : "(" + element.Content + ")");
                        item.TimeStamp = element.Timestamp;
                        // Items from the live board show only the time of day, while stored boards
                        // below show the day and month.
                        item.Date = element.Timestamp.ToString("HH:mm");
                        item.IsFavourite = element.IsFavourite;
                        item.IsFromCurrentBoard = true;
                        item.IsEnabled = (selElement.ParentElementId == null || !element.IsGrid);
                        item.ElementId = element.Id;

                        result.Add(item);
                    }
                }

                foreach (string boardId in Settings.History.Container.Keys)
                {
                    // Each stored board is deserialized on every load. Items remember their
                    // BoardId so later actions can deserialize the same board again.
                    Board board = Board.Deserialize(Settings.History.Container[boardId]);
                    IEnumerable<Element> elements = board.Elements.Values.Where(item => item.ParentElementId == null && (section == HistorySections.All || item.IsFavourite == true));
                    foreach (var element in elements)
                    {
                        if (element.ParentElementId == null && Controller.IsToBeIncludedInHistory(element.Name, element.Content, element.IsGrid))
                        {
                            ListBoxHistoryItem item = new ListBoxHistoryItem();
                            item.Name = element.Name + (element.IsGrid ? "(grid)" : "(" + element.Content + ")");
                            item.TimeStamp = element.Timestamp;
                            item.Date = element.Timestamp.ToString("dd MMM");
                            item.IsFavourite = element.IsFavourite;
                            item.BoardId = boardId;
                            item.IsEnabled = (selElement.ParentElementId == null || !element.IsGrid);
                            item.ElementId = element.Id;

                            result.Add(item);
                        }
                    }
                }
            }
            // The combined list is sorted by TimeStamp descending, so live and stored items mix by
            // age. Template items do not set TimeStamp and are sorted by whatever value the item
            // holds by default.
            return result.OrderByDescending(item => item.TimeStamp).ToList();
        }

        public static void ClearHistoryButtonClicked()
        {
            // Replaces the history object as a whole; the live Board is not affected.
            Settings.History = new History();
        }
        #endregion

        #region History actions
        public static void ReferenceItemSelected(ListBoxHistoryItem hItem)
        {
            // Disabled items, meaning grids offered while a child is selected, are ignored.
            if (hItem.IsEnabled)
            {
                List<Element> selected = Controller.Board.SelectedElements;
                if (selected.Count == 1)
                {
                    Board historyBoard = null;
                    if (hItem.IsTemplate)
                    {
                        historyBoard = Settings.History.Templates;
                    }
                    else
                    {
                        // The source board follows the item's origin: templates, the live Board
                        // field, or a stored board deserialized by id. InsertFromHistory then
                        // copies the element from there into the current selection.
                        historyBoard = hItem.IsFromCurrentBoard ? Board : Board.Deserialize(Settings.History.Container[hItem.BoardId]);
                    }
                    Controller.Board.InsertFromHistory(historyBoard, hItem.ElementId);

                    // The target is recentred by its own id rather than by the inserted element.
                    // No OnBoardChanged is called here; ApplyElementOption runs it after this
                    // returns.
                    Controller.CenterElement(selected.First().Id);
                }
            }
        }

        public static void DeleteElementFromHistory(ListBoxHistoryItem item)
        {
            // Templates are read-only here, so deleting one does nothing.
            if (item.IsTemplate)
            {
                return;
            }
            if (!item.IsFromCurrentBoard)
            {
                // A stored board is edited as a deserialized copy, so changes persist only through
                // the History calls below. When the last element is gone, the board id is removed
                // before Replace is called.
                Board board = Board.Deserialize(Settings.History.Container[item.BoardId]);
                board.DeleteElement(board.FindElement(item.ElementId));
                if (board.Elements.Count == 0)
                {
                    Settings.History.Remove(item.BoardId);
                }

                Settings.History.Replace(item.BoardId, board);
            }
            else
            {
                Board.DeleteElement(Board.FindElement(item.ElementId));
            }
        }

        public static void ElementIsFavouriteChange(ListBoxHistoryItem item)
        {
            // Stored boards are deserialized copies, so their toggle is written back with Replace.
            // The live board is changed in place and needs no write-back.
            Board board = item.IsFromCurrentBoard ? Board : Board.Deserialize(Settings.History.Container[item.BoardId]);
            Element element = board.FindElement(item.ElementId);
            if (element != null)
            {
                element.IsFavourite = !element.IsFavourite;
            }
            if (!item.IsFromCurrentBoard)
            {
                Settings.History.Replace(item.BoardId, board);
            }
        }

        public static void ElementFromHistorySelected(ListBoxHistoryItem item)
        {
            // The history item itself is the scroller payload; LoadOptions builds the favourite,
            // export and delete entries from it. Only live-board items can be centred, because
            // stored elements have no control on the canvas.
            Controller.BoardPage.Scroller.ShowScroller(ScrollerModes.ElementOption, item);
            if (item.IsFromCurrentBoard)
            {
                Controller.CenterElement(item.ElementId);
            }
        }
        #endregion

        #endregion

        #region Operation/unit events

        #region Event handlers

        /// <summary>
        /// Builds the scroller list for the mode set by the formula or unit button. The first entry
        /// is a navigation entry, either back, Constants or unit removal, followed by subgroups or
        /// leaf items sorted by last use. toGoBack rebuilds the level that contains the selected
        /// group. In grid mode, only operation groups with an operation of unlimited argument count
        /// are offered.
        /// </summary>
        public static List<ListBoxScrollerItem> LoadScrollerUnitOperationsData(string groupId, bool toGoBack)
        {
            List<ListBoxScrollerItem> result = new List<ListBoxScrollerItem>();

            if (Controller.Board.ActionMode == ActionModes.InsertOperation)
            {
                OperationGroup selectedOperationGroup = null;
                // An unknown or null group id leaves selectedOperationGroup null, which the
                // top-level listing relies on.
                if (groupId != null && OperationGroup.Items.Keys.Contains(groupId))
                {
                    selectedOperationGroup = OperationGroup.Items[groupId];
                }

                bool isInGridMode = Controller.IsInGridMode();

                // get operation groups (parent element is group with the "parentId", and also there should be at least one operation ready)
                IEnumerable<OperationGroup> operationGroups = OperationGroup.Items.Values.Where(item => item.AllOperations.Count > 0
                                                                && (!isInGridMode || item.AllOperations.Where(opItem => opItem.MaxNumberOfArguments == Int32.MaxValue).Count() != 0));

                // operationGroups, computed above, already excludes empty groups and, in grid
                // mode, groups without an operation whose MaxNumberOfArguments is Int32.MaxValue.
                if (!toGoBack)
                {
                    if (!String.IsNullOrEmpty(groupId))
                    {
                        // Inside a group, the first entry is a back entry carrying that group's
                        // id. At the top level, the Constants group takes this first slot instead.
                        result.Add(new ListBoxScrollerItem(groupId, String.Empty, false, true, ScrollerItemTypes.Operation, new OperationUnitItemSettings(true, true, false), Settings.IsTrial()));
                    }
                    else
                    {
                        result.Add(new ListBoxScrollerItem("Constants", "constants", false, false, ScrollerItemTypes.Constant, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                    }

                    // if the group requested is Constants group
                    if (groupId == "Constants")
                    {
                        // Constants are shown newest-used first. The trial flag comes from each
                        // constant, while navigation entries use the plain Settings.IsTrial().
                        IOrderedEnumerable<Constant> constants = Constant.Items.Values.OrderByDescending(item => item.LastUsageTime);
                        foreach (var constant in constants) //Display all constants
                        {
                            result.Add(new ListBoxScrollerItem(constant.Id, constant.Name, false, false, ScrollerItemTypes.Constant, new OperationUnitItemSettings(false, false, false), Settings.IsTrial(constant.IsTrial)));
                        }
                    }
                    else
                    {
                        // A null groupId matches groups whose ParentGroupId is null, so the top
                        // level lists the root groups.
                        IOrderedEnumerable<OperationGroup> subgroups = operationGroups.Where(item => item.ParentGroupId == groupId).OrderByDescending(item => item.LastUsageTime);

                        if (subgroups.Count() == 0) //If the group has no subgroups, just display the grid
                        {
                            if (!String.IsNullOrEmpty(groupId))
                            {
                                // A leaf group lists its operations. In grid mode, only operations
                                // accepting any number of arguments remain, and the name shown
                                // switches to NameInGrid.
                                List<Operation> operations = OperationGroup.Items[groupId].Operations;
                                IOrderedEnumerable<Operation> defaultOperations = operations.Where(item => !isInGridMode || item.MaxNumberOfArguments == Int32.MaxValue).OrderByDescending(item => item.LastUsageTime);
                                foreach (var operation in defaultOperations)
                                {
                                    if (operation.Id != "Reference") // it gets added in grid mode, and it is not allowed for general use anyway
                                    {
                                        result.Add(new ListBoxScrollerItem(operation.Id, (isInGridMode ? operation.NameInGrid : operation.NameInExpression), false, false, ScrollerItemTypes.Operation, new OperationUnitItemSettings(false, false, false), Settings.IsTrial(operation.IsTrial)));
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var subgroup in subgroups)
                            {
                                result.Add(new ListBoxScrollerItem(subgroup.Id, subgroup.NameInExpression, false, false, ScrollerItemTypes.Operation, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                            }
                        }
                    }
                }
                else
                {
                    // Add "Constants" as parent group if there is no other group higher in hierarchy or groupId is "Constants" (we need to display the option to go back, but are on higher level element)
                    if (groupId == "Constants" || String.IsNullOrEmpty(selectedOperationGroup.ParentGroupId))
                    {
                        // At the top level, or when going back from Constants, the Constants entry
                        // is listed again, so it stays reachable at the root level.
                        result.Add(new ListBoxScrollerItem("Constants", "constants", false, false, ScrollerItemTypes.Constant, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                    }

                    // if going back, sibling including the child group selected have to be displayed (the parent group of the child group)
                    IOrderedEnumerable<OperationGroup> orderedOperationGroups = operationGroups.Where(item => item.ParentGroupId == null || (selectedOperationGroup != null && item.ParentGroupId == selectedOperationGroup.ParentGroupId)).OrderByDescending(item => item.LastUsageTime);

                    // determine the parent of the parent group (we need to display the option to go back, but are on higher level element)
                    OperationGroup parentGroup = null;
                    // The parent id is looked up directly in Items, so a non-empty ParentGroupId
                    // must exist there.
                    if (selectedOperationGroup != null && !string.IsNullOrEmpty(selectedOperationGroup.ParentGroupId))
                    {
                        parentGroup = OperationGroup.Items[selectedOperationGroup.ParentGroupId];
                    }

                    // add "___" for ".." parent group or if there is no element
                    if (parentGroup != null)
                    {
                        // The ".." entry points to the grandparent id, so choosing it moves up one
                        // more level.
                        result.Add(new ListBoxScrollerItem(parentGroup.Id, String.Empty, false, true, ScrollerItemTypes.Operation, new OperationUnitItemSettings(true, true, false), Settings.IsTrial()));
                    }

                    // add the groups
                    foreach (var op in orderedOperationGroups)
                    {
                        result.Add(new ListBoxScrollerItem(op.Id, op.NameInExpression, false, false, ScrollerItemTypes.Operation, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                    }
                }
            }
            else if (Controller.Board.ActionMode == ActionModes.InsertUnit)
            {
                // GetAllowedUnitGroups returns an empty list when the selection mixes unit groups
                // or contains unsupported units. With no allowed groups, nothing passes the check
                // below and the list stays empty.
                List<ExpressionUnitGroup> allowedUnitGroups = Controller.GetAllowedUnitGroups();

                if (String.IsNullOrEmpty(groupId) && allowedUnitGroups.Count() == 1)
                {
                    // When exactly one group is allowed, the list opens directly inside it, and
                    // the first entry becomes the removal entry instead of a back entry.
                    groupId = allowedUnitGroups.First().Id;
                }

                ExpressionUnitGroup selectedGroup = null;
                if (groupId != null && ExpressionUnitGroup.Items.Keys.Contains(groupId))
                {
                    selectedGroup = ExpressionUnitGroup.Items[groupId];
                }

                // get parent unsupported units and their tree
                IOrderedEnumerable<ExpressionUnitGroup> orderedUnitGroups = allowedUnitGroups.Where(item => item.AllUnits.Count > 0).OrderByDescending(item => item.LastUsageTime);
                if (orderedUnitGroups.Count() > 0)
                {
                    if (!toGoBack)
                    {
                        // Example: one allowed group gives the entry with an empty id and the
                        // third setting flag, which ScrollerDeleteOptionChosen handles by removing
                        // the unit. With several allowed groups inside a group, the first entry is
                        // a back entry carrying the group's id.
                        if (!String.IsNullOrEmpty(groupId) && allowedUnitGroups.Count() != 1)
                        {
                            result.Add(new ListBoxScrollerItem(groupId, String.Empty, false, true, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, true, false), Settings.IsTrial()));
                        }
                        else
                        {
                            result.Add(new ListBoxScrollerItem(String.Empty, String.Empty, false, true, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, false, true), Settings.IsTrial()));
                        }

                        IOrderedEnumerable<ExpressionUnitGroup> subgroups = orderedUnitGroups.Where(item => item.ParentGroupId == groupId).OrderByDescending(item => item.LastUsageTime);

                        // If the group has no subgroups, just display the grid
                        if (subgroups.Count() == 0)
                        {
                            if (selectedGroup != null)
                            {
                                // A leaf unit group lists its units, most recently used first.
                                IOrderedEnumerable<ExpressionUnit> units = selectedGroup.Units.OrderByDescending(item => item.LastUsageTime); ;
                                foreach (var unit in units)
                                {
                                    result.Add(new ListBoxScrollerItem(unit.Id, unit.Name, false, false, ScrollerItemTypes.Unit, new OperationUnitItemSettings(false, false, false), Settings.IsTrial(unit.IsTrial)));
                                }
                            }
                        }
                        else
                        {
                            foreach (var subgroup in subgroups)
                            {
                                result.Add(new ListBoxScrollerItem(subgroup.Id, subgroup.NameInExpression, false, false, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                            }
                        }
                    }
                    else
                    {
                        // if going back, sibling including the child group selected have to be displayed (the parent group of the child group)
                        IOrderedEnumerable<ExpressionUnitGroup> ordUnitGroups = orderedUnitGroups.Where(item => item.ParentGroupId == selectedGroup.ParentGroupId).OrderByDescending(item => item.LastUsageTime);

                        // determine the parent of the parent group
                        ExpressionUnitGroup parentGroup = null;
                        // The back entry points to the grandparent. At a root group there is no
                        // parent, so the empty-id removal entry is shown instead.
                        if (!string.IsNullOrEmpty(selectedGroup.ParentGroupId))
                        {
                            parentGroup = ExpressionUnitGroup.Items[selectedGroup.ParentGroupId];
                        }

                        // add "___" for ".." parent group or if there is no element
                        if (parentGroup == null)
                        {
                            result.Add(new ListBoxScrollerItem(String.Empty, String.Empty, false, true, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, false, true), Settings.IsTrial()));
                        }
                        else
                        {
                            result.Add(new ListBoxScrollerItem(parentGroup.Id, String.Empty, false, true, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, true, false), Settings.IsTrial()));
                        }

                        // add the groups
                        foreach (var g in ordUnitGroups)
                        {
                            result.Add(new ListBoxScrollerItem(g.Id, g.NameInExpression, false, false, ScrollerItemTypes.Unit, new OperationUnitItemSettings(true, false, false), Settings.IsTrial()));
                        }
                    }
                }
            }

            return result;
        }

        public static void ScrollerItemChosen(ScrollerItemTypes type, string id)
        {
            // The scroller reports only a type and an id. Each chosen handler looks the id up in
            // the matching static Items dictionary.
            switch (type)
            {
                case ScrollerItemTypes.Operation:
                    Controller.OperationChosen(id);
                    break;
                case ScrollerItemTypes.Unit:
                    Controller.UnitChosen(id);
                    break;
                case ScrollerItemTypes.Constant:
                    Controller.ConstantChosen(id);
                    break;
                default:
                    break;
            }
        }

        public static void ScrollerDeleteOptionChosen()
        {
            // Removes the unit from the selection and refreshes, which also closes the scroller.
            Controller.Board.RemoveUnit();
            Controller.OnBoardChanged();
        }
        
        #endregion

        /// <summary>
        /// Builds option entries, using the enum's integer value as text for the id. A history item
        /// payload gives: favourite → remove from favourites and delete; non-template → add as
        /// favourite, export and delete; template → delete only. Any other payload must be a
        /// non-null list of options, which are mapped to labelled entries in list order.
        /// </summary>
        public static List<ListBoxScrollerItem> LoadOptions(object data = null)
        {
            List<ListBoxScrollerItem> result = new List<ListBoxScrollerItem>();

            if (data != null && data.GetType() == typeof(ListBoxHistoryItem))
            {
                ListBoxHistoryItem item = (ListBoxHistoryItem)data;
                if (item.IsFavourite)
                {
                    result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.RemoveFromFavourites), String.Empty, false, true, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                }
                else if (!item.IsTemplate)
                {
                    result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.AddAsFavourite), String.Empty, false, true, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                    result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.ExportToExcel), String.Empty, false, true, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                }
                result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.Delete), String.Empty, false, true, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
            }
            else
            {
                List<AvailableElementOptions> options = data as List<AvailableElementOptions>;
                foreach (AvailableElementOptions option in options)
                {
                    switch (option)
                    {
                        case AvailableElementOptions.SortAscending:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.SortAscending), AppResources.SortAscending, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        case AvailableElementOptions.SortDescending:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.SortDescending), AppResources.SortDescending, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        case AvailableElementOptions.CopyToRowCells:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.CopyToRowCells), AppResources.CopyToRowCells, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        case AvailableElementOptions.CopyToColumnCells:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.CopyToColumnCells), AppResources.CopyToColumnCells, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        case AvailableElementOptions.InsertBefore:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.InsertBefore), AppResources.InsertBefore, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        case AvailableElementOptions.ApplyToAll:
                            result.Add(new ListBoxScrollerItem(Convert.ToString((int)AvailableElementOptions.ApplyToAll), AppResources.ApplyToAll, false, false, ScrollerItemTypes.ElementOption, data, Settings.IsTrial(false)));
                            break;
                        default:
                            break;
                    }
                }
            }

            return result;
        }

        public static List<ListBoxScrollerItem> LoadBoardOptions(object data = null)
        {
            List<ListBoxScrollerItem> result = new List<ListBoxScrollerItem>();

            // Only a boxed BoardOptions value yields an entry, so a null or differently typed
            // payload gives an empty list.
            if (data != null && data.GetType() == typeof(BoardOptions))
            {
                BoardOptions option = (BoardOptions)data;
                switch (option)
                {
                    case BoardOptions.WatchDemo:
                        result.Add(new ListBoxScrollerItem(Convert.ToString((int)BoardOptions.WatchDemo), AppResources.WatchDemo, true, false, ScrollerItemTypes.BoardOption, null, Settings.IsTrial()));
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>Returns allowable unit groups based on current selection on the board.</summary>
        public static List<ExpressionUnitGroup> GetAllowedUnitGroups()
        {
            // Collects the distinct unit groups of the selected elements. A mix of several groups,
            // or the unsupported group, allows nothing. No group, or only the no-unit group, opens
            // every selectable group. Example: two selected elements with units from different
            // groups give an empty list.
            List<ExpressionUnitGroup> allowedUnitGroups = new List<ExpressionUnitGroup>();

            // get allowed unit groups
            List<Element> selectedElements = Controller.Board.SelectedElements;
            foreach (var element in selectedElements)
            {
                ExpressionUnitGroup group = ExpressionUnitGroup.GetUnitGroup(element.Unit);
                if (group != null && !allowedUnitGroups.Contains(group))
                {
                    allowedUnitGroups.Add(group);
                }
            }

            if (allowedUnitGroups.Count > 1 || allowedUnitGroups.Contains(ExpressionUnitGroup.Items["UnsupportedGroup"]))
            {
                return new List<ExpressionUnitGroup>();
            }

            // when there is no group, set all available units from all groups
            if (allowedUnitGroups.Count == 0 || allowedUnitGroups.First().Id == "NoUnitGroup")
            {
                // Cleared first, so a lone no-unit group is replaced rather than kept alongside
                // the selectable groups.
                allowedUnitGroups.Clear();
                allowedUnitGroups.AddRange(ExpressionUnitGroup.Items.Values.Where(item => item.IsSelectable));
            }

            return allowedUnitGroups;
        }

        #region Operation/unit chosen

        public static void OperationChosen(string operationId)
        {
            // change keyboard mode
            Controller.Board.ChangeKeyboardMode(KeyboardModes.Content);

            // set last usage time
            Operation op = Operation.Items[operationId];
            // Usage times on both the operation and its group are updated, so both rise to the top
            // of their ordered lists next time.
            op.LastUsageTime = DateTime.Now;
            OperationGroup group = OperationGroup.GetGroup(op);
            group.LastUsageTime = DateTime.Now;

            int numberOfArgs = Controller.Board.GroupByOperation(op);
            // The refresh happens here only when GroupByOperation returns 0. A non-zero count
            // returns without calling OnBoardChanged in this method.
            if (numberOfArgs == 0)
            {
                CurrentAction = InteractionTypes.ChangeElementContent;
                Controller.Board.ClearEmptyElements();
                Controller.OnBoardChanged();
            }
        }

        public static void UnitChosen(string unitId)
        {
            ExpressionUnit unit = ExpressionUnit.Items[unitId];
            unit.LastUsageTime = DateTime.Now;
            ExpressionUnitGroup group = ExpressionUnitGroup.GetUnitGroup(unit);
            group.LastUsageTime = DateTime.Now;

            // Unlike OperationChosen, the keyboard mode is not changed before the unit is applied.
            Controller.Board.SetUnit(unit);

            Controller.OnBoardChanged();
        }

        public static void ConstantChosen(string constantId)
        {
            Constant constant = Constant.Items[constantId];
            constant.LastUsageTime = DateTime.Now;

            Controller.Board.SetConstant(constant);

            Controller.OnBoardChanged();
        }
        #endregion
        #endregion

        #region Grid events

        /// <summary>
        /// These wrappers choose between lookups that may create the missing row, column or cell
        /// and lookups that only read.
        /// </summary>
        public static Element ReadColumn(Element gridElement, int columnIndex, bool createNew)
        {
            if (!createNew)
            {
                return Controller.Board.ReadColumnWithoutCreation(gridElement, columnIndex);
            }

            return Controller.Board.ReadColumn(gridElement, columnIndex);
        }

        public static Element ReadCell(Element gridElement, int rowIndex, int columnIndex, bool createNew)
        {
            if (!createNew)
            {
                return Controller.Board.ReadCellWithoutCreation(gridElement, rowIndex, columnIndex);
            }

            return Controller.Board.ReadCell(gridElement, rowIndex, columnIndex);
        }

        public static Element ReadRow(Element gridElement, int rowIndex, bool createNew)
        {
            if (!createNew)
            {
                return Controller.Board.ReadRowWithoutCreation(gridElement, rowIndex);
            }

            return Controller.Board.ReadRow(gridElement, rowIndex);
        }
        
        /// <summary>
        /// Grid coordinates count the header as row 0 and column 0, so model indexes are one less.
        /// A row past Elements.Count + 1, the footer, is also treated as a column tap. Trace: with
        /// 3 rows, (0, 3) and (5, 3) both give column 2, and (2, 3) gives cell (1, 2). (0, 0) gives
        /// the grid itself.
        /// </summary>
        public static void TapOnGridElement(Element gridElement, int rowIndex, int columnIndex)
        {
            Element element = null;
            if (rowIndex == 0 && columnIndex == 0)
            {
                // "grid" tapped
                element = gridElement;
            }
            else if (rowIndex == 0 || rowIndex > (gridElement.Elements.Count + 1))
            {
                // column tapped
                element = Controller.Board.ReadColumn(gridElement, columnIndex - 1);
            }
            else if (columnIndex == 0 || columnIndex > (gridElement.ColumnElements.Count + 1))
            {
                // row element tapped
                element = Controller.Board.ReadRow(gridElement, rowIndex - 1);
            }
            else
            {
                // cell element tapped
                element = Controller.Board.ReadCell(gridElement, rowIndex - 1, columnIndex - 1);
            }

            if (element != null)
            {
                Controller.TapOnElement(element.Id);
            }
        }

        /// <summary>
        /// Same coordinate mapping as TapOnGridElement, but the result is passed to
        /// DoubleTapOnElement, which selects it alone and centres it.
        /// </summary>
        public static void DoubleTapOnGridElement(Element gridElement, int rowIndex, int columnIndex)
        {
            Element element = null;
            if (rowIndex == 0 && columnIndex == 0)
            {
                // "grid" tapped
                element = gridElement;
            }
            else if (rowIndex == 0 || rowIndex > (gridElement.Elements.Count + 1))
            {
                // column tapped
                element = Controller.Board.ReadColumn(gridElement, columnIndex - 1);
            }
            else if (columnIndex == 0 || columnIndex > (gridElement.ColumnElements.Count + 1))
            {
                // row element tapped
                element = Controller.Board.ReadRow(gridElement, rowIndex - 1);
            }
            else
            {
                // cell element tapped
                element = Controller.Board.ReadCell(gridElement, rowIndex - 1, columnIndex - 1);
            }

            if (element != null)
            {
                Controller.DoubleTapOnElement(element.Id);
            }
        }

        public static bool ElementHasSelectedChild(Element element)
        {
            // Only cells are checked, so rows, columns and grids always return false here.
            return element.IsCell && Controller.ElementHasSelectedChildHelper(element);
        }

        /// <summary>
        /// Depth-first search: an element counts as selected when it is selected itself, when a
        /// selected element references it, or when any descendant qualifies. A null element, such
        /// as a child id missing from the board, returns false.
        /// </summary>
        public static bool ElementHasSelectedChildHelper(Element element)
        {
            if (element != null)
            {
                if (element.IsSelected || Controller.IsSelectedThroughReference(element))
                {
                    return true;
                }

                foreach (string childElementId in element.Elements)
                {
                    Element childElement = Controller.Board.FindElement(childElementId);
                    if (Controller.ElementHasSelectedChildHelper(childElement))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsSelectedThroughReference(Element element)
        {
            if (element != null)
            {
                List<Element> selected = Controller.Board.SelectedElements;
                List<string> referencingElementIds = Controller.Board.ReadReferencingElements(element.Id);
                // True when at least one element that references this one is currently selected.
                if (referencingElementIds.Intersect(selected.Select(item => item.Id)).Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Option events

        public static void PaidOptionChosen()
        {
            // Purchase navigation happens only after the user confirms with OK.
            if(MessageBox.Show(AppResources.PaidOption, String.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NavigateToMarketPlaceForPurchase();
            }
        }

        public static void ReviewApplication()
        {
            if (!Settings.NetworkIsAvailable)
            {
                ErrorManager.HandleNoInternetConnectionError();
                return;
            }

            try
            {
                // The review flag is cleared before Show, so the exit prompt is suppressed even
                // when Show throws and the catch swallows the error.
                Settings.ReviewDialogOnExit = false;

                MarketplaceReviewTask marketplaceReviewTask = new MarketplaceReviewTask();
                marketplaceReviewTask.Show();
            }
            catch
            {
                // at least do not crash
            }
        }

        public static void NavigateToMarketPlaceForPurchase()
        {
            if (!Settings.NetworkIsAvailable)
            {
                ErrorManager.HandleNoInternetConnectionError();
                return;
            }

            try
            {
                MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
                // The content identifier is set only for the free version. Otherwise the task is
                // shown with just the content type.
                if (Settings.IsFreeVersion)
                {
                    marketplaceDetailTask.ContentIdentifier = Settings.AppId;
                }
                marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
                marketplaceDetailTask.Show();
            }
            catch
            {
                // at least do not crash
            }
        }
        #endregion
        #endregion

        #region Public machinery

        public static bool IsInGridMode()
        {
            // checking if there is a selected grid element
            List<Element> selected = Controller.Board.SelectedElements;
            // Only the first selected element is checked. A selection that starts with a row or
            // column counts as grid mode whatever follows.
            if (selected.Count > 0)
            {
                Element element = selected.First();
                if (element.IsRow || element.IsColumn)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsInCellMode()
        {
            List<Element> selected = Controller.Board.SelectedElements;
            if (selected.Count > 0)
            {
                // Like IsInGridMode, only the first selected element decides the result.
                Element element = selected.First();
                if (element.IsCell)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsToBeIncludedInHistory(string name, string content, bool isGrid)
        {
            // Only unnamed expressions are filtered out. Grids and named elements are always
            // included. Example: an unnamed expression whose content equals Settings.ErrorResult
            // returns false, while the same content with a name returns true.
            if (!isGrid && String.IsNullOrEmpty(name))
            {
                if (String.IsNullOrEmpty(content) || content == Settings.ErrorResult)
                {
                    return false;
                }
            }
            return true;
        }

        public static void ClearOlderHistory()
        {
            // Example: with HistoryDaysSaved of 7, entries older than exactly seven days before
            // now are cleared.
            DateTime olderThanDate = DateTime.Now.AddDays(-1 * Settings.HistoryDaysSaved);
            Settings.History.ClearOldHistory(olderThanDate);
        }

        /// <summary>Returns a visible rectangle for control.</summary>
        public static Rect GetControlRectangle(FrameworkElement fwElement)
        {
            try
            {
                // Transforming the origin to the root visual gives the control's top-left corner
                // in root coordinates, the same space used for the container. A failed transform,
                // such as for a control not in the visual tree, returns an all-zero Rect.
                GeneralTransform gt = fwElement.TransformToVisual(Application.Current.RootVisual);
                Point offset = gt.Transform(new Point(0, 0));

                Size size = fwElement.RenderSize;
                if (fwElement != Controller.BoardPage.Container)
                {
                    size = new Size(size.Width, size.Height);
                }

                return new Rect(offset, size);
            }
            catch
            {
                // at least do not crash - at worst it is a bug
            }
            return new Rect();
        }

        /// <summary>Checks if parent rectangle contains a child one.</summary>
        public static bool ContainsRect(Rect parentRectangle, Rect childRectangle)
        {
            // All four corners of the child must lie inside the parent.
            return parentRectangle.Contains(new Point(childRectangle.Left, childRectangle.Top))
                && parentRectangle.Contains(new Point(childRectangle.Left, childRectangle.Bottom))
                && parentRectangle.Contains(new Point(childRectangle.Right, childRectangle.Top))
                && parentRectangle.Contains(new Point(childRectangle.Right, childRectangle.Bottom));
        }

        /// <summary>Expands the rect size in each direction by a size.</summary>
        public static Rect InflateRect(Rect rect, double size)
        {
            // A negative size shrinks the rectangle. Example: (10, 10, 100×50) with 5 becomes (5,
            // 5) to (115, 65); with -5 it becomes (15, 15) to (105, 55).
            return new Rect(new Point(rect.Left - size, rect.Top - size), new Point(rect.Right + size, rect.Bottom + size));
        }

        /// <summary>Moves the given rectangle for a given vector.</summary>
        public static Rect MoveRect(Rect rect, double left, double top)
        {
            // Only the position changes; width and height are kept.
            return new Rect(rect.X + left, rect.Y + top, rect.Width, rect.Height);
        }

        /// <summary>Checks if intersection of two rectangles is empty rectangle or not.</summary>
        public static bool IntersectRect(Rect rect1, Rect rect2)
        {
            Rect tempRect = new Rect(rect1.X, rect1.Y, rect1.Width, rect1.Height);
            // Rect.Intersect changes the struct it is called on and makes it empty when the two
            // rectangles do not overlap, so the copy is tested for IsEmpty.
            tempRect.Intersect(rect2);
            return !tempRect.IsEmpty;
        }

        /// <summary>Maps Element to FrameworkIelement, identified by the same ID value.</summary>
        public static void MapElementToFrameworkElement(string elementId, FrameworkElement fwElement)
        {
            // The indexer adds or overwrites, so drawing the same id again replaces the old
            // control reference instead of throwing.
            BoardElementsMapping[elementId] = fwElement;
        }

        /// <summary>Moves the board to keep the element to which we are currently working (just being dragged or created) visible.</summary>
        public static void MoveBoardToKeepFocusedElementVisible()
        {
            // Pans the board so the most recently selected element, the one with the highest
            // SelectOrder, fits inside the container minus a margin. A side is corrected only when
            // the drag direction points that way, or when the board is static and the container is
            // larger than the element in that dimension. Name edits and content edits also allow
            // the left and right corrections respectively.
            List<Element> selected = Controller.Board.SelectedElements;
            if (selected.Count > 0)
            {
                // select only the element that was created last
                Element selectedElement = selected.OrderByDescending(item => item.SelectOrder).First();
                // Only elements that have a mapped control can be measured, so a selection without
                // one causes no pan.
                if (Controller.BoardElementsMapping.Keys.Contains(selectedElement.Id))
                {
                    // get box for currently selected element
                    Rect elementControlRectangle = Controller.GetControlRectangle(Controller.BoardPage.Container);
                    // A negative inflation keeps a margin of EndOfScreenBufferSize inside the
                    // visible container. Example: a 480×800 container at the origin with 20
                    // becomes (20, 20) to (460, 780).
                    elementControlRectangle = Controller.InflateRect(elementControlRectangle, -Settings.EndOfScreenBufferSize);

                    // get box for element which was being dragged (also translated to currently selected element)
                    Rect draggedControlRectangle = Controller.GetControlRectangle(Controller.BoardElementsMapping[selectedElement.Id]);

                    // check if dragged element contains currently selected element (in each direction)
                    if (!Controller.ContainsRect(elementControlRectangle, draggedControlRectangle))
                    {
                        // Trace: with the shrunk container above, an element whose top is at 10
                        // while static and shorter than the container gives top = 20 - 10 = 10, so
                        // the board moves down by 10.
                        double left = 0.0;
                        double top = 0.0;

                        if (elementControlRectangle.Top > draggedControlRectangle.Top)
                        {
                            // element hidden from top
                            if (new List<DragDirections>() { DragDirections.Top, DragDirections.TopLeft, DragDirections.TopRight }.Contains(Controller.DragDirection)
                                || (Controller.DragDirection == DragDirections.Static && elementControlRectangle.Height > draggedControlRectangle.Height))
                            {
                                top = elementControlRectangle.Top - draggedControlRectangle.Top;
                            }
                        }
                        // When both vertical edges stick out, this bottom check runs second and
                        // overwrites the top correction.
                        if (elementControlRectangle.Bottom < draggedControlRectangle.Bottom)
                        {
                            // element hidden from bottom
                            if (new List<DragDirections>() { DragDirections.Bottom, DragDirections.BottomLeft, DragDirections.BottomRight }.Contains(Controller.DragDirection)
                                || (Controller.DragDirection == DragDirections.Static && elementControlRectangle.Height > draggedControlRectangle.Height))
                            {
                                top = elementControlRectangle.Bottom - draggedControlRectangle.Bottom;
                            }
                        }
                        // A name edit on a static board always allows a left correction, even when
                        // the element is wider than the container.
                        if (elementControlRectangle.Left > draggedControlRectangle.Left)
                        {
                            // element hidden from left
                            if (new List<DragDirections>() { DragDirections.Left, DragDirections.TopLeft, DragDirections.BottomLeft }.Contains(Controller.DragDirection)
                                || (Controller.DragDirection == DragDirections.Static && (elementControlRectangle.Width > draggedControlRectangle.Width || Controller.CurrentAction == InteractionTypes.ChangeElementName)))
                            {
                                left = elementControlRectangle.Left - draggedControlRectangle.Left;
                            }
                        }

                        // The right check runs after the left one and overwrites its value when
                        // both apply. A content edit on a static board always allows it.
                        if (elementControlRectangle.Right < draggedControlRectangle.Right)
                        {
                            // element hidden from right
                            if (new List<DragDirections>() { DragDirections.Right, DragDirections.TopRight,  DragDirections.BottomRight }.Contains(Controller.DragDirection)
                                || (Controller.DragDirection == DragDirections.Static && (elementControlRectangle.Width > draggedControlRectangle.Width || Controller.CurrentAction == InteractionTypes.ChangeElementContent)))
                            {
                                left = elementControlRectangle.Right - draggedControlRectangle.Right;
                            }
                        }

                        Controller.MoveBoard(left, top);
                    }
                }
            }
        }

        /// <summary>Moves the board with animation for a given horizontal and vertical distances from its current position, and sets the new offset in the model.</summary>
        public static void MoveBoard(double horizontalOffset, double verticalOffset)
        {
            // A zero move is skipped, so Board.Offset is left untouched. Otherwise the translation
            // and Board.Offset stay equal, which DrawBoard relies on to restore the pan.
            if (horizontalOffset != 0 || verticalOffset != 0)
            {
                Controller.BoardPage.BoardTranslateTransform.X += horizontalOffset;
                Controller.BoardPage.BoardTranslateTransform.Y += verticalOffset;

                Controller.Board.Offset = new Point(Controller.BoardPage.BoardTranslateTransform.X, Controller.BoardPage.BoardTranslateTransform.Y);
            }
        }

        /// <summary>Translates the board's offset in the opposite direction of the currently selected element.</summary>
        public static void CenterElement(string elementId)
        {
            // Moves the board by the distance between the container centre and the element centre.
            // Trace: container centre (240, 400) and element centre (300, 500) move the board by
            // (-60, -100). An id without a mapped control leaves the board unchanged.
            if (Controller.BoardElementsMapping.Keys.Contains(elementId))
            {
                Rect controlRectangle = Controller.GetControlRectangle(Controller.BoardPage.Container);
                Rect elementControlRectangle = Controller.GetControlRectangle(Controller.BoardElementsMapping[elementId]);

                Point screenCenter = new Point(controlRectangle.Left + (controlRectangle.Width / 2), controlRectangle.Top + (controlRectangle.Height / 2));
                Point elementCenter = new Point(elementControlRectangle.Left + (elementControlRectangle.Width / 2), elementControlRectangle.Top + (elementControlRectangle.Height / 2));

                Controller.MoveBoard(screenCenter.X - elementCenter.X, screenCenter.Y - elementCenter.Y);
            }
        }
        #endregion
        #endregion
    }
}
