/*
 * Renders a ButtonTool in the ribbon: it picks its default template by type, supplies a button
 * automation peer, adds visual states for dialog-launcher and Office 2010 application menu
 * locations, and computes where the tool's keytip appears. KeyTipLocation turns the control's
 * top-left corner in the application root visual into a keytip position, using rules that depend
 * on the tool's location and sizing mode.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using Infragistics.Shared;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
	#region ButtonToolControl Class

	/// <summary>
	/// Represents the visual interface to wrap a <see cref="ButtonTool"/>
	/// </summary>
	[TemplateVisualState(Name = "Collapsed", GroupName = "GroupStates")]
	[TemplateVisualState(Name = "LargeFlat", GroupName = "GroupStates")]
	[TemplateVisualState(Name = "LargeFlat2", GroupName = "GroupStates")]
	[TemplateVisualState(Name = "SmallFlat", GroupName = "GroupStates")]
	[TemplateVisualState(Name = "Popup", GroupName = "PopupStates")]
	[TemplateVisualState(Name = "Floating", GroupName = "PopupStates")]
	[TemplateVisualState(Name = "Small", GroupName = "Size")]
	[TemplateVisualState(Name = "ImageTextSmallOnly", GroupName = "Size")]
	[TemplateVisualState(Name = "Normal", GroupName = "NormalState"), TemplateVisualState(Name = "Normal2", GroupName = "NormalState")]
	public class ButtonToolControl : RibbonToolControl
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ButtonToolControl class
		/// </summary>
		public ButtonToolControl()
		{
			// The default template is looked up by this type, so the template has to define the
			// named visual states listed on the class.
			this.DefaultStyleKey = typeof(ButtonToolControl);
		}
		#endregion //Constructor	
	

		#region Base Class Overrides

		#region OnCreateAutomationPeer
		/// <summary>
		/// Returns class-specific System.Windows.Automation.Peers.ButtonAutomationPeer implementations for the Silverlight automation infrastructure.
		/// </summary>
		/// <returns>The class-specific System.Windows.Automation.Peers.ButtonAutomationPeer subclass to return.</returns>
		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
		{
			return new Infragistics.AutomationPeers.ButtonToolControlAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer 

		#endregion //Base Class Overrides	
	
		#region Methods
		
		#region Internal Methods

		#region EnsureVisualState
		/// <summary>
		/// The base states are applied first and the location states are added after them. Both
		/// location checks run on their own, and false means the state changes without transitions.
		/// </summary>
		protected internal override void EnsureVisualState()
		{
			base.EnsureVisualState();

			if (Location == ToolLocation.RibbonGroupDialog)
			{
				VisualStateManager.GoToState(this, "DialogButton", false);
			}
			
			if ((Location == ToolLocation.ApplicationMenu2010) )
			{
				VisualStateManager.GoToState(this, "ApplicationMenu2010", false);
			}
		} 
		#endregion //EnsureVisualState

		#endregion //Internal Methods

		#endregion //Methods	

		#region Properties

		#region Internal Properties

		#region KeyTipLocation

		/// <summary>
		/// Cached so that a control with zero size returns its last computed position, or the
		/// origin if none has been computed yet.
		/// </summary>
		private Point _location;

		/// <summary>
		/// Gets the location for where to show the keytip for this control.
		/// </summary>
		protected override Point KeyTipLocation
		{
			get
			{
				if (this.ActualHeight != 0 && this.ActualWidth != 0)
				{
					var keyTip = ((IKeyTipProvider)this).KeyTipValueResolved;
					// The transform maps into the application's root visual, so the keytip
					// position is in whole-window coordinates and not relative to the control.
					var transform = this.TransformToVisual(Application.Current.RootVisual);

					this._location = transform.Transform(new Point(0, 0));
					if (Location == ToolLocation.QuickAccessToolbar)
					{
						// The keytip is centred horizontally and placed two thirds of the way
						// down. For example, width 40 and keytip width 16 give x += 20 - 8 = 12,
						// and height 24 gives y += 24 - 8 = 16.
						_location.X += this.ActualWidth / 2 - Tool.Ribbon.KeyTipManager.GetKeyTipWidth(keyTip) / 2;
						_location.Y += this.ActualHeight - this.ActualHeight / 3;
					}
					else if(Location == ToolLocation.ApplicationMenu || Location == ToolLocation.ApplicationMenuSubmenu)
					{
						if (this.ActualHeight != 0 && this.ActualWidth != 0)
						{
							var transform2 = this.TransformToVisual(Application.Current.RootVisual);

							this._location = transform2.Transform(new Point(0, 0));
							// Menu items get a fixed offset of 28 on each axis from their top-left
							// corner and return at once, so the sizing rules below do not apply to
							// them.
							_location.X += 28;
							_location.Y += 28;

							return _location;
						}
					}
					else if (SizingMode == RibbonToolSizingMode.ImageAndTextLarge || Location == ToolLocation.RibbonGroupDialog)
					{
						// Large buttons and dialog launchers centre the keytip on the bottom edge,
						// rounding half the keytip width up. For example, width 50 and keytip
						// width 15 give x += 25 - 8 = 17.
						_location.X += this.ActualWidth / 2 - Math.Ceiling(Tool.Ribbon.KeyTipManager.GetKeyTipWidth(keyTip) / 2);
						_location.Y += this.ActualHeight;
					}
					else if (SizingMode != RibbonToolSizingMode.ImageAndTextLarge)
					{
						// Every other sizing mode puts the keytip 8 right of and 6 above the
						// top-left corner.
						_location.X += 8;
						_location.Y -= 6;
					}
				}
				return _location;
			}
		}
		#endregion //KeyTipLocation

		#endregion //Internal Properties

		#endregion //Properties	
}
	#endregion //ButtonToolControl Class
}
