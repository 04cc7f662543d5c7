using System;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Item of the history list: a top element of the current board, of a board in history or of the templates
    /// </summary>
    public class ListBoxHistoryItem
    {
        /// <summary>
        /// Name and value shown
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Time or day shown
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// Sort key of the history list, newest first; template items leave it at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Key of the element in the Elements of the board it comes from.
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// Key of the board in Settings.History (not for the current board and templates)
        /// </summary>
        public string BoardId { get; set; }

        /// <summary>
        /// When true, the element is looked up in Controller.Board and BoardId is unused.
        /// </summary>
        public bool IsFromCurrentBoard { get; set; }

        public bool IsTemplate { get; set; }

        /// <summary>
        /// Decides whether the options offer Add as favourite or Remove from favourites.
        /// </summary>
        public bool IsFavourite { get; set; }

        /// <summary>
        /// Whether it can be inserted into the selected element
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
