// Stand-in for Silverlight for Windows Phone 7: System.Windows.MessageBox (prints caption and text; answers what the phone set).
using System;

namespace System.Windows
{
    public enum MessageBoxButton { OK = 0, OKCancel = 1 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        // What the next OK/Cancel box answers (the phone's `answer ok|cancel`); back to OK after each box.
        public static MessageBoxResult NextAnswer = MessageBoxResult.OK;

        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, string.Empty, MessageBoxButton.OK);

        /// <summary>
        /// Returns at once, unlike Silverlight, which waits for the user's tap.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            MessageBoxResult answer = button == MessageBoxButton.OKCancel ? NextAnswer : MessageBoxResult.OK;
            NextAnswer = MessageBoxResult.OK;
            Console.WriteLine("[MessageBox] " + ((string.IsNullOrEmpty(caption) ? "" : caption + ": ") + messageBoxText).Replace("\r", "").Replace("\n", " ")
                + (button == MessageBoxButton.OKCancel ? " [OK/Cancel] -> " + answer : ""));
            return answer;
        }
    }
}
