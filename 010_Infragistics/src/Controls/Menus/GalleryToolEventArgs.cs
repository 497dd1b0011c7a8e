using System;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Event args related to <see cref="GalleryTool"/> events.
	/// </summary>
	public class GalleryToolEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the <see cref="GalleryItem"/>.
		/// </summary>
		public GalleryItem Item { get; protected internal set; }
	}
}
