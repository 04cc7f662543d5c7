/*
 * Routes touch gestures, hardware keyboard input and the back key from the board page to the
 * static Controller, which does the actual work. Container_Loaded draws the board and then
 * attaches the gesture and child-control handlers. The gesture handlers are removed before being
 * added, so a repeated Loaded event leaves one subscription each. The back key closes open
 * overlays before it is allowed to leave the app.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;

using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Constructor

        public MainPage()
        {
            Controller.BoardPage = this;

            InitializeComponent();
        }

        #endregion

        #region Touch controls

        #region Tap

        public void GestureListener_Tap(object sender, Microsoft.Phone.Controls.GestureEventArgs args)
        {
            // The exact-type check passes only when the Canvas itself was hit. Taps on its child
            // elements are ignored but still marked handled, so they do not bubble further.
            if (args.OriginalSource.GetType() == typeof(Canvas))
            {
                Controller.TapOnBoard(args.GetPosition(Board));
            }

            args.Handled = true;
        }

        #endregion

        #region Drag

        public void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs args)
        {
            // Unlike taps, every drag delta is forwarded whatever its source. The position is
            // relative to the root visual rather than the Board canvas.
            Controller.BoardDragDelta(args.HorizontalChange, args.VerticalChange, args.GetPosition(Application.Current.RootVisual));
            args.Handled = true;
        }

        public void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs args)
        {
            // Only drags that begin on the bare canvas tell Controller a board drag has started.
            if (args.OriginalSource.GetType() == typeof(Canvas))
            { Controller.DragBoardStarted(); }
            args.Handled = true;
        }

        #endregion

        #endregion

        #region Keyboard events

        public void AlphabeticKeyboardTarget_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            { Controller.KeyboardBackButtonClicked(KeyboardModes.Name); }
            else if (e.Key == Key.Enter)
            { Controller.KeyboardGroupButtonClicked(true); }
            else
            {
                // The text box serves only as a capture buffer. Only its last character is taken
                // and the box is then cleared, so each key yields one character; for example, "ab"
                // gives "b", and empty text gives an empty string.
                var content = String.IsNullOrEmpty(AlphabeticKeyboardTarget.Text) ? String.Empty : Convert.ToString(AlphabeticKeyboardTarget.Text.Last());

                AlphabeticKeyboardTarget.Text = String.Empty;

                Controller.AlphabeticKeyboardContentButtonClicked(content);
            }
        }

        #endregion

        #region Back key

        public void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // A panel counts as open when its Height is above zero. History is closed before the
            // video list, and cancelling keeps the app open.
            if (History.HistoryGrid.Height > 0)
            {
                History.HideHistory();
                e.Cancel = true;
            }
            else if (VideoList.LayoutRoot.Height > 0)
            {
                VideoList.HideVideoList();
                e.Cancel = true;
            }
            else
            {
                // When the review prompt is enabled, it replaces the exit confirmation, and the
                // app exits whichever button is pressed.
                if (Settings.ReviewDialogOnExit)
                {
                    if (MessageBox.Show(AppResources.ReviewApplication, AppResources.Rate, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    { Controller.ReviewApplication(); }
                }
                else if (Settings.ConfirmationOnExit && (MessageBox.Show(AppResources.ExitMessage, AppResources.Exit, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel))
                { e.Cancel = true; }
            }
        }

        #endregion

        #region After main canvas is loaded

        private void Container_Loaded(object sender, RoutedEventArgs e)
        {
            Controller.DrawBoard();

            KeyBoard.BoundHandlers();
            History.BoundHandlers();
            Scroller.BoundHandlers();
            VideoList.BoundHandlers();

            var gestureListener = GestureService.GetGestureListener(Container);
            // Removing before adding keeps one subscription per event when the page loads again.
            // Double taps go to the same tap handler.
            gestureListener.Tap -= GestureListener_Tap; gestureListener.Tap += GestureListener_Tap;
            gestureListener.DoubleTap -= GestureListener_Tap; gestureListener.DoubleTap += GestureListener_Tap;
            gestureListener.DragStarted -= GestureListener_DragStarted; gestureListener.DragStarted += GestureListener_DragStarted;
            gestureListener.DragDelta -= GestureListener_DragDelta; gestureListener.DragDelta += GestureListener_DragDelta;
        }

        #endregion
    }
}
