using System.Windows;
using Infragistics.AutomationPeers;
using Infragistics.Shared;
using Infragistics.Controls.Menus.Primitives;


namespace Infragistics.Controls.Menus
{
	#region ButtonTool Class
	/// <summary>
	/// Button-type tool whose properties determine the look and behavior of the button.
	/// </summary>
	public class ButtonTool : RibbonTool, IRibbonBackStageItem, IRibbonGroupItem
	{
		#region Members
		private XamRibbonApplicationMenu2010 _applicationMenu;
        #endregion //Members

		#region Base Class Overrides

		#region ResolveToolControl
		/// <summary>
		/// Called to create the RibbonToolControl
		/// </summary>
		/// <returns>A new <see cref="ButtonToolControl"/></returns>
		protected override RibbonToolBaseControl ResolveToolControl()
		{
			ButtonToolControl control = new ButtonToolControl();
			control.Tool = this;
			return control;
		}
		#endregion //ResolveToolControl	
    
		#region OnToolClick

		/// <summary>
		/// Raises the Click event.
		/// </summary>
		protected internal override void OnToolClick()
		{
			base.OnToolClick();

			string officeTabTool = this.Office2010ApplicationMenuTabToolId;
			if (officeTabTool != null)
			{
				// An id that matches no tool, or a tool of another type, does nothing.
				object tool = this.Ribbon.FindToolById(officeTabTool);
				Office2010ApplicationMenuTabTool toolTabItem = tool as Office2010ApplicationMenuTabTool;
				if (toolTabItem != null)
				{
					if (this.Ribbon.ApplicationMenuMode == ApplicationMenuMode.Office2010)
					{
						this.Ribbon.ApplicationMenu2010.IsOpen = true;
						toolTabItem.IsSelected = true;
					}
				}

			}
		}
		#endregion //OnToolClick

		#endregion //Base Class Overrides	
	

		#region Office2010ApplicationMenuTabToolId

		/// <summary>
		/// Identifies the <see cref="Office2010ApplicationMenuTabToolId"/> dependency property
		/// </summary>
		public static readonly DependencyProperty Office2010ApplicationMenuTabToolIdProperty = DependencyProperty.Register("Office2010ApplicationMenuTabToolId", typeof(string), typeof(ButtonTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabToolIdChanged)));

		/// <summary>
		/// Gets/sets the ID of a ribbon tool that can indicate what page of the application menu should be shown when clicking on the ribbon.
		/// </summary>
		public string Office2010ApplicationMenuTabToolId
		{
			get
			{
				return (string)GetValue(ButtonTool.Office2010ApplicationMenuTabToolIdProperty);
			}
			set
			{
				SetValue(ButtonTool.Office2010ApplicationMenuTabToolIdProperty, value);
			}
		}

		private static void Office2010ApplicationMenuTabToolIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{ }
		#endregion //Office2010ApplicationMenuTabToolId		
	}
	#endregion //ButtonTool Class
}
