namespace Infragistics.Olap
{
	/// <summary>
	/// Calculates the most used string value.
	/// </summary>
	public class TopCountOfStringAggregator : TopCountAggregator<string>
	{
	}
}
