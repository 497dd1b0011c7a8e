/*
 * Empty abstract base that chart-type appearance classes, such as the funnel settings, derive
 * from.
 */
namespace Infragistics.Silverlight.Chart
{
	#region Documentation

	#endregion //Documentation
	public abstract class ChartTypeAppearance
	{
		#region Constructors

		/// <summary>
		/// Protected, so only derived classes can construct instances.
		/// </summary>
		protected ChartTypeAppearance() { }

		#endregion //Constructors
	}
}
