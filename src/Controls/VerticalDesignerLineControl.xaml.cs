/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent, adding no other behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Blackboard_Calculator_WP7.BusinessLogic;

namespace Blackboard_Calculator_WP7.Controls
{
    public partial class VerticalDesignerLineControl : UserControl
    {
        #region Instantiation

        public VerticalDesignerLineControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
