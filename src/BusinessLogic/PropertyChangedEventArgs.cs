/*
 * Carries event data naming a changed property and the Element that holds it.
 */
using System;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    public class PropertyChangedEventArgs : EventArgs
    {
        #region Public Properties

        public string PropertyName { get; set; }
        public Element ChangedElement { get; set; }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Leaves PropertyName and ChangedElement null; callers set them afterwards through the
        /// public setters.
        /// </summary>
        public PropertyChangedEventArgs()
        {
        }

        public PropertyChangedEventArgs(string propertyName, Element changedElement)
        {
            PropertyName = propertyName;
            ChangedElement = changedElement;
        }

        #endregion
    }
}
