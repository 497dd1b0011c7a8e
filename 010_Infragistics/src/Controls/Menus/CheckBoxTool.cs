using System;
using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A tool that toggles a checked state each time it is clicked, raising <see cref="Checked"/>
    /// and <see cref="Unchecked"/>. The quick access toolbar uses it for its "minimize the ribbon"
    /// item and for the items of its customize menu.
    /// </summary>
    public class CheckBoxTool : RibbonTool
    {
        #region Events

        public event EventHandler<RibbonToolEventArgs> Checked;

        public event EventHandler<RibbonToolEventArgs> Unchecked;

        #endregion //Events

        #region Base class overrides

        protected override RibbonToolBaseControl ResolveToolControl()
        {
            CheckBoxToolControl control = new CheckBoxToolControl();
            control.Tool = this;
            return control;
        }

        #endregion //Base class overrides

        #region IsChecked

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(CheckBoxTool), new PropertyMetadata(IsCheckedChanged));

        private static void IsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CheckBoxTool tool = (CheckBoxTool)obj;
            // As for the radio button tool, the events are raised by the tool's controls when they
            // hear of the change; the first one sets the suppress flag so that they fire once.
            tool.OnPropertyChanged("IsChecked");
            tool.SupressIsCheckedEvent = false;
        }

        public bool IsChecked
        {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        #endregion //IsChecked

        internal bool SupressIsCheckedEvent { get; set; }

        #region Methods

        protected internal virtual void OnToolChecked()
        {
            if (this.Checked != null)
                this.Checked(this, new RibbonToolEventArgs { Tool = this });
        }

        protected internal virtual void OnToolUnchecked()
        {
            if (this.Unchecked != null)
                this.Unchecked(this, new RibbonToolEventArgs { Tool = this });
        }

        #endregion //Methods
    }
}
