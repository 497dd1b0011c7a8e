using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Represents the chart caption.
	/// </summary>
	public class Caption : Control
	{
        /// <summary>
        /// Stays null until the owning chart assigns it through ChartControl.
        /// </summary>
        private XamWebChart _chartControl;
        /// <summary>
        /// Initializes a new instance of the <see cref="Caption"/> class.
        /// </summary>
		public Caption()
		{
			// Setting the default style key makes the control take its Caption style from the
			// theme resources, so without it nothing is drawn.
			this.DefaultStyleKey = typeof(Caption);
		}

		#region Text
		/// <summary>
		/// Identifies the <see cref="Text"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
			"Text", typeof(string), typeof(Caption), new PropertyMetadata(string.Empty, OnPropertyChanged));

        /// <summary>
        /// Gets or sets the caption text.
        /// </summary>
        /// <value>The caption text.</value>
		public string Text
		{
			// Returns an empty string until a value is set, the registered default.
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}
		#endregion Text

		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

        /// <summary>
        /// Gets or sets the chart control.
        /// </summary>
        /// <value>The chart control.</value>
        internal XamWebChart ChartControl
        {
            get { return this._chartControl; }
            set { this._chartControl = value; }
        }

		internal void Refresh()
		{
			if (this.Visibility == Visibility.Visible)
			{
			}
		}
	}
}
