namespace Blackboard_Calculator_WP7.Controls
{
    /// <summary>
    /// Position of a grid cell; index -1 stands for the whole row or column
    /// </summary>
    public class CellData
    {
        /// <summary>
        /// Indices exclude the header row and column; GridControl passes its grid position minus
        /// one.
        /// </summary>
        public CellData(string gridId, int rowIndex, int columnIndex)
        {
            GridId = gridId;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public string GridId { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }
}
