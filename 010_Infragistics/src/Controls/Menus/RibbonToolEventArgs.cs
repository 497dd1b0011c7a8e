using System;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Event args related to <see cref="MenuToolBase"/> events.
	/// </summary>
	public class RibbonToolEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the <see cref="RibbonToolBase"/>.
		/// </summary>
		public RibbonToolBase Tool { get; protected internal set; }
	}
}
