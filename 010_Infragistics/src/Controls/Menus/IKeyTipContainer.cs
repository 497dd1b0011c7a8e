namespace Infragistics.Controls.Menus
{

	/// <summary>
	/// Defines required interface functionality for a KeyTip container
	/// </summary>
	public interface IKeyTipContainer
	{

		#region General Methods

		/// <summary>
		/// Called when the KeyTip item is deactivated through user invocation
		/// </summary>
		/// <returns>False to specify that the behavior is canceled</returns>
		bool Deactivate();

		/// <summary>
		/// Resolves the KeyTip items associated with the object
		/// </summary>
		/// <returns>An array of KeyTip objects</returns>
		IKeyTipProvider[] GetKeyTipProviders();

		#endregion // General Methods

		#region General Properties

		/// <summary>
		/// Gets  a value indicating whether the KeyTip items of the active container should be placed on the current container.
		/// </summary>
		bool ReuseParentKeyTips { get; }

		#endregion // General Properties

	}
}
