/*
 * Draws a table-like board element as a Grid of bordered cells, placed on a canvas at the
 * element's offset. DrawGrid reads rows, columns and cells through Controller and calls AddCell
 * for each one. AddCell picks the highlight background, draws text or a nested ElementControl,
 * adds grid lines, hooks gestures and registers the cell with Controller. AddDelimiters places the
 * separator lines before the finished Grid joins Root, and a failed draw is reported and removes
 * the element from the board.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Blackboard_Calculator_WP7.Controls
{
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Units;
using System.Windows.Documents;
using Microsoft.Phone.Controls;

/// <summary>
/// User control representing a grid
/// </summary>
public partial class GridControl : UserControl
{
	/// <summary>
	/// Describes cell types inside a grid
	/// </summary>
	public enum CellTypes
	{
		ColumnName = 1,
		RowName = 2,
		Content = 3,
		ColumnResult = 4,
		RowResult = 5,		
		GridHeader = 6
    }

	public GridControl()
	{
		// Required to initialize variables
		InitializeComponent();
	}
	/// <summary>
	/// Gets or sets the data element which UI element is associated to
	/// </summary>
	public Element DataElement { get; set; }

	/// <summary>
	/// Appends plain row and column definitions; DrawGrid asks for four more than the data counts
	/// to leave room for header, trailing entry, delimiter and result lines.
	/// </summary>
	protected void BuildGridDimensions(int rows, int columns, Grid LayoutRoot)
	{
		for (int row = 0; row < rows; row++)
		{
			RowDefinition rowDefinition = new RowDefinition();            
			LayoutRoot.RowDefinitions.Add(rowDefinition);
		}

		for (int column = 0; column < columns; column++)
		{
            ColumnDefinition columnDefinition = new ColumnDefinition();            
            LayoutRoot.ColumnDefinitions.Add(columnDefinition);
		}
	}

	/// <summary>
	/// Builds one cell Border, fills it and places it at gridRowIndex and gridColumnIndex of
	/// LayoutRoot. A cell is highlighted when it, its parent container, its row or its column is
	/// selected directly or through a reference. It is a drop target when any of those is one.
	/// rowElement and columnElement may be null for header and name cells.
	/// </summary>
	protected void AddCell(Element dataElement, CellTypes cellType, int gridRowIndex, int gridColumnIndex, int numberOfRows, int numberOfColumns, Element rowElement, Element columnElement, Grid LayoutRoot)
	{
		bool isSelected = Controller.IsSelectedThroughReference(dataElement);
		bool isRowSelected = Controller.IsSelectedThroughReference(rowElement);
		bool isColumnSelected = Controller.IsSelectedThroughReference(columnElement);

		var container = Controller.Board.FindElement(dataElement.ParentElementId);
        var childSelected = Controller.ElementHasSelectedChild(dataElement);

		bool highlight = (dataElement.IsSelected || isSelected ||
				(container != null && container.IsSelected) ||
				(rowElement != null && (rowElement.IsSelected || isRowSelected)) ||
				(columnElement != null && (columnElement.IsSelected || isColumnSelected)));

		bool isDropTarget = (dataElement.IsDropTarget ||
				(container != null && container.IsDropTarget) ||
				(rowElement != null && rowElement.IsDropTarget) ||
				(columnElement != null && columnElement.IsDropTarget));

		Border cellContainer = new Border();

		// Result cells reuse the row or column element already named by its name cell, so they
		// stay unnamed.
		if (cellType != CellTypes.RowResult && cellType != CellTypes.ColumnResult)
		{
			cellContainer.Name = dataElement.Id;
		}

		// The tag stores zero-based data indices, so header row or column 0 becomes -1; for
		// example, grid row 2, column 3 is data row 1, column 2.
		cellContainer.Tag = new FrameworkElementData(true, new CellData(this.DataElement.Id, gridRowIndex - 1, gridColumnIndex - 1));
		cellContainer.Style = Application.Current.Resources["CellStyle"] as Style;

        Border cellContentContainer = new Border();

		cellContentContainer.Padding = new Thickness(5.0);

		if (isDropTarget || highlight)
		{
			// Result cells get no highlight background. A highlighted row draws a horizontal band
			// whose ends fall on column 0 and on column numberOfColumns+1. Otherwise a vertical
			// band spans rows 0 to numberOfRows+1 when there is no container, when the container
			// or the column is selected or a drop target, or when the column is selected through a
			// reference. Any other case gets the full horizontal brush.
			if (cellType != CellTypes.ColumnResult && cellType != CellTypes.RowResult)
			{
				if (rowElement != null && (rowElement.IsSelected || isRowSelected || rowElement.IsDropTarget))
				{
					if (gridColumnIndex == 0)
					{
						cellContainer.Background = Application.Current.Resources["HorizontalLeftBrush"] as ImageBrush;
					}
					else if (gridColumnIndex == numberOfColumns + 1)
					{
						cellContainer.Background = Application.Current.Resources["HorizontalRightBrush"] as ImageBrush;
					}
					else
					{
						cellContainer.Background = Application.Current.Resources["HorizontalRepeatBrush"] as ImageBrush;
					}
				}
				else
				{
					if (container == null || (container != null && (container.IsSelected || container.IsDropTarget))
                        || (columnElement != null && (columnElement.IsSelected || isColumnSelected || columnElement.IsDropTarget)))
					{
						if (gridRowIndex == 0)
						{
							cellContainer.Background = Application.Current.Resources["VerticalTopBrush"] as ImageBrush;
						}
						else if (gridRowIndex == numberOfRows + 1)
						{
							cellContainer.Background = Application.Current.Resources["VerticalBottomBrush"] as ImageBrush;
						}
						else
						{
							cellContainer.Background = Application.Current.Resources["VerticalMiddleBrush"] as ImageBrush;
						}
					}
					else
					{
						cellContainer.Background = Application.Current.Resources["HorizontalWholeBrush"] as ImageBrush;
					}
				}
			}
		}

		if (highlight)
		{
			cellContainer.Opacity = 1.0;
		}

		// Set after the highlight opacity, so a cell that is both highlighted and a drop target
		// shows at 0.6.
		if (isDropTarget)
		{
			cellContainer.Opacity = 0.6;
		}

		// A selected content cell, or one whose element has a selected child, is drawn as a full
		// ElementControl together with its container; every other cell shows text.
		if (cellType == CellTypes.Content && (dataElement.IsSelected || childSelected))
		{
            var elementControl = new ElementControl();                    
			elementControl.DrawElement(dataElement, container);
            cellContentContainer.Child = elementControl;
		}
		else
		{
			TextBlock cellText = new TextBlock();

			// Elements with the Unsupported unit show the error result instead of their formatted
			// content.
			string stringResult = dataElement.Unit == Units.ExpressionUnit.Items["Unsupported"] ? Settings.ErrorResult : ValueFormatter.Format(dataElement.Content, true);

			switch (cellType)
			{
				case CellTypes.Content:

					Run resultRun = new Run();
					Run unitRun = new Run();

					resultRun.Text = stringResult;
					unitRun.Text = (dataElement.Unit) == null ? string.Empty : " " + dataElement.Unit.Name;
					
					cellText.Inlines.Add(resultRun);
					cellText.Inlines.Add(unitRun);

					break;

				case CellTypes.RowName:
				case CellTypes.ColumnName:
				case CellTypes.GridHeader:

					cellText.Text = dataElement.Name;
					cellText.Foreground = Application.Current.Resources["GreenBrush"] as SolidColorBrush;

					break;
				case CellTypes.RowResult:
				case CellTypes.ColumnResult:

					cellText.Foreground = Application.Current.Resources["YellowDesignBrush"] as SolidColorBrush;

	                // While highlighted, a result cell shows its operation name in parentheses;
	                // otherwise it shows the separator, the value and the unit.
	                if (highlight)
	                {
	                    cellText.Text = "(" + dataElement.Operation.NameInGrid + ")";
	                }
	                else
	                {
	                    Run equalSign = new Run();
	                    equalSign.Text = Settings.ResultSeparator;
	                    equalSign.FontSize = Settings.EqualSignFontSize;

	                    Run result = new Run();
	                    result.Text = stringResult;

	                    Run unit = new Run();
	                    unit.Text = (dataElement.Unit) == null ? string.Empty : " " + dataElement.Unit.Name;

	                    cellText.Inlines.Add(equalSign);
	                    cellText.Inlines.Add(result);
	                    cellText.Inlines.Add(unit);       
	                }

					break;
			}

			cellText.Style = Application.Current.Resources["ContentStyle"] as Style;
			cellContentContainer.Child = cellText;
		}


		cellContainer.Child = cellContentContainer;

		// Header and result cells get no grid lines. Cells other than row names get a left line on
		// the outer border, and cells other than column names get a top line on the inner border,
		// with end pieces at the first and last row or column.
		if (cellType != CellTypes.GridHeader && cellType != CellTypes.RowResult && cellType != CellTypes.ColumnResult)
		{
            if (cellType != CellTypes.RowName && gridRowIndex <= numberOfRows + 1)
            {
                if (gridRowIndex == 0)
                {
                    cellContainer.BorderBrush = Application.Current.Resources["WhiteLineTopBrush"] as ImageBrush;
                }
                else if (gridRowIndex == numberOfRows + 1)
                {
                    cellContainer.BorderBrush = Application.Current.Resources["WhiteLineBottomBrush"] as ImageBrush;
                }
                else
                {
                    cellContainer.BorderBrush = Application.Current.Resources["WhiteLineVerticalRepeatBrush"] as ImageBrush;
                }

                cellContainer.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
            }

            if (cellType != CellTypes.ColumnName && gridColumnIndex <= numberOfColumns + 1)
            {
                if (gridColumnIndex == 0)
                {
                    cellContentContainer.BorderBrush = Application.Current.Resources["WhiteLineLeftBrush"] as ImageBrush;
                }
                else if (gridColumnIndex == numberOfColumns + 1)
                {
                    cellContentContainer.BorderBrush = Application.Current.Resources["WhiteLineRightBrush"] as ImageBrush;
                }
                else
                {
                    cellContentContainer.BorderBrush = Application.Current.Resources["WhiteLineHorizontalRepeatBrush"] as ImageBrush;
                }

                cellContentContainer.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
            }
		}

		cellContainer.SetValue(Grid.RowProperty, gridRowIndex);
		cellContainer.SetValue(Grid.ColumnProperty, gridColumnIndex);		

		// All cells share these handlers, which read the cell's grid row and column, or its Name,
		// back from the Border.
		var listener = GestureService.GetGestureListener(cellContainer);
		listener.Tap += new EventHandler<Microsoft.Phone.Controls.GestureEventArgs>(GestureListener_Tap);
		listener.DoubleTap += new EventHandler<Microsoft.Phone.Controls.GestureEventArgs>(GestureListener_DoubleTap);
		listener.DragStarted += GestureListener_DragStarted;
		listener.DragCompleted += GestureListener_DragCompleted;
		
        LayoutRoot.Children.Add(cellContainer);		

        Controller.MapElementToFrameworkElement(dataElement.Id, cellContainer);
	}

	protected void GestureListener_Tap(object sender, Microsoft.Phone.Controls.GestureEventArgs args)
	{
		var element = sender as FrameworkElement;

		// Passes grid positions, not data indices, so row 0 and column 0 mean the header and name
		// cells.
		Controller.TapOnGridElement(this.DataElement, (int)element.GetValue(Grid.RowProperty), (int)element.GetValue(Grid.ColumnProperty));

		args.Handled = true;
	}

	protected void GestureListener_DoubleTap(object sender, Microsoft.Phone.Controls.GestureEventArgs args)
	{
		var element = sender as FrameworkElement;

        Controller.DoubleTapOnGridElement(this.DataElement, (int)element.GetValue(Grid.RowProperty), (int)element.GetValue(Grid.ColumnProperty));

		args.Handled = true;
	}

	private void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs args)
	{
		try
		{
			// The cell's top-left point is converted to board coordinates and reported as its
			// offset; a failure there is ignored so the drag still starts.
			var transform = (sender as UIElement).TransformToVisual(Controller.BoardPage.Board);
			var canvasCoordinates = transform.Transform(new Point(0, 0));

			Controller.ElementOffsetChanged((sender as FrameworkElement).Name, canvasCoordinates);
		}
		catch{}

		Controller.ElementDragStarted((sender as FrameworkElement).Name);		
		args.Handled = true;
	}

	private void GestureListener_DragCompleted(object sender, DragCompletedGestureEventArgs args)
	{
		Controller.ElementDragCompleted();
		args.Handled = true;
	}

	private void CellContainer_SizeChanged(object sender, SizeChangedEventArgs args)
	{
		string elementId = (sender as FrameworkElement).Name;

		// The grid's own size is reported by Root_SizeChanged, so a cell carrying the grid's id is
		// skipped here.
		if (elementId != this.DataElement.Id)
		{
			Controller.ElementSizeChanged(elementId, args.NewSize);
		}
	}

	/// <summary>
	/// Puts a horizontal line on row horizontalIndex spanning verticalIndex+2 columns, and a
	/// vertical line on column verticalIndex spanning horizontalIndex+2 rows; with DrawGrid's
	/// arguments both lines cross the whole grid.
	/// </summary>
	protected void AddDelimiters(int horizontalIndex, int verticalIndex, bool toShowRowDelimiter, bool toShowColumnDelimiter, Grid LayoutRoot)
	{
		if (toShowRowDelimiter)
		{
			HorizontalDesignerLineControl horizontalLine = new HorizontalDesignerLineControl();
			horizontalLine.SetValue(Grid.RowProperty, horizontalIndex);
			horizontalLine.SetValue(Grid.ColumnSpanProperty, verticalIndex + 2);

			LayoutRoot.Children.Add(horizontalLine);
		}

		if (toShowColumnDelimiter)
		{
			VerticalDesignerLineControl verticalLine = new VerticalDesignerLineControl();

			verticalLine.SetValue(Grid.ColumnProperty, verticalIndex);
			verticalLine.SetValue(Grid.RowSpanProperty, horizontalIndex + 2);

			LayoutRoot.Children.Add(verticalLine);
		}
	}

	private void Root_SizeChanged(object sender, SizeChangedEventArgs args)
	{
		Controller.ElementSizeChanged(this.DataElement.Id, args.NewSize);
	}

	public void DrawGrid(Element dataElement)
	{	
		Grid gridControl = new Grid();

		// Set first, because AddCell stamps this.DataElement.Id into every cell's tag.
		this.DataElement = dataElement;

		try
		{
			Canvas.SetLeft(this, dataElement.Offset.X);
			Canvas.SetTop(this, dataElement.Offset.Y);

			this.Name = dataElement.Id;
			
			int numberOfRows = dataElement.Elements.Count;			
			int numberOfColumns = dataElement.ColumnElements.Count;

            // Example with 2 rows and 3 columns, giving a 6 by 7 grid. Row 0 holds the header and
            // column names, rows 1–3 hold data plus a trailing row, row 4 the horizontal delimiter
            // and row 5 the column results. Columns follow the same plan: names in 0, content in
            // 1–4, delimiter in 5, results in 6.
            BuildGridDimensions(numberOfRows + 4, numberOfColumns + 4, gridControl);
            
			int verticalIndex = 0;
			int horizontalIndex = 0;

			bool rowDelimiter = false;
			bool columnDelimiter = false;

			AddCell(dataElement, CellTypes.GridHeader, 0, 0, numberOfRows, numberOfColumns, null, null, gridControl);

			verticalIndex = 1;

			// Call UI for columns
			for (int colIndex = 0; colIndex < numberOfColumns + 1; colIndex++)
			{
				// The loop runs one past the column count, so the trailing column is read with the
				// flag false. Its result cell goes to row numberOfRows+3 only when it has an
				// operation plus content or a selection.
				Element columnElement = Controller.ReadColumn(dataElement, colIndex, colIndex < numberOfColumns);
				
				AddCell(columnElement, CellTypes.ColumnName, 0, verticalIndex, numberOfRows, numberOfColumns, null, columnElement, gridControl);
                
				if (columnElement.Operation != null)
				{
                    if (!string.IsNullOrEmpty(columnElement.Content) || columnElement.IsSelected || dataElement.IsSelected)
                    {
                        columnDelimiter = true;
                        AddCell(columnElement, CellTypes.ColumnResult, numberOfRows + 3, verticalIndex, numberOfRows, numberOfColumns, null, columnElement, gridControl);
                    }
				}

				verticalIndex++;
			}

			horizontalIndex = 1;

			//Call UI for rows
			for (int rowIndex = 0; rowIndex < numberOfRows + 1; rowIndex++)
			{
				Element rowElement = Controller.ReadRow(dataElement, rowIndex, rowIndex < numberOfRows);

				AddCell(rowElement, CellTypes.RowName, horizontalIndex, 0, numberOfRows, numberOfColumns, rowElement, null, gridControl);
				
				verticalIndex = 1;

				for (int colIndex = 0; colIndex < numberOfColumns + 1; colIndex++)
				{					
					Element cellElement = Controller.ReadCell(dataElement, rowIndex, colIndex, (rowIndex < numberOfRows) && (colIndex < numberOfColumns));
					Element columnElement = Controller.ReadColumn(dataElement, colIndex, colIndex < numberOfColumns);

					AddCell(cellElement, CellTypes.Content, horizontalIndex, verticalIndex++, numberOfRows, numberOfColumns, rowElement, columnElement, gridControl);
				}

				if (rowElement.Operation != null)
				{
					if (!string.IsNullOrEmpty(rowElement.Content) || rowElement.IsSelected || dataElement.IsSelected)
                    {
                        rowDelimiter = true;
						// After the inner loop verticalIndex is numberOfColumns+2, so the
						// pre-increment places the row result at column numberOfColumns+3, past
						// the delimiter column.
						AddCell(rowElement, CellTypes.RowResult, horizontalIndex, ++verticalIndex, numberOfRows, numberOfColumns, rowElement, null, gridControl);
                    }
				}

				horizontalIndex++;
			}

			// plus numer of headers and result columns and rows (2)
			AddDelimiters(numberOfRows + 2, numberOfColumns + 2, columnDelimiter, rowDelimiter, gridControl);

			Controller.MapElementToFrameworkElement(dataElement.Id, this);
				
			// The Grid joins Root only after every cell is built, so a failure leaves Root without
			// it.
			Root.Children.Add(gridControl);
		}
		catch (Exception ex)
		{			
			// On any failure the serialized board is reported, the element is deleted and the
			// board is refreshed.
			Blackboard_Calculator_WP7.BusinessLogic.HandleExceptionHelper.HandleException(ex, Controller.Board.Serialize());
			Controller.Board.DeleteElement(dataElement);
			Controller.OnBoardChanged();			
		}

	}

	public void UpdateGrid(Element dataElement)
	{
		// DrawGrid adds a new Grid on each call, so Root is cleared first to keep only one.
		Root.Children.Clear();
		DrawGrid(dataElement);
	}
}
}
