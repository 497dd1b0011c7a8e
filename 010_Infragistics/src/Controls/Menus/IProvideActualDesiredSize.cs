namespace Infragistics.Controls.Menus
{

	/// <summary>
	/// Defines required interface functionality for obtaining an item's actual desired size.
	/// </summary>
	public interface IProvideActualDesiredSize
	{


		/// <summary>
		/// Gets the item's actual desired width.
		/// </summary>
		double ActualDesiredSize { get; }

	}
}
