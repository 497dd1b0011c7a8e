/*
 * Code-behind for a user control; its constructor only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace ElbeTra
{
    public partial class PivotGridBusyIndicator : UserControl
    {
        public PivotGridBusyIndicator()
        {
            InitializeComponent();
        }

    }
}
