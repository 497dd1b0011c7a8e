/*
 * Holds one cell's raw value with the text to show for it. When a display format is set, the shown
 * text is rebuilt from the value on every read instead of using the stored formatted text.
 */
using System.Windows.Controls;

namespace Infragistics.Olap.Data.Base
{
	public class Cell : ICell
	{
		#region Private members

		private string _formattedValue;

		#endregion // Private members

		#region Constructors

		public Cell(object value, string formattedValue)
		{
			this.Value = value;
			_formattedValue = formattedValue;
		}

		public Cell(object value, string formattedValue, string displayFormat)
		{
			this.Value = value;
			this.DisplayFormat = displayFormat;
			_formattedValue = formattedValue;
		}

		#endregion // Constructors

		#region Public members

		/// <summary>
		/// Returns a new empty-text cell on each access, so callers never share one instance that
		/// SetValue could change.
		/// </summary>
		public static Cell Empty
		{
			get
			{
				return new Cell(string.Empty, string.Empty);
			}
		}

		public object Value
		{
			get;
			private set;
		}

		public string FormattedValue
		{
			get
			{
				// A non-empty format takes priority over the stored text; e.g. format "{0:N2}"
				// with value 1234.5 yields "1,234.50" in an en-US culture.
				if (!string.IsNullOrEmpty(DisplayFormat))
				{
					return string.Format(DisplayFormat, this.Value);
				}
				else
				{
					return _formattedValue;
				}
			}
		}

		public string DisplayFormat
		{
			get;
			private set;
		}

		/// <summary>
		/// Sets the value, its formatted text and display format of the cell.
		/// </summary>
		public void SetValue(object value, string formattedValue, string displayFormat)
		{
			this.Value = value;
			_formattedValue = formattedValue;
			this.DisplayFormat = displayFormat;
		}

		#endregion // Public members
	}
}
