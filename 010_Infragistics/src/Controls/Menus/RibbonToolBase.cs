using System.Diagnostics;
using System.Windows;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.Controls.Menus
{
	#region RibbonToolBase Class

	/// <summary>
	/// Base class for all commands that may be placed on the <see cref="XamRibbonGroup"/>.
	/// </summary>
	[DebuggerDisplay("{Id}")]
	public abstract class RibbonToolBase : Infragistics.DependencyObjectNotifier, IRibbonGroupItem
	{
		#region Properties

		#region Public Properties

		#region Id

		/// <summary>
		/// Dependency property identifier for the <see cref="Id"/> read-write dependency property.
		/// </summary>
		public static readonly DependencyProperty IdProperty =
			DependencyProperty.Register("Id",
			typeof(string),
			typeof(RibbonToolBase),
			new PropertyMetadata(new PropertyChangedCallback(IdChanged)));

		/// <summary>
		/// Gets or sets an id used to associate this object with a <see cref="RibbonTab"/>.
		/// </summary>
		public string Id
		{
			get
			{
				return (string)this.GetValue(IdProperty);
			}
			set
			{
				this.SetValue(IdProperty, value);
			}
		}

		/// <summary>
		/// Dependency property changes are forwarded as PropertyChanged notifications so that
		/// listeners watching the tool by property name see them.
		/// </summary>
		private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RibbonToolBase tool = (RibbonToolBase)obj;
			tool.OnPropertyChanged("Id");
		}

		#endregion // Id

		#region Style

		/// <summary>
		/// Dependency property identifier for the <see cref="Style"/> read-write dependency property.
		/// </summary>
		public static readonly DependencyProperty StyleProperty =
			DependencyProperty.Register("Style",
			typeof(System.Windows.Style),
			typeof(RibbonToolBase),
			new PropertyMetadata(new PropertyChangedCallback(StyleChanged)));

		/// <summary>
		/// Gets or sets a <see cref="Style"/> that can be applied to the <see cref="RibbonToolBaseControl"/> instances
		/// created by this <see cref="XamRibbonGroup"/>.
		/// </summary>
		/// <seealso cref="XamRibbonGroup.ToolStyle"/>
		public Style Style
		{
			get
			{
				return (System.Windows.Style)this.GetValue(StyleProperty);
			}
			set
			{
				this.SetValue(StyleProperty, value);
			}
		}

		private static void StyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RibbonToolBase tool = (RibbonToolBase)obj;
			tool.OnPropertyChanged("Style");
		}

		#endregion // Style

		#region Ribbon

		/// <summary>
		/// Gets the <see cref="XamRibbon"/> that is associated with this instance.
		/// </summary>
		public virtual XamRibbon Ribbon
		{
			get;
			protected internal set;
		}

		#endregion // Ribbon

		#region MaximumSize

		/// <summary>
		/// Dependency property identifier for the <see cref="MaximumSize"/> read-write dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumSizeProperty =
			DependencyProperty.Register("MaximumSize",
			typeof(RibbonToolSizingMode),
			typeof(RibbonToolBase),
			new PropertyMetadata(RibbonToolSizingMode.ImageAndTextLarge, new PropertyChangedCallback(OnMaximumSizeChanged)));

		/// <summary>
		/// Gets or sets a value which determines the MaximumSize that the
		/// item will render at.
		/// </summary>
		/// <seealso cref="MinimumSize"/>
		/// <seealso cref="RibbonToolSizingMode"/>
		public virtual RibbonToolSizingMode MaximumSize
		{
			get
			{
				return (RibbonToolSizingMode)this.GetValue(MaximumSizeProperty);
			}
			set
			{
				this.SetValue(MaximumSizeProperty, value);
			}
		}

		private static void OnMaximumSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RibbonToolBase tool = (RibbonToolBase)obj;
			tool.OnPropertyChanged("MaximumSize");
		}

		#endregion // MaximumSize

		#region MinimumSize

		/// <summary>
		/// Dependency property identifier for the <see cref="MinimumSize"/> read-write dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimumSizeProperty =
			DependencyProperty.Register("MinimumSize",
			typeof(RibbonToolSizingMode),
			typeof(RibbonToolBase),
			new PropertyMetadata(new PropertyChangedCallback(OnMinimumSizeChanged)));

		/// <summary>
		/// Gets or sets a value that determines the MinimumSize that the
		/// command may be sized to.
		/// </summary>
		/// <seealso cref="MaximumSize"/>
		/// <seealso cref="RibbonToolSizingMode"/>
		public virtual RibbonToolSizingMode MinimumSize
		{
			get
			{
				return (RibbonToolSizingMode)this.GetValue(MinimumSizeProperty);
			}
			set
			{
				this.SetValue(MinimumSizeProperty, value);
			}
		}

		private static void OnMinimumSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RibbonToolBase tool = (RibbonToolBase)obj;
			tool.OnPropertyChanged("MinimumSize");
		}

		#endregion // MinimumSize

		#endregion // Public Properties

		#region Internal Properties

		internal XamRibbonGroup Group { get; set; }

		internal ButtonGroup ButtonGroup { get; set; }

		#endregion // Internal Properties

		#endregion // Properties

		#region Methods

		#region Protected/Internal Methods

		/// <summary>
		/// Resolves the tool control for this tool's associated XamRibbonTool
		/// </summary>
		/// <returns>Returns a RibbonToolBaseControl.</returns>
		protected abstract RibbonToolBaseControl ResolveToolControl();

		/// <summary>
		/// Called after this instance has been associated with a <see cref="XamRibbon"/>.
		/// </summary>
		protected internal virtual void OnToolRegistered()
		{
		}

		/// <summary>
		/// Called after this instance has been disassociated from its <see cref="XamRibbon"/>.
		/// </summary>
		protected internal virtual void OnToolUnregistered()
		{
		}

		/// <summary>
		/// A new control comes from the subclass each time, and it takes this tool's Style only
		/// when the two differ.
		/// </summary>
		internal virtual RibbonToolBaseControl GetToolControl()
		{
			RibbonToolBaseControl control = this.ResolveToolControl();

			// A null Style here also replaces any style the control already has.
			if (control.Style != this.Style)
			{
				control.Style = this.Style;
			}

			return control;
		}

		#endregion

		#endregion // Methods

		#region IRibbonGroupItem Implementation

		/// <summary>
		/// Gets the <see cref="RibbonGroupItemType"/> of the item.
		/// </summary>
		public RibbonGroupItemType ItemType
		{
			get { return RibbonGroupItemType.Tool; }
		}

		/// <summary>
		/// The interface setter allows containers to assign the ribbon even though the public
		/// setter is protected internal.
		/// </summary>
		XamRibbon IRibbonGroupItem.Ribbon
		{
			get { return this.Ribbon; }
			set { this.Ribbon = value; }
		}

		#endregion // IRibbonGroupItem Implementation
	}

	#endregion // RibbonToolBase Class 
}
