/*
 * A calculator keypad control that picks brushes and button images for the current theme and
 * exposes them as dependency properties, which its XAML binds to through DataContext set to the
 * control itself. Each button handler forwards the press to the static Controller, so the control
 * keeps no calculator state of its own. The only state it holds is BackButtonHoldFired, which
 * coordinates the back button's Hold and Click events. BoundHandlers attaches handlers that mark
 * the tap, double-tap and drag gestures on this control as handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Net.NetworkInformation;

using Blackboard_Calculator_WP7.BusinessLogic;


namespace Blackboard_Calculator_WP7.Controls
{
    public partial class KeyboardControl: UserControl
    {

        #region Dependency Properties

        // Button background color
        public static readonly DependencyProperty ButtonBackgroundColorProperty =
            DependencyProperty.Register("ButtonBackgroundColor", typeof(SolidColorBrush), typeof(KeyboardControl), null);

        /// <summary>
        /// CLR wrapper over the dependency property, so values set in code and values set through
        /// XAML bindings both go through GetValue/SetValue. The registration passes no metadata, so
        /// the default is null until the constructor assigns a brush.
        /// </summary>
        public SolidColorBrush ButtonBackgroundColor
        {
            get { return (SolidColorBrush)GetValue(ButtonBackgroundColorProperty); }
            set { SetValue(ButtonBackgroundColorProperty, value); }
        }


        // Button pressed background color
        public static readonly DependencyProperty ButtonPressedBackgroundColorProperty =
            DependencyProperty.Register("ButtonPressedBackgroundColor", typeof(SolidColorBrush), typeof(KeyboardControl), null);

        public SolidColorBrush ButtonPressedBackgroundColor
        {
            get { return (SolidColorBrush)GetValue(ButtonPressedBackgroundColorProperty); }
            set { SetValue(ButtonPressedBackgroundColorProperty, value); }
        }


        // Button image
        public static readonly DependencyProperty BackButtonImageSourceProperty =
            DependencyProperty.Register("BackButtonImageSource", typeof(BitmapImage), typeof(KeyboardControl), null);

        public BitmapImage BackButtonImageSource
        {
            get { return (BitmapImage)GetValue(BackButtonImageSourceProperty); }
            set { SetValue(BackButtonImageSourceProperty, value); }
        }


        // Button image when pressed
        public static readonly DependencyProperty BackButtonPressedImageSourceProperty =
            DependencyProperty.Register("BackButtonPressedImageSource", typeof(BitmapImage), typeof(KeyboardControl), null);

        public BitmapImage BackButtonPressedImageSource
        {
            get { return (BitmapImage)GetValue(BackButtonPressedImageSourceProperty); }
            set { SetValue(BackButtonPressedImageSourceProperty, value); }
        }

        //Button Image
        public static readonly DependencyProperty EnterButtonImageSourceProperty =
            DependencyProperty.Register("EnterButtonImageSource", typeof(BitmapImage), typeof(KeyboardControl), null);

        public BitmapImage EnterButtonImageSource
        {
            get { return (BitmapImage)GetValue(EnterButtonImageSourceProperty); }
            set { SetValue(EnterButtonImageSourceProperty, value); }
        }

        public static readonly DependencyProperty EnterButtonPressedImageSourceProperty =
            DependencyProperty.Register("EnterButtonPressedImageSource", typeof(BitmapImage), typeof(KeyboardControl), null);

        public BitmapImage EnterButtonPressedImageSource
        {
            get { return (BitmapImage)GetValue(EnterButtonPressedImageSourceProperty); }
            set { SetValue(EnterButtonPressedImageSourceProperty, value); }
        }

        // Keep in grid mode
        public static readonly DependencyProperty IsInGridModeProperty =
           DependencyProperty.Register("IsInGridModeSource", typeof(bool), typeof(KeyboardControl), new PropertyMetadata(false, OnModePropertyChanged));

        public bool IsInGridModeSource
        {
            get { return (bool)GetValue(IsInGridModeProperty); }
            set { SetValue(IsInGridModeProperty, value); }
        }


        /// <summary>
        /// The property is registered with KeyboardControl as its owner, so d is the control whose
        /// mode changed. The callback points DataContext back at that control, so bindings resolve
        /// against this control again if DataContext was replaced.
        /// </summary>
        private static void OnModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            KeyboardControl keyboardControl = d as KeyboardControl;

            keyboardControl.DataContext = keyboardControl;
        }

        #endregion

        /// <summary>
        /// Set to true by the back button's Hold handler and cleared by the next back Click. This
        /// lets a Click that follows a Hold be skipped, so one long press does not also delete a
        /// single item.
        /// </summary>
        public bool BackButtonHoldFired { get; set; }

        public KeyboardControl()
        {
            // The dark and light themes swap the gray and white brushes. The pressed image is
            // always the asset of the opposite theme, for contrast against the pressed background.
            // If a resource is missing or is not a SolidColorBrush, the "as" cast leaves the
            // property null.
            if (Controller.IsDarkTheme)
            {
                ButtonBackgroundColor = Application.Current.Resources["MiddleGrayBrush"] as SolidColorBrush;
                ButtonPressedBackgroundColor = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;

                BackButtonImageSource = new BitmapImage(new Uri("../Images/dark_delete.png", UriKind.Relative));
                BackButtonPressedImageSource = new BitmapImage(new Uri("../Images/light_delete.png", UriKind.Relative));

                EnterButtonImageSource = new BitmapImage(new Uri("../Images/dark_enter.png", UriKind.Relative));
                EnterButtonPressedImageSource = new BitmapImage(new Uri("../Images/light_enter.png", UriKind.Relative));

            }
            else
            {
                ButtonBackgroundColor = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;
                ButtonPressedBackgroundColor = Application.Current.Resources["MiddleGrayBrush"] as SolidColorBrush;

                BackButtonImageSource = new BitmapImage(new Uri("../Images/light_delete.png", UriKind.Relative));
                BackButtonPressedImageSource = new BitmapImage(new Uri("../Images/dark_delete.png", UriKind.Relative));

                EnterButtonImageSource = new BitmapImage(new Uri("../Images/light_enter.png", UriKind.Relative));
                EnterButtonPressedImageSource = new BitmapImage(new Uri("../Images/dark_enter.png", UriKind.Relative));

            }

            // These values are assigned before InitializeComponent, so the bindings created while
            // the XAML loads find the brushes and images already in place.
            DataContext = this;
            
            InitializeComponent();
        }

        private void keyboardButtonContent_Click(object sender, RoutedEventArgs args)
        {
            // Expects the event's original source to be a Button with non-null Content. A button
            // showing "7" sends the string "7" to the Controller.
            Controller.KeyboardContentButtonClicked((args.OriginalSource as Button).Content.ToString());
        }

        private void keyboardButtonBack_Click(object sender, RoutedEventArgs args)
        {
            // Back Hold event has fired! Do not execute the normal Click event
            if (BackButtonHoldFired == false)
            {
                Controller.KeyboardBackButtonClicked(KeyboardModes.Content);
            }

            // Reset on every Click, so only the one Click directly after a Hold is suppressed.
            BackButtonHoldFired = false;
        }

        private void keyboardButtonBack_Hold(object sender, RoutedEventArgs args)
        {
            Controller.KeyboardBackButtonHeld();
            
            BackButtonHoldFired = true;
        }

        private void keyboardButtonEnter_Click(object sender, RoutedEventArgs args)
        {
            Controller.KeyboardGroupButtonClicked(false);
        }

        private void keyboardButtonReference_Click(object sender, RoutedEventArgs args)
        {
            Controller.KeyboardReferenceButtonClicked();
        }

        private void keyboardButtonOperation_Click(object sender, RoutedEventArgs e)
        {
            // The operation is identified by the sender's Tag string, not by its displayed
            // content. A button without a string Tag passes null.
            Controller.OperationChosen((sender as FrameworkElement).Tag as string);
        }

        private void keyboardButtonLabel_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before the focus call, so it is already false by the time focus
            // moves to the board page's target.
            Controller.IsAlphabeticKeyButtonPressedOnce = false;

            Controller.BoardPage.AlphabeticKeyboardTarget.Focus();
        }

        private void keyboardButtonSign_Click(object sender, RoutedEventArgs e)
        {
            Controller.KeyboardSignButtonClicked();
        }

        private void keyboardButtonClear_Click(object sender, RoutedEventArgs e)
        {
            Controller.KeyboardClearButtonClicked();
        }

        private void keyboardButtonFormula_Click(object sender, RoutedEventArgs args)
        {
            Controller.KeyboardFormulaButtonClicked();
        }

        private void keyboardButtonUnit_Click(object sender, RoutedEventArgs args)
        {
            Controller.KeyboardUnitButtonClicked();
        }

        private void keyboardButtonMenu_Click(object sender, RoutedEventArgs args)
        {
            // Any exception from Navigate is swallowed, so a failed navigation leaves the current
            // page showing.
            try
            {
                Controller.BoardPage.NavigationService.Navigate(new Uri("/SettingsPage.xaml", UriKind.Relative));
            }
            catch
            { 
            }
        }
        
        /// <summary>
        /// Shared by every gesture event wired in BoundHandlers. Marking the event handled is all
        /// it does.
        /// </summary>
        private void GestureListener_Disable(object sender, GestureEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls leave exactly one
        /// subscription per event. Removing a handler that was never attached has no effect.
        /// </summary>
        public void BoundHandlers()
        {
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
    }
}
