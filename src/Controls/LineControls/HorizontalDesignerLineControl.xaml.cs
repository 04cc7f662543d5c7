using System.Windows.Controls;

namespace Blackboard_Calculator_WP7.Controls
{
    /// <summary>
    /// Horizontal line shown above an expression's result
    /// </summary>
    public partial class HorizontalDesignerLineControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HorizontalDesignerLineControl()
        {
            // Loads the XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
