#region Using directives
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Menus.Primitives;
#endregion

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Defines the base for menu tools that support the <see cref="RibbonToolGroupSegmentState"/>
    /// </summary>
    public abstract class SegmentedMenuToolBase : MenuToolBase
    {
        #region Properties

            #region Public Properties

        #region DropDownKeyTip

        /// <summary>
        /// Identifies the <see cref="DropDownKeyTip"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownKeyTipProperty = DependencyProperty.Register("DropDownKeyTip", typeof(string), typeof(SegmentedMenuToolBase), new PropertyMetadata(new PropertyChangedCallback(DropDownKeyTipChanged)));

        /// <summary>
        /// Gets or sets the base name ('key tip') to use when showing key tip for the part of tool that will drop down the menu.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the base name ('key tip') to use when showing key tip for the part of tool that will drop down the menu.")]
        [Category("Key Tips")]
        public string DropDownKeyTip
        {
            get
            {
                // The value is read from the dependency property alone; DropDownKeyTipChanged adds
                // no side effects.
                return (string)this.GetValue(DropDownKeyTipProperty);
            }
            set
            {
                this.SetValue(DropDownKeyTipProperty, value);
            }
        }

        /// <summary>
        /// Empty, so changing the key tip raises no PropertyChanged notification.
        /// </summary>
        private static void DropDownKeyTipChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #endregion //Public Properties

        #endregion //Properties
    }
}
