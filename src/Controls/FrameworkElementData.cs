namespace Blackboard_Calculator_WP7.Controls
{
    /// <summary>
    /// Tag of a board control
    /// </summary>
    public class FrameworkElementData
    {
        /// <summary>
        /// ElementControl passes false for children of a reference; grid cells always pass true
        /// with a CellData.
        /// </summary>
        public FrameworkElementData(bool toBeDropTarget, object data)
        {
            ToBeDropTarget = toBeDropTarget;
            Data = data;
        }

        /// <summary>
        /// Whether a dragged element may be dropped on it
        /// </summary>
        public bool ToBeDropTarget { get; set; }

        /// <summary>
        /// CellData for a grid cell
        /// </summary>
        public object Data { get; set; }
    }
}
