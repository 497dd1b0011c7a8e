using System;
using System.Windows;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Represents a tool that can be checked.
	/// </summary>
	public class RadioButtonTool : RibbonTool
	{
		#region Events

		/// <summary>
		/// Occurs when the <see cref="RadioButtonTool"/> is checked.
		/// </summary>
		public event EventHandler<RibbonToolEventArgs> Checked;

		/// <summary>
		/// Occurs when the <see cref="RadioButtonTool"/> is unchecked.
		/// </summary>
		public event EventHandler<RibbonToolEventArgs> Unchecked;

		#endregion //Events

		#region Base class overrides

		#region ResolveToolControl

		/// <summary>
		/// Resolves the desired control to be used for displaying an instance of this <see cref="RibbonTool"/>.
		/// </summary>
		/// <returns></returns>
		protected override RibbonToolBaseControl ResolveToolControl()
		{
            // Each call builds a new control. GroupName is copied once at creation, so a later
            // change to the tool's GroupName does not reach controls already built.
            RadioButtonToolControl radioButtonToolControl = new RadioButtonToolControl();
            radioButtonToolControl.Tool = this;
            radioButtonToolControl.GroupName = this.GroupName;
            return radioButtonToolControl;
		}

		#endregion //ResolveToolControl

		#endregion //Base class overrides

		#region Properties
		
		#region IsChecked

		/// <summary>
		/// Identifies the <see cref="IsChecked"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(RadioButtonTool), new PropertyMetadata(IsCheckedChanged));

		/// <summary>
		/// Runs for both check and uncheck; peers are cleared only when the new value is true.
		/// </summary>
		private static void IsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RadioButtonTool radioTool = (RadioButtonTool)obj;

			if ((bool)e.NewValue)
			{
				// With no ribbon there is no group lookup, so checking a detached tool leaves its
				// peers untouched.
				if (null != radioTool.Ribbon)
				{
                    // A ribbon group takes precedence over a button group; when Group is set,
                    // ButtonGroup is never consulted.
                    if (radioTool.Group != null)
                    {
                        foreach (RibbonToolBase tool in radioTool.Ribbon.RegisteredToolsInGroup[radioTool.Group])
                        {
                            RadioButtonTool groupRadioTool = tool as RadioButtonTool;
                            // Peers must share the same GroupName, which may be null, and must not
                            // be this tool. Setting a peer false re-enters this callback for that
                            // peer, but with false, so the clearing does not cascade.
                            if (groupRadioTool != null && groupRadioTool.GroupName == radioTool.GroupName && groupRadioTool != radioTool)
                            {
                                groupRadioTool.IsChecked = false;
                            }
                        }
                    }
                    else if (radioTool.ButtonGroup != null)
                    {
                        // Only used when the tool is outside a ribbon group but inside a button
                        // group.
                        foreach (RibbonToolBase tool in radioTool.ButtonGroup.Tools)
                        {
                            RadioButtonTool groupRadioTool = tool as RadioButtonTool;
                            if (groupRadioTool != null && groupRadioTool.GroupName == radioTool.GroupName && groupRadioTool != radioTool)
                            {
                                groupRadioTool.IsChecked = false;
                            }
                        }
                    }
				}
			}

			// raise property changed
			radioTool.OnPropertyChanged("IsChecked");

			// Reset after notification so that the controls' Raise methods, which set this flag,
			// can fire again on the next change. The order matters: notification first, then
			// reset.
			radioTool.SupressIsCheckedEvent = false;
		}

		/// <summary>
		/// Gets or sets whether the <see cref="RadioButtonTool"/> is checked.
		/// </summary>
		public bool IsChecked
		{
			get { return (bool)this.GetValue(IsCheckedProperty); }
			set { this.SetValue(IsCheckedProperty, value); }
		}

		#endregion //IsChecked

        #region GroupName

        /// <summary>
        /// Identifies the <see cref="GroupName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(RadioButtonTool), new PropertyMetadata(GroupNameChanged));

        private static void GroupNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // nothing to do here.
        }

        /// <summary>
        /// Gets or sets the group name of the <see cref="RadioButtonTool"/>.
        /// </summary>
        public string GroupName
        {
            get { return (string)this.GetValue(GroupNameProperty); }
            set { this.SetValue(GroupNameProperty, value); }
        }

        #endregion //GroupName

		#region SupressIsCheckedEvent (Internal)

		/// <summary>
		/// Set by RadioButtonToolControl while raising Checked or Unchecked, and cleared at the end
		/// of IsCheckedChanged; it stops several controls of one tool from raising the events more
		/// than once per change.
		/// </summary>
		internal bool SupressIsCheckedEvent
		{
			get;
			set;
		}

		#endregion //SupressIsCheckedEvent (Internal)

		#endregion //Properties
	
		#region Methods

		#region OnToolChecked

		/// <summary>
		/// Invoked when the <see cref="RadioButtonTool"/> is checked.
		/// </summary>
		protected internal virtual void OnToolChecked()
		{
			// Raised by the control, not by the property callback, so the event fires only when a
			// tool control exists.
			if (this.Checked != null)
				this.Checked(this, new RibbonToolEventArgs { Tool = this });
		}

		#endregion //OnToolChecked

		#region OnToolUnchecked

		/// <summary>
		/// Invoked when the <see cref="RadioButtonTool"/> is unchecked.
		/// </summary>
		protected internal virtual void OnToolUnchecked()
		{
			if (this.Unchecked != null)
				this.Unchecked(this, new RibbonToolEventArgs { Tool = this });
		}

		#endregion //OnToolUnchecked

		#endregion //Methods
	}
}
