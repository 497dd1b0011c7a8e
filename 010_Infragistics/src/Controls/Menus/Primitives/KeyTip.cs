using System;
using System.Windows;
using System.Windows.Controls;


namespace Infragistics.Controls.Menus.Primitives
{



	/// <summary>
	/// Represents the textblock used to display a key character in a KeyTip; the keyboard alternative for a mouse active element.  
	/// </summary>
	 
	public class KeyTip : Control, IComparable
	{

		private const String DefaultKeyTip = "O";

		private IKeyTipProvider _provider = null;
		private KeyTipManager _keyTipManager = null;
		private String _value = "O";
		private Rect _rect = Rect.Empty;

        /// <summary>
        /// Initializes a new instance of KeyTip class.
        /// </summary>
		public KeyTip()
		{
            // Ties the control to the default KeyTip style, even in derived types that do not set
            // their own key.
            this.DefaultStyleKey = typeof(KeyTip);
		}

		internal KeyTip(KeyTipManager keyTipManager, IKeyTipProvider provider)
			: this()
		{
			this._keyTipManager = keyTipManager;
			this._provider = provider;
			this.Value = null;
		}




		/// <summary>
		/// Handles the OnApplyTemplate callback.
		/// </summary>
		public override void OnApplyTemplate()
		{
            base.OnApplyTemplate();

            // Runs after the template is applied so the visual state reaches the new visual tree.
            this.EnsureCurrentState();
        }

		#region ValueProperty

		/// <summary>
		/// Identifies the Value dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(String), typeof(KeyTip), new PropertyMetadata(new PropertyChangedCallback(ValueChanged)));

		/// <summary>
		/// Gets or sets the Value assigned to this KeyTip.
		/// </summary>
		public String  Value
		{
			get { return (String)this.GetValue(KeyTip.ValueProperty); }
			set { this.SetValue(KeyTip.ValueProperty, value); }
		}

        private static void ValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }


		#endregion //ValueProperty

		/// <summary>
		/// Gets the KeyTip's resolved Value.
		/// </summary>
		public String ValueResolved
		{
			get;
			protected internal set;
		}
	
		internal IKeyTipProvider Provider
		{
			get 
			{
				return this._provider;				
			}
		}

		/// <summary>
		/// Requires a provider. The tip is hidden while its provider is hidden or it has no value.
		/// Otherwise it shows when its value begins with the keys typed so far, so "FS" shows after
		/// "F".
		/// </summary>
		internal Boolean IsKeyTipVisible
		{
			get
			{				
                if (this._provider.IsVisible == false)
                {
                    return false;
                }

                if (String.IsNullOrEmpty(this.Value))
                    return false;

                // If this is the first character keypressed, show keytips that match that first keypress..
                // OR already show the keytip if we have partially been spelled..
                return this.Value.StartsWith(_keyTipManager.CurrentKeyTipValue);
			}
		}

        /// <summary>
        /// A tip without a provider gets the Normal state. Only a provider whose keytip is disabled
        /// moves it to Disabled.
        /// </summary>
        protected internal void EnsureCurrentState()
		{
            if (this._provider == null || this._provider.IsKeyTipEnabled == true)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
            else
            {
                // Disabled.
                VisualStateManager.GoToState(this, "Disabled", true);
            }
		}

		/// <summary>
		/// Compares the current instance with another KeyTip .Always sorts the KeyTip in alphabetical order .
		/// </summary>
		/// <param name="k2">The KeyTip to compare.</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the comparands.</returns>
		public Int32 CompareTo(KeyTip k2)
		{
			// Sorts tips by their providers' captions, so both tips need a provider.
			return this.Provider.Caption.CompareTo(k2.Provider.Caption);
		}

		/// <summary>
		/// Compares the current instance with another KeyTip .Always sorts the KeyTip in alphabetical order .
		/// </summary>
		/// <param name="value">The KeyTip or object to compare.</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the comparands.</returns>
		public virtual Int32 CompareTo(Object value)
		{
			KeyTip k2 = value as KeyTip;
			if (k2 != null)
				return this.Provider.Caption.CompareTo(k2.Provider.Caption);

			// Any argument that is not a KeyTip, including null, throws.
			throw new ArgumentException(SRRibbon.GetString("LE_KeyTipArgumentException"));
		}

		Int32 IComparable.CompareTo(object obj)
		{
			// Routes interface calls to the virtual overload so derived types can change the
			// ordering.
			return this.CompareTo(obj);
		}
	}

}
