namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// What a scroller item of operations and units does
    /// </summary>
    public class OperationUnitItemSettings
    {
        /// <summary>
        /// Controller builds the back item as (true, true, false) and the remove-unit item as
        /// (true, false, true); plain operations, units and constants are all false.
        /// </summary>
        public OperationUnitItemSettings(bool isGroup, bool toGoBack, bool toDelete)
        {
            IsGroup = isGroup;
            ToGoBack = toGoBack;
            ToDelete = toDelete;
        }

        /// <summary>
        /// Opens a group
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// Goes back to the parent group (the ".." item)
        /// </summary>
        public bool ToGoBack { get; set; }

        /// <summary>
        /// Removes the unit
        /// </summary>
        public bool ToDelete { get; set; }
    }
}
