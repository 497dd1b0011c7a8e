namespace Infragistics.Olap
{
	/// <summary>
	/// Represents an item that is in one of the <see cref="IOlapViewModel"/> view model area.
	/// </summary>
	public interface IAreaItemViewModel
	{
		/// <summary>
		/// Gets the display caption.
		/// </summary>
		/// <value>The display caption.</value>
		string Caption { get; }

		/// <summary>
		/// Attaches to provider.
		/// </summary>
		void AttachToProvider();

		/// <summary>
		/// Detaches from provider.
		/// </summary>
		void DetachFromProvider();
	}
}
