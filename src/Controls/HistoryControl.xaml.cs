/*
 * Code-behind for the history panel: a category list picks a history section, and a second list
 * shows that section's entries. ShowHistory and HideHistory start the open and close storyboards,
 * and each checks HistoryGrid's height first. Choosing a category reloads entries through
 * Controller, and picking or inserting an entry hands it back to Controller. Gestures on the
 * control are marked handled once BoundHandlers has run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

using System.Windows.Input;
using System.Windows.Media.Animation;
using Blackboard_Calculator_WP7.BusinessLogic;
using Settings = Blackboard_Calculator_WP7.BusinessLogic.Settings;
using Microsoft.Phone.Shell;

namespace Blackboard_Calculator_WP7.Controls
{
	public partial class HistoryControl : UserControl
	{
		#region Constructors (1) 

		public HistoryControl()
		{
			InitializeComponent();
			ListBoxHistoryCategories.Visibility = Visibility.Collapsed;
		}


		#endregion Constructors 

		#region Methods (2) 


		#region Public Methods (2) 
		/// <summary>
		/// A category must be selected: with none, item is null and reading item.Tag throws.
		/// Convert.ToInt32 turns the Tag, such as the string "2", into the HistorySections value
		/// that is passed to Controller.
		/// </summary>
		public void LoadHistory()
		{
			ListBoxItem item = ListBoxHistoryCategories.SelectedItem as ListBoxItem;
			List<ListBoxHistoryItem> list = Controller.LoadHistory((HistorySections) Convert.ToInt32(item.Tag));
					
			ListBoxHistoryItems.ItemsSource = list;
			TextBlockNoItems.Visibility = list.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
			Controller.SwitchScroller(false);
		}

		public void ShowHistory()
		{
			if (HistoryGrid.Height == 0)
			{

				ListBoxHistoryCategories.Visibility = Visibility.Visible;
				// Moving SelectedIndex from -1 to 0 raises the category SelectionChanged handler,
				// which loads the history. LoadHistory is called directly only when a category is
				// already selected, because reselecting the same index raises no event.
				if(ListBoxHistoryCategories.SelectedIndex==-1)
				{
					ListBoxHistoryCategories.SelectedIndex = 0;
				}
				else
				{
					LoadHistory();	
				}
				HistoryShowGridStoryBoard.Begin();				
			}
		}

		public void HideHistory()
		{
			if (HistoryGrid.Height > 0)
			{
				HistoryHideGridStoryBoard.Begin();
				ListBoxHistoryItems.ItemsSource = null;
				ListBoxHistoryCategories.Visibility = Visibility.Collapsed;
			}

		}
	

		#endregion Public Methods 
		#region Other Methods (11) 

		private void ListBoxHistoryItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListBoxHistoryItem item = ListBoxHistoryItems.SelectedItem as ListBoxHistoryItem;
			if(item!=null)
			{
				Controller.ElementFromHistorySelected(item);				
			}
		}

		private void ListBoxHistoryCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			LoadHistory();
		}

		private void GestureListener_Disable(object sender, Microsoft.Phone.Controls.GestureEventArgs args)
		{
			args.Handled = true;
		}

		/// <summary>
		/// перехват нажатия на пустую область
		/// </summary>
		public void BoundHandlers()
		{
			// Each handler is removed before it is added, so calling BoundHandlers again still
			// leaves one subscription per gesture event.
			GestureListener gestureListener = GestureService.GetGestureListener(this);
			gestureListener.Tap -= GestureListener_Disable;
			gestureListener.Tap += GestureListener_Disable;

			gestureListener.DoubleTap -= GestureListener_Disable;
			gestureListener.DoubleTap += GestureListener_Disable;

			gestureListener.DragStarted -= GestureListener_Disable;
			gestureListener.DragStarted += GestureListener_Disable;

			gestureListener.DragDelta -= GestureListener_Disable;
			gestureListener.DragDelta += GestureListener_Disable;

			gestureListener.DragCompleted -= GestureListener_Disable;
			gestureListener.DragCompleted += GestureListener_Disable;

		}

		/// <summary>
		/// Selecting the row's container makes SelectedItem the tapped entry. If that row was not
		/// selected yet, ListBoxHistoryItems_SelectionChanged also runs before the insert.
		/// </summary>
		private void imgInsert_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var border = (Border)sender;
			if (border != null)
			{
				var data = border.DataContext;
				var currentListBoxItem = ListBoxHistoryItems.ItemContainerGenerator.ContainerFromItem(data) as ListBoxItem;
				currentListBoxItem.IsSelected = true;
			}
			ListBoxHistoryItem item = ListBoxHistoryItems.SelectedItem as ListBoxHistoryItem;

			if (item != null)
			{
				// When Settings.IsTrial returns false for item.IsFromCurrentBoard,
				// Controller.PaidOptionChosen runs instead, and the early return leaves e.Handled
				// unset.
				if (!Settings.IsTrial(item.IsFromCurrentBoard))
				{
					Controller.PaidOptionChosen();
					return;
				}
				Controller.ApplyElementOption(AvailableElementOptions.Insert, item);
			}
			e.Handled = true;
		}

		#endregion Other Methods 
		#endregion Methods 
	}
}
