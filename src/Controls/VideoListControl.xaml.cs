/*
 * Shows and hides a panel of demo videos and plays a chosen one in the phone's media player.
 * ShowVideoList binds the list to Settings.DemoVideos and HideVideoList unbinds it, each gated on
 * LayoutRoot's Height. Taps and drags on the panel are swallowed only after BoundHandlers has been
 * called.
 */
namespace Blackboard_Calculator_WP7.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Collections.Generic;
	using System.Windows.Controls.Primitives;
	using System.Windows.Media.Animation;
	using Microsoft.Phone.Controls;
	using Microsoft.Phone.Tasks;
	
	public partial class VideoListControl : UserControl
	{
		#region Methods

		#region Constructors

		#region Public Methods

		public VideoListControl()
		{
			InitializeComponent();
		}

		public void ShowVideoList()
		{
			// Runs only when Height is exactly 0; a NaN (auto) height passes neither this test nor
			// HideVideoList's.
			if (this.LayoutRoot.Height == 0)
			{
				this.ShowGridStoryBoard.Begin();
				this.ListBoxItems.ItemsSource = BusinessLogic.Settings.DemoVideos;
			}
		}

		public void HideVideoList()
		{
			if (this.LayoutRoot.Height > 0)
			{
				this.HideGridStoryBoard.Begin();
				// Unbinding means the items are bound again from Settings.DemoVideos on the next
				// show.
				this.ListBoxItems.ItemsSource = null;
			}
		}
		#endregion

		#region Private Methods

		private void GestureListener_Disable(object sender, GestureEventArgs args)
		{
			// Marking each gesture handled keeps it from reaching listeners further up.
			args.Handled = true;
		}
		#endregion

		#endregion

		#region Initialization

		#region Public Methods

		public void BoundHandlers()
		{
			GestureListener gestureListener = GestureService.GetGestureListener(this);

			// Removing before adding stops repeated calls from attaching the handler twice.
			gestureListener.Tap -= new EventHandler<GestureEventArgs>(GestureListener_Disable);
			gestureListener.Tap += new EventHandler<GestureEventArgs>(GestureListener_Disable);

			gestureListener.DoubleTap -= new EventHandler<GestureEventArgs>(GestureListener_Disable);
			gestureListener.DoubleTap += new EventHandler<GestureEventArgs>(GestureListener_Disable);

			gestureListener.DragStarted -= new EventHandler<DragStartedGestureEventArgs>(GestureListener_Disable);
			gestureListener.DragStarted += new EventHandler<DragStartedGestureEventArgs>(GestureListener_Disable);

			gestureListener.DragDelta -= new EventHandler<DragDeltaGestureEventArgs>(GestureListener_Disable);
			gestureListener.DragDelta += new EventHandler<DragDeltaGestureEventArgs>(GestureListener_Disable);

			gestureListener.DragCompleted -= new EventHandler<DragCompletedGestureEventArgs>(GestureListener_Disable);
			gestureListener.DragCompleted += new EventHandler<DragCompletedGestureEventArgs>(GestureListener_Disable);
		}
		#endregion

		#endregion

		#region Events Handlers

		#region Private Methods

		private void ListBoxItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Clearing SelectedItem raises this event again with no selection, which this check
			// ignores; clearing also lets the same video be chosen again.
			if (ListBoxItems.SelectedItem != null)
			{
				if (!BusinessLogic.Settings.NetworkIsAvailable)
				{
					BusinessLogic.ErrorManager.HandleNoInternetConnectionError();
					ListBoxItems.SelectedItem = null;
					return;
				}

				// The cast throws unless DemoVideos holds string pairs; each Value must be an
				// absolute URI.
				KeyValuePair<string, string> selectedVideo = (KeyValuePair<string, string>)ListBoxItems.SelectedItem;

				try
				{
					MediaPlayerLauncher player = new MediaPlayerLauncher();
					player.Media = new Uri(selectedVideo.Value, UriKind.Absolute);
					player.Show();
				}
				catch {}
				// Runs whether or not the player launched, since exceptions above are swallowed.
				ListBoxItems.SelectedItem = null;
			}
		}
		#endregion

		#endregion
		#endregion
	}
}
