/*
 * Renders one board element as a horizontal strip of text blocks and recurses into a new
 * ElementControl for each child element, so a whole expression becomes a tree of nested controls.
 * A top-level element is placed on the board canvas at its Offset and gets a line and a "= result
 * unit" row. Every control registers itself with Controller under the element id, and it reports
 * taps, double taps, drags and size changes to Controller using its Name. DrawElement only adds
 * children to Root; UpdateElement clears Root before redrawing. If drawing fails, the whole
 * top-level expression is deleted from the board and the board is refreshed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Blackboard_Calculator_WP7.BusinessLogic;
using Microsoft.Phone.Controls;

namespace Blackboard_Calculator_WP7.Controls
{
    public partial class ElementControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ElementControl()
        {
            InitializeComponent();
            // Size reports are keyed by Name, which DrawElement sets to the element id, or to the
            // reference's id for children of a reference.
            this.SizeChanged += ElementControl_SizeChanged;
            SetHandlers();
        }

        #region Event handlers

        /// <summary>
        /// Sets the event handlers
        /// </summary>
        private void SetHandlers()
        {
            // The toolkit's GestureService returns the listener attached to this control, and the
            // handlers below are hooked onto it.
            GestureListener gestureListener = GestureService.GetGestureListener(this);
            gestureListener.DragStarted += GestureListener_DragStarted;
            gestureListener.DragCompleted += GestureListener_DragCompleted;
            gestureListener.Tap += this.GestureListener_Tap;
            gestureListener.DoubleTap += this.GestureListener_DoubleTap;
        }

        /// <summary>
        /// Tap event
        /// </summary>
        /// <param name="args">Gesture event args</param>
        private void GestureListener_Tap(object sender, GestureEventArgs args)
        {
            Controller.TapOnElement(this.Name);
            // Marking the gesture handled stops it from reaching ancestor controls, which are the
            // ElementControls of parent elements. Without this, the parent elements would also
            // receive the tap.
            args.Handled = true;
        }

        /// <summary>
        /// Double Tap event
        /// </summary>       
        /// <param name="args">Gesture event args</param>
        private void GestureListener_DoubleTap(object sender, GestureEventArgs args)
        {
            // Uses the same Name-based routing and handling as Tap.
            Controller.DoubleTapOnElement(this.Name);
            args.Handled = true;
        }

        /// <summary>
        /// DragStarted event
        /// </summary>
        /// <param name="args">Drag event arguments</param>
        private void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs args)
        {
            try
            {
                // Transforming the local point (0,0) gives this control's top-left corner in
                // board-canvas coordinates. Any failure here is swallowed, so the drag still
                // starts, just without an updated offset.
                GeneralTransform transform = this.TransformToVisual(Controller.BoardPage.Board);
                Point canvasCoordinates = transform.Transform(new Point(0, 0));
                Controller.ElementOffsetChanged(this.Name, canvasCoordinates);
            }
            catch
            {
            }

            // Runs after the offset update, so Controller already holds the current position when
            // it is told the drag has begun.
            Controller.ElementDragStarted(this.Name);
            args.Handled = true;
        }

        private void ElementControl_SizeChanged(object sender, SizeChangedEventArgs args)
        {
            Controller.ElementSizeChanged(this.Name, args.NewSize);
        }

        /// <summary>
        /// Dragging ended
        /// </summary>
        /// <param name="args">Arguments</param>
        private void GestureListener_DragCompleted(object sender, DragCompletedGestureEventArgs args)
        {
            // No element id is passed here; the call relies on Controller having recorded the
            // element at drag start.
            Controller.ElementDragCompleted();
            args.Handled = true;
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Builds the controll for given element
        /// </summary>
        /// <param name="dataElement">The element to build control for</param>
        public void DrawElement(Element dataElement, Element parentElement)
        {
            // Create nested control placeholder
            StackPanel controlPlaceholder = new StackPanel();
            // This panel holds the name, operator, arguments and separators. It is inserted at
            // index 0 at the end, so it appears above the line and result row added earlier for
            // top elements.
            controlPlaceholder.Orientation = Orientation.Horizontal;

            try
            {
                // fetching commonly querried informations
                bool selectedThroughReference = Controller.IsSelectedThroughReference(dataElement); // because it might be called repeatedly
                // Only a top element (no parent) is positioned on the canvas; nested controls are
                // laid out by their parent's StackPanel.
                bool topElement = parentElement == null;

                // Position top element and draw its result
                if (topElement)
                {
                    Canvas.SetLeft(this, dataElement.Offset.X);
                    Canvas.SetTop(this, dataElement.Offset.Y);

                    // The result row is drawn only for a non-reference element that has an
                    // operation and non-empty content. If its unit is the "Unsupported" entry,
                    // Settings.ErrorResult is shown instead of the content.
                    if (!dataElement.IsReference && dataElement.Operation != null && !String.IsNullOrEmpty(dataElement.Content))
                    {
                        HorizontalDesignerLineControl horizontalLine = new HorizontalDesignerLineControl();
                        Root.Children.Add(horizontalLine);

                        TextBlock resultExpression = new TextBlock();
                        Run equalSign = new Run();
                        equalSign.Text = Settings.ResultSeparator;
                        equalSign.FontSize = Settings.EqualSignFontSize;
                        Run result = new Run();
                        result.Text = ValueFormatter.Format(dataElement.Unit == Units.ExpressionUnit.Items["Unsupported"] ? Settings.ErrorResult : dataElement.Content, true);
                        resultExpression.Inlines.Add(equalSign);
                        resultExpression.Inlines.Add(result);

                        Run unit = new Run();
                        // A null unit adds nothing; otherwise the unit name is added after a
                        // space.
                        unit.Text = dataElement.Unit == null ? String.Empty : " " + dataElement.Unit.Name;
                        resultExpression.Inlines.Add(unit);

                        resultExpression.Foreground = Application.Current.Resources["YellowDesignBrush"] as SolidColorBrush;
                        resultExpression.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        Root.Children.Add(resultExpression);
                    }
                }

                // A child of a reference is shown as plain content and behaves as part of the
                // reference. Its Name takes the reference's id, so gestures on it act on the
                // reference.
                bool isChildOfReference = (parentElement != null) && parentElement.IsReference;

                // Arrange background if selected
                Name = isChildOfReference ? parentElement.Id : dataElement.Id;

                Tag = new FrameworkElementData(!isChildOfReference, null);

                // The highlight applies when the element is selected, selected through a
                // reference, or a drop target. Children of a reference are never highlighted
                // themselves.
                if (!isChildOfReference && (selectedThroughReference || dataElement.IsSelected || dataElement.IsDropTarget))
                {
                    Root.Background = Application.Current.Resources["HorizontalWholeBrush"] as ImageBrush;
                }
                else
                {
                    Root.Background = new SolidColorBrush(Colors.Transparent);
                }

                // A drop target is drawn at 60% opacity.
                Root.Opacity = dataElement.IsDropTarget ? 0.6 : 1.0;

                // Draw element's name if selected
                if (topElement || dataElement.IsSelected)
                {
                    // The name label is always shown for top elements but only for selected nested
                    // ones, and only when the name is non-empty.
                    if (!String.IsNullOrEmpty(dataElement.Name))
                    {
                        TextBlock name = new TextBlock();
                        name.Text = dataElement.Name;
                        name.Foreground = Application.Current.Resources["GreenBrush"] as SolidColorBrush;
                        name.Margin = new Thickness(0, 0, 5, 0);
                        controlPlaceholder.Children.Add(name);
                    }
                }

                // Draw recursivly element's content
                // If element is not contant nor reference, draw its content
                if (!isChildOfReference && dataElement.Operation != null)
                {
                    // The arguments are wrapped in InSeparator/OutSeparator in three cases: a
                    // selected reference, a non-reference with BeforeArguments layout, or a nested
                    // non-cell element with children whose parent has no operation or a priority
                    // at least as high. For example, parent priority 2 and child priority 1 gives
                    // 2 >= 1, so the child is wrapped.
                    bool addTopArgumentsSeparator = (dataElement.IsReference && dataElement.IsSelected) ||
                                                    (!dataElement.IsReference && (dataElement.Operation.Layout == Operations.OperationLayouts.BeforeArguments ||
                                                                                    (!topElement && !dataElement.IsCell && dataElement.Elements.Count > 0 &&
                                                                                    (parentElement == null || parentElement.Operation == null || parentElement.Operation.Priority >= dataElement.Operation.Priority))));

                    // When this is true, each argument is preceded by its declared name in red.
                    // Arguments at indexes beyond Operation.Arguments get no label.
                    bool addArgumentsNames = Controller.ElementHasSelectedChildHelper(dataElement);

                    // The operator name comes before the arguments for a selected reference or a
                    // BeforeArguments layout; for BetweenArguments it is placed between children
                    // below.
                    if ((dataElement.IsReference && dataElement.IsSelected) ||
                        (!dataElement.IsReference && dataElement.Operation.Layout == Operations.OperationLayouts.BeforeArguments))
                    {
                        TextBlock operationName = new TextBlock();
                        operationName.Text = dataElement.Operation.NameInExpression;
                        operationName.Foreground = Application.Current.Resources["YellowDesignBrush"] as SolidColorBrush;
                        controlPlaceholder.Children.Add(operationName);
                    }

                    if (addTopArgumentsSeparator)
                    {
                        TextBlock separator = new TextBlock();
                        separator.Text = Settings.InSeparator;
                        controlPlaceholder.Children.Add(separator);
                    }

                    int elementsCount = dataElement.Elements.Count;

                    for (int i = 0; i < elementsCount; i++)
                    {
                        // Elements holds child ids, which are resolved through the board.
                        Element childElement = Controller.Board.FindElement(dataElement.Elements[i]);

                        if (addArgumentsNames && dataElement.Operation.Arguments.Count > i)
                        {
                            TextBlock argName = new TextBlock();
                            argName.Text = dataElement.Operation.Arguments[i].NameInExpression;
                            argName.Foreground = Application.Current.Resources["RedBrush"] as SolidColorBrush;
                            argName.FontSize = 26;
                            argName.VerticalAlignment = VerticalAlignment.Top;
                            controlPlaceholder.Children.Add(argName);
                        }

                        ElementControl childControl = new ElementControl();
                        // Recursion passes dataElement as the parent, which drives the
                        // top-element, reference and separator decisions in the child.
                        childControl.DrawElement(childElement, dataElement);
                        controlPlaceholder.Children.Add(childControl);

                        // Separators go only between consecutive children, so three children get
                        // two. BeforeArguments uses ArgumentsSeparator and BetweenArguments uses
                        // the operator name. Any other layout gets a padded, empty text block.
                        if (i != elementsCount - 1)
                        {
                            TextBlock middleSeparator = new TextBlock();
                            middleSeparator.Padding = new Thickness(5, 0, 5, 0);

                            if (dataElement.Operation.Layout == Operations.OperationLayouts.BeforeArguments)
                            {
                                middleSeparator.Text = Settings.ArgumentsSeparator;
                            }
                            else if (dataElement.Operation.Layout == Operations.OperationLayouts.BetweenArguments)
                            {
                                middleSeparator.Text = dataElement.Operation.NameInExpression;
                                middleSeparator.Foreground = Application.Current.Resources["YellowDesignBrush"] as SolidColorBrush;
                            }

                            controlPlaceholder.Children.Add(middleSeparator);
                        }
                    }

                    if (addTopArgumentsSeparator)
                    {
                        TextBlock separatorClosing = new TextBlock();
                        separatorClosing.Text = Settings.OutSeparator;
                        controlPlaceholder.Children.Add(separatorClosing);
                    }
                }
                else
                {
                    // Draw content
                    string content = dataElement.Unit == Units.ExpressionUnit.Items["Unsupported"] ? Settings.ErrorResult :
                                     ((!isChildOfReference && (selectedThroughReference || dataElement.IsSelected)) ? dataElement.Content :
                                        ValueFormatter.Format(dataElement.Content, true));

                    // Add separator if it's negative number
                    bool hasParentCountingIt = false;

                    // Decides whether the value sits after the first argument of the element that
                    // uses it. For a child of a reference, it checks the reference's own position
                    // inside the reference's parent.
                    if (isChildOfReference)
                    {
                        Element parentCountingElement = Controller.Board.FindElement(parentElement.ParentElementId);
                        hasParentCountingIt = (parentCountingElement != null) && (parentCountingElement.Elements.First() != parentElement.Id);
                    }
                    else
                    {
                        hasParentCountingIt = parentElement != null && parentElement.Elements.First() != dataElement.Id;
                    }

                    double result;
                    // A negative value is wrapped in InSeparator/OutSeparator only when all of
                    // these hold: it is not a cell, it has a parent, it is not the first argument,
                    // the parent is not a selected reference, and it parses as a negative number
                    // in Settings.UICulture. A leading negative first argument stays unwrapped.
                    bool needsNegativeResultSeparator = (!dataElement.IsCell && parentElement != null) && hasParentCountingIt &&
                                     (!parentElement.IsReference || !parentElement.IsSelected) &&
                                     Double.TryParse(content, NumberStyles.Any, Settings.UICulture, out result) &&
                                     result < 0;

                    if (needsNegativeResultSeparator)
                    {
                        TextBlock separator = new TextBlock();
                        separator.Text = Settings.InSeparator;
                        controlPlaceholder.Children.Add(separator);
                    }

                    TextBlock contentNode = new TextBlock();
                    contentNode.Text = content;
                    contentNode.Style = Application.Current.Resources["ContentStyle"] as Style;
                    controlPlaceholder.Children.Add(contentNode);

                    // Add unit name and closing separator if it's negative number
                    TextBlock unit = new TextBlock();
                    // Same unit suffix rule as the result row: empty for a null unit, otherwise a
                    // space and the unit name.
                    unit.Text = dataElement.Unit == null ? String.Empty : " " + dataElement.Unit.Name;
                    controlPlaceholder.Children.Add(unit);

                    if (needsNegativeResultSeparator)
                    {
                        TextBlock separator = new TextBlock();
                        separator.Text = Settings.OutSeparator;
                        controlPlaceholder.Children.Add(separator);
                    }
                }

                // Put the content in front of the root's children
                Root.Children.Insert(0, controlPlaceholder);
                // Registration uses the element's own id even when Name holds the reference's id.
                Controller.MapElementToFrameworkElement(dataElement.Id, this);
            }
            catch (Exception exception)
            {
                // The failure is reported with the serialized board. Then the whole top-level
                // expression containing the element is removed and the board is redrawn, so one
                // bad element removes its entire expression.
                HandleExceptionHelper.HandleException(exception, Controller.Board.Serialize());
                Controller.Board.DeleteElement(Controller.Board.FindTopElement(dataElement));
                Controller.OnBoardChanged();
            }
        }

        /// <summary>
        /// Updates itself
        /// </summary>
        /// <param name="dataElement">The element to build control for</param>
        public void UpdateElement(Element dataElement, Element parentElement)
        {
            // Clearing is needed because DrawElement only adds children; without it, the line,
            // result row and content would appear twice.
            Root.Children.Clear();
            DrawElement(dataElement, parentElement);
        }
        #endregion
    }
}
