using System;
using System.Windows;

namespace Infragistics.Controls.Menus
{

	/// <summary>
	/// Defines required interface functionality for a KeyTip item
	/// </summary>
	public interface IKeyTipProvider
	{

		#region Methods

		#region General Methods

		/// <summary>
		/// Called when the KeyTip item is activated through user invocation
		/// </summary>
		/// <returns>True if the caption is "close-able"</returns>
		bool Activate();

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current object.
		/// </summary>
		/// <param name="provider">The provider to compare to</param>
		/// <returns>Whether the two objects are the same (reference equality)</returns>
		bool Equals(IKeyTipProvider provider);

		/// <summary>
		/// Gets the container which contains the current <see cref="IKeyTipProvider"/> instance.
		/// </summary>
		/// <returns>The container which contains the current <see cref="IKeyTipProvider"/> instance.</returns>
		IKeyTipContainer GetContainer();

		#endregion // General Methods

		#endregion // Methods

		#region Properties

		#region General Properties

		/// <summary>
		/// Gets or sets the KeyTip alignment.
		/// </summary>
		KeyTipAlignment Alignment { get; }

		/// <summary>
		/// Gets whether the item can automatically generate a KeyTip, if one is not specified
		/// </summary>
		string AutoGeneratePrefix { get; }

		/// <summary>
		/// Gets the associated text value for the item
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// Gets a boolean value indicating whether the key tip provider's parents should be deactivated when the provider is activated.
		/// </summary>
		bool DeactivateParentContainersOnActivate { get; }

		/// <summary>
		/// Resolves the state of the item (full, compact, active)
		/// </summary>
		bool IsKeyTipEnabled { get; }

		/// <summary>
		/// Gets whether the KeyTip item can be interacted with
		/// </summary>
		bool IsVisible { get; }

		/// <summary>
		/// Gets the value of the KeyTip for the item. if null, one will be generated for it
		/// </summary>
		string KeyTipValue { get; }

    	/// <summary>
		/// Sets the resolved value of the KeyTip for the item. This is the value of the key that will be pressed generated. if null, one will be generated for it
		/// </summary>
		string KeyTipValueResolved { get; set; }

		/// <summary>
		/// Gets the location for the KeyTipPresenter to be drawn at on screen
		/// </summary>
		Point KeyTipLocation { get; }

		/// <summary>
		/// Gets the Mnemonic associated with this item, or
		/// <see cref="char.MinValue"/> to indicate none
		/// </summary>
		char Mnemonic { get; }

		/// <summary>
		/// Gets the instance of Adorned for the given setup
		/// </summary>
		UIElement AdornedElement { get; }

		/// <summary>
		/// Gets the default prefix which KeyTips generated for this item should start with
		/// </summary>
		char DefaultPrefix { get; }

		/// <summary>
		/// Gets whether a KeyTip can be automatically created and handled for the given item
		/// </summary>
		bool CanAutoGenerateKeyTip { get; }


		#endregion General Properties

		#endregion // Properties

	}
}
