/*
 * Shows a sliding horizontal list of options, or a progress message, and forwards the user's
 * choice to Controller. ShowScroller fills the list for the given mode and starts the show
 * animation only while the list is collapsed and has items. HideScroller animates only while the
 * list is expanded and no progress message is visible. Choosing an item dispatches by item type,
 * may replace the list with a sub-level, and resets the horizontal scroll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Blackboard_Calculator_WP7.BusinessLogic;
using Microsoft.Phone.Controls;

namespace Blackboard_Calculator_WP7.Controls
{
	public partial class ScrollerControl : UserControl
	{
		public ScrollerControl()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		public void ShowScroller(ScrollerModes mode, object data)
		{
			IList dataContext = null;

			switch (mode)
			{
                case ScrollerModes.UnitOperationsData:
					dataContext = Controller.LoadScrollerUnitOperationsData(null, false);
					break;
                case ScrollerModes.ElementOption:
					dataContext = Controller.LoadOptions(data);
					break;

					// Progress mode only shows the message panel and returns before the list is
					// touched.
					case ScrollerModes.ProgressMessage:
					this.TextBlockOperationInProgress.Text = Convert.ToString(data);
					this.pBarIndetermined.IsIndeterminate = true;
					this.MessagePanel.Visibility = Visibility.Visible;
					return;

                case ScrollerModes.BoardOption:
					dataContext = Controller.LoadBoardOptions(data);
					break;
			}

			ScrollerItemsListBox.ItemsSource = dataContext;

			// A list height of 0 counts as collapsed, so showing an already open scroller only
			// swaps its items.
			if (dataContext.Count > 0 && this.ScrollerItemsListBox.Height == 0)
			{
				ScrollerShowStoryBoard.Begin();
			}
		}

		public void HideScroller()
		{
			if (this.ScrollerItemsListBox.Height > 0 &&
				this.MessagePanel.Visibility == Visibility.Collapsed)
			{
				ScrollerHideStoryBoard.Begin();
			}
		}

		public void HideProgressMessage()
		{
			this.pBarIndetermined.IsIndeterminate = false;
			this.MessagePanel.Visibility = Visibility.Collapsed;			
		}

		private void ScrollerItemsListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var animationItem = ScrollerItemsListBox.SelectedItem as ListBoxScrollerItem;

			if (animationItem != null)
			{
				// Items that are not trial items go to PaidOptionChosen and return early, leaving
				// the scroll position unchanged.
				if (!animationItem.IsTrial)
				{
                    Controller.PaidOptionChosen();
					return;
				}
				
				if (animationItem.Type == ScrollerItemTypes.ElementOption)
				{
					// The item id is converted to an integer and cast to the option enum.
					Controller.ApplyElementOption((AvailableElementOptions)Convert.ToInt32(animationItem.Id), animationItem.Data);
				}
                else if (animationItem.Type == ScrollerItemTypes.BoardOption)
                {
                    Controller.ApplyBoardOption((BoardOptions)Convert.ToInt32(animationItem.Id), animationItem.Data);	
                }
				else
				{					
					var selectedData = animationItem.Data as OperationUnitItemSettings;

					if (animationItem.Type == ScrollerItemTypes.Unit && selectedData.ToDelete)
					{
						Controller.ScrollerDeleteOptionChosen();
					}
					else if (selectedData.IsGroup)
					{
						// A group item reloads the list for that group's id, passing its ToGoBack
						// flag, without animating.
						IList dataContext = Controller.LoadScrollerUnitOperationsData(animationItem.Id, selectedData.ToGoBack);
						ScrollerItemsListBox.ItemsSource = dataContext;
					}
					else
					{
                        Controller.ScrollerItemChosen(animationItem.Type, animationItem.Id);
					}										
				}
				
				// The ScrollViewer is found by name inside the list's first visual child, so the
				// list starts again from its left edge.
				var subScroller = VisualTreeHelper.GetChild(ScrollerItemsListBox, 0) as FrameworkElement;
				var scrollViewer = subScroller.FindName("ScrollViewer") as ScrollViewer;
				
				scrollViewer.ScrollToHorizontalOffset(0.0);
			}
		}

		private void GestureListener_Disable(object sender, Microsoft.Phone.Controls.GestureEventArgs args)
		{
			args.Handled = true;
		}

		/// <summary>
		/// Each handler is removed before it is added, so repeated calls leave one subscription.
		/// The handlers only mark gestures handled, which keeps taps and drags on the scroller from
		/// reaching handlers further up.
		/// </summary>
		public void BoundHandlers()
		{
			var listener = GestureService.GetGestureListener(this);
			listener.Tap -= GestureListener_Disable;
			listener.Tap += GestureListener_Disable;
			listener.DoubleTap -= GestureListener_Disable;
			listener.DoubleTap += GestureListener_Disable;
			listener.DragStarted -= GestureListener_Disable;
			listener.DragStarted += GestureListener_Disable;
			listener.DragDelta -= GestureListener_Disable;
			listener.DragDelta += GestureListener_Disable;
			listener.DragCompleted -= GestureListener_Disable;
			listener.DragCompleted += GestureListener_Disable;
		}

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turns the watch-demo option off and refreshes the board.
            Settings.ShowWatchDemoOption = false;            
            Controller.OnBoardChanged();
        }
	}
    
}
